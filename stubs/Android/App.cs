// Stand-in for Android's application types (Android.App, Android.Content, Android.OS, Android.Net,
// Java.Lang, Java.IO and the Support library's AppCompat): the members the app calls. Activities,
// intents, dialogs, toasts and preferences go through the stand-in host (Android.Runtime.Host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Java.Lang
{
    public class Object
    {
        readonly object value;
        public Object() { }
        internal Object(object value) { this.value = value; }

        public static implicit operator Object(int value) { return new Object(value); }
        public static implicit operator Object(string value) { return new Object(value); }

        public override string ToString() { return value != null ? Convert.ToString(value) : base.ToString(); }
    }
}

namespace Java.IO
{
    /// <summary>A file by the device's path; /mnt, /sdcard and /storage lie inside the device folder.</summary>
    public class File : Java.Lang.Object
    {
        readonly string path;
        /// <summary>
        /// Paths are mapped to the host folder as soon as the file is made, so AbsolutePath and
        /// Name give the host's path, not the device path Android would give.
        /// </summary>
        public File(string path) { this.path = Host.DevicePath(path); }

        public string AbsolutePath { get { return path; } }
        public string Name { get { return System.IO.Path.GetFileName(path); } }
        public bool IsDirectory { get { return Directory.Exists(path); } }
        public long Length() { return System.IO.File.Exists(path) ? new FileInfo(path).Length : 0; }

        public File[] ListFiles()
        {
            if (!Directory.Exists(path)) return null;
            // Entries come in ordinal name order, unlike Java, which promises no order.
            return Directory.GetFileSystemEntries(path).OrderBy(p => p, StringComparer.Ordinal).Select(p => new File(p)).ToArray();
        }

        public bool Delete()
        {
            // Only files are deleted: a directory, even an empty one, gives false, unlike Java,
            // which deletes empty directories.
            if (!System.IO.File.Exists(path)) return false;
            System.IO.File.Delete(path);
            return true;
        }
    }
}

namespace Android
{
    /// <summary>The host's own resources.</summary>
    public class Resource
    {
        public class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }

        public class Id
        {
            public const int Home = 0x0102002c;
        }
    }
}

namespace Android.OS
{
    public class Bundle { }
    public interface IBinder { }

    /// <summary>The stand-in device's details.</summary>
    public static class Build
    {
        /// <summary>
        /// Build's values are fixed in this stub; only CpuAbi follows the host process's
        /// architecture.
        /// </summary>
        public static string Manufacturer { get { return "Stand-in"; } }
        public static string Hardware { get { return "stand-in"; } }
        public static string Brand { get { return "stand-in"; } }
        public static string Model { get { return "Stand-in phone"; } }
        public static string CpuAbi { get { return RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "arm64-v8a" : "x86_64"; } }
        public static string CpuAbi2 { get { return ""; } }

        public static class VERSION
        {
            public static string Release { get { return "9"; } }
        }
    }

