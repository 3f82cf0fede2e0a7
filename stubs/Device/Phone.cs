// The phone's part: typed touches on the top activity and its dialogs, and the screen they leave.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Device
{
    public class Phone
    {
        public const string Touches = "screen | tap ID | item ID N | type ID TEXT | menu ID | dialog positive|negative|neutral | back | wait MS";
        static readonly Dictionary<string, int> Which = new Dictionary<string, int> { ["positive"] = -1, ["negative"] = -2, ["neutral"] = -3 };
        int toastsShown, intentsShown;

        public Phone(string deviceFolder) { Host.Use(deviceFolder); }

        /// <summary>Starts the app's launcher activity and gives the screen.</summary>
        public string Start()
        {
            return Act(() => Host.Launch(Assembly.Load("App")));
        }

        public string Run(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string Arg(int i) { return words.Length > i ? words[i] : throw new TouchException("usage: " + Touches); }
            int Number(int i) { return int.TryParse(Arg(i), out int n) ? n : throw new TouchException(words[i] + " is no number"); }
            return Act(() =>
            {
                switch (words.FirstOrDefault())
                {
                    case "screen": break;
                    case "tap": Find(Arg(1)).PerformClick(); break;
                    case "item":
                        var list = Find(Arg(1)) as AdapterView ?? throw new TouchException(words[1] + " is no list");
                        int position = Number(2);
                        if (list.Adapter == null || position < 0 || position >= list.Adapter.Count) throw new TouchException("no item " + position + " in " + words[1]);
                        if (list is Spinner spinner) spinner.SetSelection(position);
                        else list.PerformItemClick(position);
                        break;
                    case "type":
                        var field = Find(Arg(1)) as EditText ?? throw new TouchException(words[1] + " is no text field");
                        field.RequestFocus();
                        field.Text = words.Length > 2 ? words[2] : "";
                        break;
                    case "menu": Menu(Arg(1)); break;
                    case "dialog":
                        var dialog = Host.Dialogs.LastOrDefault() ?? throw new TouchException("no dialog is open");
                        if (!dialog.Buttons.TryGetValue(Arg(1), out var button)) throw new TouchException("the dialog has no " + words[1] + " button");
                        button.Handler?.Invoke(dialog, new DialogClickEventArgs(Which[words[1]]));
                        dialog.Dismiss();
                        break;
                    case "back":
                        if (Host.Dialogs.Count > 0)
                        {
                            if (Host.Dialogs.Last().Cancelable) Host.Dialogs.Last().Dismiss();
                        }
                        else Host.Top?.OnBackPressed();
                        break;
                    case "wait": Host.Pump(Number(1)); break;
                    default: throw new TouchException("usage: " + Touches);
                }
            });
        }

        string Act(Action touch)
        {
            string said = "";
            try
            {
                Host.Pump(0);
                touch();
                Host.Pump(0);
            }
            catch (TouchException e) { said = e.Message + "\n"; }
            catch (Exception e)
            {
                said = "The app has stopped: " + e + "\n";
                Host.Activities.Clear();
                Host.Dialogs.Clear();
            }
            return said + Screen();
        }

        /// <summary>A typed id that the app has not is a wrong touch.</summary>
        static int Id(string name)
        {
            try { return Host.ResourceValue("Id", name); }
            catch (KeyNotFoundException) { throw new TouchException("no id " + name); }
        }

        View Find(string name)
        {
            int id = Id(name);
            var dialog = Host.Dialogs.LastOrDefault();
            var view = dialog != null ? dialog.FindViewById(id) : Host.Top?.FindViewById(id);
            if (view == null || !Shown(view)) throw new TouchException(name + " is not on the screen");
            return view;
        }

        static bool Shown(View view)
        {
            for (; view != null; view = view.Parent)
                if (!view.Shown) return false;
            return true;
        }

        /// <summary>A drawer item (the drawer opens first) or an item of the options menu.</summary>
        void Menu(string name)
        {
            var activity = Host.Top ?? throw new TouchException("the app is closed");
            if (Host.Dialogs.Count > 0) throw new TouchException("a dialog is open");
            int id = Id(name);
            var tree = activity.content == null ? new List<View>() : Host.Tree(activity.content).ToList();
            var navigation = tree.OfType<NavigationView>().FirstOrDefault(n => n.Menu.FindItem(id) != null);
            if (navigation != null)
            {
                foreach (var drawer in tree.OfType<DrawerLayout>()) drawer.Open = true;
                navigation.Select(navigation.Menu.FindItem(id));
                return;
            }
            var item = activity.OptionsMenu?.FindItem(id) ?? throw new TouchException("no menu item " + name);
            activity.OnOptionsItemSelected(item);
        }

        /// <summary>The top activity's title and shown views, its dialogs, and the new toasts and intents handed on.</summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            var activity = Host.Top;
            if (activity == null) screen.AppendLine("(the app is closed)");
            else
            {
                screen.AppendLine("== " + activity.Title + " (" + activity.GetType().Name + ")");
                if (activity.content != null) Show(activity.content, screen, "");
            }
            foreach (var dialog in Host.Dialogs)
            {
                screen.AppendLine("-- dialog: " + dialog.DialogTitle);
                if (dialog.Message != null) screen.AppendLine("   " + dialog.Message.Replace("\n", "\n   "));
                if (dialog.View != null) Show(dialog.View, screen, "   ");
                screen.AppendLine("   " + string.Join("  ", dialog.Buttons.Select(b => "[" + b.Key + ": " + b.Value.Text + "]")));
            }
            for (; toastsShown < Host.Toasts.Count; toastsShown++) screen.AppendLine("toast: " + Host.Toasts[toastsShown]);
            for (; intentsShown < Host.HandedOn.Count; intentsShown++) screen.AppendLine("handed on: " + Host.HandedOn[intentsShown]);
            return screen.ToString();
        }

        static void Show(View view, StringBuilder screen, string indent)
        {
            if (!view.Shown || view is NavigationView) return;
            string name = view.Id != 0 ? Host.ResourceName("Id", view.Id) + ": " : "";
            if (view is AdapterView list)
            {
                screen.AppendLine(indent + name);
                for (int i = 0; list.Adapter != null && i < list.Adapter.Count; i++)
                {
                    string mark = list is Spinner spinner && spinner.Selected == i ? "> " : "  ";
                    screen.AppendLine(indent + mark + i + ": " + string.Join(" | ", list.RowView(i).ShownTexts(true)).TrimEnd(' ', '|'));
                }
            }
            else if (view is EditText field) screen.AppendLine(indent + name + "[" + field.Text + "]" + (field.Text == "" && field.Hint != null ? " (" + field.Hint + ")" : ""));
            else if (view is ToggleButton toggle) screen.AppendLine(indent + name + "(" + toggle.Text + (toggle.Checked ? " on)" : " off)"));
            else if (view is Button button) screen.AppendLine(indent + name + "(" + button.Text + ")");
            else if (view is TextView text) { if (text.Text != "") screen.AppendLine(indent + name + text.Text); }
            else foreach (var child in view.Children) Show(child, screen, indent);
        }
    }

    public class TouchException : Exception
    {
        public TouchException(string message) : base(message) { }
    }
}
