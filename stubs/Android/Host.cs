// Stand-in for the Android host's machinery: the device folder, the activity stack, the UI
// thread's queue, the layout and menu inflater (the app's Resources files, ids through the app's
// Resource class by name), the dialogs shown, the toasts and the intents handed to other apps.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Android.Runtime
{
    public static class Host
    {
        public const int ScreenWidth = 1080;
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace res = "http://schemas.android.com/apk/res-auto";
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static int uiThread;

        public static string DeviceFolder { get; private set; }
        public static Assembly App { get; private set; }
        internal static string AppFolder { get { return Path.GetDirectoryName(App.Location); } }
        internal static readonly List<Activity> Activities = new List<Activity>();
        internal static readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        internal static readonly List<string> Toasts = new List<string>();
        internal static readonly List<Intent> HandedOn = new List<Intent>();

        public static Activity Top { get { return Activities.LastOrDefault(); } }

        /// <summary>
        /// Takes a device folder, new or kept from an earlier run: data/ is the Personal folder
        /// (HOME), mnt/ the storage, whose sdcard has a DCIM folder as a phone's has. The calling
        /// thread is the UI thread.
        /// </summary>
        public static void Use(string folder)
        {
            DeviceFolder = Path.GetFullPath(folder);
            var data = Path.Combine(DeviceFolder, "data");
            Directory.CreateDirectory(data);
            Directory.CreateDirectory(DevicePath("/sdcard/DCIM"));
            Environment.SetEnvironmentVariable("HOME", data);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", data);
            Activities.Clear();
            Dialogs.Clear();
            Toasts.Clear();
            HandedOn.Clear();
            while (queue.TryTake(out _)) { }
            uiThread = Environment.CurrentManagedThreadId;
        }

        internal static Type Launcher
        {
            get { return App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true); }
        }

        /// <summary>Starts the app's activity marked MainLauncher, as the phone's launcher does.</summary>
        public static Activity Launch(Assembly app)
        {
            App = app;
            return StartActivity(new Intent(Intent.ActionMain).SetClass(null, Launcher));
        }

        /// <summary>An intent for one of the app's activities starts it; any other is handed to another app.</summary>
        internal static Activity StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                HandedOn.Add(intent);
                return null;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Title = intent.Component.GetCustomAttribute<ActivityAttribute>()?.Label;
            Activities.Add(activity);
            // The activity starts inside this call, and OnCreate always gets a null Bundle, unlike
            // Android, which starts activities later through its own lifecycle and may pass saved
            // state.
            activity.OnCreate(null);
            if (!activity.Finished)
            {
                var menu = new Menu();
                activity.OnCreateOptionsMenu(menu);
                activity.OptionsMenu = menu;
            }
            return activity;
        }

        internal static void Finish(Activity activity)
        {
            activity.Finished = true;
            Activities.Remove(activity);
            Dialogs.RemoveAll(d => d.Owner == activity);
        }

        internal static void ShowDialog(AlertDialog dialog)
        {
            if (dialog.Owner != null && dialog.Owner.Finished) return;
            if (!Dialogs.Contains(dialog)) Dialogs.Add(dialog);
        }

        internal static void Post(Action action)
        {
            // Actions posted from other threads run only while Pump is called, whereas Android's
            // main looper runs them without being asked.
            if (Environment.CurrentManagedThreadId == uiThread) action();
            else queue.Add(action);
        }

        /// <summary>Runs on the UI thread what other threads posted to it, for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (true)
            {
                var left = until - DateTime.UtcNow;
                if (!queue.TryTake(out var action, left > TimeSpan.Zero ? left : TimeSpan.Zero)) return;
                action();
            }
        }

        /// <summary>The device's paths /mnt, /sdcard and /storage lie inside the device folder.</summary>
        internal static string DevicePath(string path)
        {
            var places = new[] { ("/storage/emulated/0", "mnt/sdcard"), ("/sdcard", "mnt/sdcard"), ("/storage", "mnt"), ("/mnt", "mnt") };
            foreach (var (device, folder) in places)
                if (path == device || path.StartsWith(device + "/"))
                    return Path.Combine(DeviceFolder, folder) + path.Substring(device.Length);
            return path;
        }

        static Type ResourceClass(string kind)
        {
            return App.GetTypes().First(t => t.Name == kind && t.DeclaringType != null && t.DeclaringType.Name == "Resource");
        }

        internal static string ResourceName(string kind, int value)
        {
            return ResourceClass(kind).GetFields().First(f => (int)f.GetRawConstantValue() == value).Name;
        }

        internal static int ResourceValue(string kind, string name)
        {
            var field = ResourceClass(kind).GetField(name) ?? throw new KeyNotFoundException("no Resource." + kind + "." + name);
            return (int)field.GetRawConstantValue();
        }

        internal static IEnumerable<View> Tree(View view)
        {
            yield return view;
            foreach (var child in view.Children)
                foreach (var descendant in Tree(child)) yield return descendant;
        }

        internal static View Inflate(Context context, int layout, ViewGroup root)
        {
            var file = Path.Combine(AppFolder, "Resources", "layout", ResourceName("Layout", layout) + ".axml");
            return Build(context, XDocument.Load(file).Root, root);
        }

        static View Build(Context context, XElement element, ViewGroup parent)
        {
            string Attr(XName name) { return (string)element.Attribute(name); }
            // Sizes keep only their leading digits, so 16dp and 16px both give 16, unlike Android,
            // which converts units to pixels; wrap_content gives -2, and match_parent, fill_parent
            // or no size gives -1.
            int Size(string size) { return size == "wrap_content" ? -2 : size == null || size.EndsWith("parent") ? -1 : int.Parse(new string(size.TakeWhile(char.IsDigit).ToArray())); }

            var name = element.Name.LocalName.Split('.').Last();
            var type = typeof(Host).Assembly.GetTypes().First(t => t.Name == name && typeof(View).IsAssignableFrom(t));
            var view = (View)Activator.CreateInstance(type, context);
            // Only id, visibility, focusable, text, hint and the toggle attributes are read; every
            // other attribute is ignored, unlike Android's inflater.
            if (Attr(android + "id") is string id) view.Id = ResourceValue("Id", id.Split('/').Last());
            if (Attr(android + "visibility") is string visibility) view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            if (Attr(android + "focusable") == "true") view.Focusable = true;
            if (view is ToggleButton toggle)
            {
                toggle.TextOn = Attr(android + "textOn") ?? toggle.TextOn;
                toggle.TextOff = Attr(android + "textOff") ?? toggle.TextOff;
                toggle.Checked = Attr(android + "checked") == "true";
            }
            else if (view is TextView text)
            {
                text.Text = Attr(android + "text");
                text.Hint = Attr(android + "hint");
            }
            if (view is NavigationView navigation && Attr(res + "menu") is string menu)
                InflateMenu(ResourceValue("Menu", menu.Split('/').Last()), navigation.Menu);
            int width = Size(Attr(android + "layout_width")), height = Size(Attr(android + "layout_height"));
            view.LayoutParameters = parent is LinearLayout ? new LinearLayout.LayoutParams(width, height) : new ViewGroup.LayoutParams(width, height);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(context, child, (ViewGroup)view));
            return view;
        }

        internal static void InflateMenu(int menuRes, Menu menu)
        {
            var file = Path.Combine(AppFolder, "Resources", "menu", ResourceName("Menu", menuRes) + ".xml");
            foreach (var item in XDocument.Load(file).Root.Elements("item"))
            {
                var id = ((string)item.Attribute(android + "id")).Split('/').Last();
                // Menu items get only their id; titles, icons and groups in the file are not read.
                menu.Items.Add(new MenuItem { ItemId = ResourceValue("Id", id) });
            }
        }
    }
}