    public static class Environment
    {
        public const string DirectoryDcim = "DCIM";
        public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File("/sdcard"); } }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(ExternalStorageDirectory.AbsolutePath + "/" + type);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public override string ToString() { return text; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, KeyboardHidden = 0x20, ScreenSize = 0x400 }

    public enum Permission { Granted = 0, Denied = -1 }

    public class PackageManager
    {
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            // The package name is ignored and the app's launcher activity always comes back,
            // unlike Android, which gives null for a package with no launcher activity.
            return new Intent().SetClass(null, Host.Launcher);
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration { }

    /// <summary>The app's assets, from the Assets folder beside the app's assembly.</summary>
    public class AssetManager
    {
        public Stream Open(string fileName) { return System.IO.File.OpenRead(Path.Combine(Host.AppFolder, "Assets", fileName)); }
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000 }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        /// <summary>
        /// BaseContext is the context itself here, unlike Android, where it is the wrapped context,
        /// and PackageName is fixed.
        /// </summary>
        public Context BaseContext { get { return this; } }
        public PackageManager PackageManager { get { return new PackageManager(); } }
        public string PackageName { get { return "pocke.tally"; } }
        public AssetManager Assets { get { return new AssetManager(); } }

        public Java.Lang.Object GetSystemService(string name)
        {
            // Only the input method service exists here; any other name gives null.
            return name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager() : null;
        }

        /// <summary>
        /// The mode is ignored and each call makes a new object that rereads the file on every
        /// GetString, unlike Android, which keeps one cached instance per name in memory.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return new SharedPreferences(name); }

        public virtual void StartActivity(Intent intent) { Host.StartActivity(intent); }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        internal string Action, MimeType, Package;
        internal Android.Net.Uri Data;
        internal System.Type Component;
        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public ActivityFlags Flags { get; set; }

        public Intent SetClass(Context packageContext, System.Type cls) { Component = cls; return this; }
        public Intent SetType(string type) { MimeType = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { Extras[name] = value; return this; }

        public string GetStringExtra(string name) { return Extras.TryGetValue(name, out var value) ? value as string : null; }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        }

        public override string ToString()
        {
            var parts = new List<string> { Action };
            if (Data != null) parts.Add("data=" + Data);
            if (MimeType != null) parts.Add("type=" + MimeType);
            if (Package != null) parts.Add("package=" + Package);
            foreach (var extra in Extras)
            {
                var value = extra.Value is string[] list ? string.Join(",", list) : Convert.ToString(extra.Value);
                parts.Add(extra.Key.Replace("android.intent.extra.", "") + "=" + (extra.Value is Intent ? "{" + value + "}" : "\"" + value + "\""));
            }
            return string.Join(" ", parts);
        }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    /// <summary>A preferences file under the Personal folder's shared_prefs, as Android keeps it.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, string> pending = new Dictionary<string, string>();

        public SharedPreferences(string name)
        {
            path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "shared_prefs", name + ".xml");
        }

        Dictionary<string, string> Load()
        {
            if (!System.IO.File.Exists(path)) return new Dictionary<string, string>();
            // Only string elements are read, so values Android stores under other types are
            // skipped.
            return XDocument.Load(path).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }

        public string GetString(string key, string defValue) { return Load().TryGetValue(key, out var value) ? value : defValue; }
        /// <summary>
        /// Edit returns the preferences object itself, so all editors share one set of pending
        /// changes, unlike Android, which gives a new editor on each call.
        /// </summary>
        public ISharedPreferencesEditor Edit() { return this; }
        public ISharedPreferencesEditor PutString(string key, string value) { pending[key] = value; return this; }

        public bool Commit()
        {
            var values = Load();
            foreach (var change in pending) values[change.Key] = change.Value;
            pending.Clear();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).Save(path);
            // Commit always reports success here, even where Android could give false.
            return true;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Fragment : Java.Lang.Object { }

    public class FragmentTransaction
    {
        /// <summary>
        /// Transactions record nothing, so no fragment is ever attached, and Commit gives 0 rather
        /// than a back-stack id or a negative value as Android does.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) { return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) { return this; }
        public int Commit() { return 0; }
    }

    public class FragmentManager
    {
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(); }
    }

    public class Activity : Context, IWindowManager
    {
        internal View content, focused;
        internal Menu OptionsMenu;
        internal bool Finished;

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public View CurrentFocus { get { return focused; } }
        public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public MenuInflater MenuInflater { get { return new MenuInflater(); } }
        public FragmentManager FragmentManager { get { return new FragmentManager(); } }
        public IWindowManager WindowManager { get { return this; } }
        Display IWindowManager.DefaultDisplay { get { return new Display(); } }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        /// <summary>Builds the layout; the first field that takes focus gets it, as on a phone.</summary>
        public void SetContentView(int layoutResID)
        {
            content = Host.Inflate(this, layoutResID, null);
            focused = Host.Tree(content).FirstOrDefault(v => v.Focusable);
        }

        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
        public View FindViewById(int id) { return content?.FindViewById(id); }

        public void Finish() { Host.Finish(this); }
        public void RunOnUiThread(Action action) { Host.Post(action); }
    }
}

namespace Android.Support.V7.App
{
    using Android.App;
    using Android.Support.V4.Widget;

    public class ActionBar
    {
        readonly Activity activity;
        internal ActionBar(Activity activity) { this.activity = activity; }

        public string Title { get { return activity.Title; } set { activity.Title = value; } }
        /// <summary>
        /// These display options are ignored, and SetSupportActionBar also ignores the toolbar it
        /// is given.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetDisplayShowHomeEnabled(bool showHome) { }
    }

    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { SupportActionBar = new ActionBar(this); }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        /// <summary>
        /// The drawer toggle does nothing in this stub.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        public void SyncState() { }
    }

    /// <summary>A dialog of the host: shown over its activity until a button, or back, dismisses it.</summary>
    public class AlertDialog : Java.Lang.Object
    {
        internal Activity Owner;
        internal string DialogTitle, Message;
        internal View View;
        internal bool Cancelable = true;
        internal readonly Dictionary<string, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new Dictionary<string, (string, EventHandler<DialogClickEventArgs>)>();

        public View FindViewById(int id) { return View?.FindViewById(id); }
        public void Show() { Host.ShowDialog(this); }
        public void Dismiss() { Host.Dialogs.Remove(this); }

        public class Builder
        {
            readonly Activity context;
            AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { this.context = context as Activity; }

            public Builder SetTitle(string title) { dialog.DialogTitle = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return SetButton("positive", text, handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return SetButton("negative", text, handler); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return SetButton("neutral", text, handler); }

            Builder SetButton(string which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[which] = (text, handler);
                return this;
            }

            /// <summary>Each dialog made is a new one with the builder's settings.</summary>
            public AlertDialog Create()
            {
                var made = dialog;
                made.Owner = context;
                dialog = new AlertDialog { DialogTitle = made.DialogTitle, Message = made.Message, View = made.View, Cancelable = made.Cancelable };
                foreach (var button in made.Buttons) dialog.Buttons[button.Key] = button.Value;
                return made;
            }

            public AlertDialog Show()
            {
                var shown = Create();
                shown.Show();
                return shown;
            }
        }
    }
}
