// Stand-in for Android's views and widgets (Android.Views, Android.Widget and the Support
// library's widgets): a plain view tree that the host builds from the app's layout files, with
// the members the app calls. Rows and headers "draw" into the stand-in Bitmap as their texts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum MeasureSpecMode { Unspecified, Exactly }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        internal bool Focusable;
        /// <summary>
        /// Every view reports the screen width here, unlike Android, where Width is the view's own
        /// laid-out width.
        /// </summary>
        public int Width { get { return Host.ScreenWidth; } }
        public int Left { get { return 0; } }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public bool DrawingCacheEnabled { get; set; }
        /// <summary>
        /// Always null in this stub; on Android an attached view returns its window's token.
        /// </summary>
        public IBinder WindowToken { get { return null; } }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        internal virtual IEnumerable<View> Children { get { return Enumerable.Empty<View>(); } }

        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

        public View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var child in Children)
            {
                var found = child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Both background setters ignore their argument in this stub; Android changes the view's
        /// background.
        /// </summary>
        public void SetBackgroundColor(Color color) { }
        public void SetBackgroundResource(int resid) { }

        /// <summary>
        /// Takes each spec as a plain pixel size and fixes the height at 48, unlike Android, which
        /// decodes mode and size from the spec and measures the content.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = widthMeasureSpec > 0 ? widthMeasureSpec : Width;
            MeasuredHeight = 48;
        }

        public void Layout(int l, int t, int r, int b) { }
        public void BuildDrawingCache() { }
        /// <summary>
        /// Ignores autoScale and the cache flag, drawing a fresh bitmap on each call; Android
        /// returns null when the drawing cache is not enabled.
        /// </summary>
        public Bitmap GetDrawingCache(bool autoScale) { return DrawingCache; }

        /// <summary>The view as the stand-in renderer draws it: its shown texts on one line.</summary>
        public Bitmap DrawingCache
        {
            get
            {
                var bitmap = Bitmap.CreateBitmap(MeasuredWidth > 0 ? MeasuredWidth : Width, 48, Bitmap.Config.Argb8888);
                bitmap.Texts.Add(string.Join("  ", ShownTexts()));
                return bitmap;
            }
        }

        internal bool Shown { get { return Visibility == ViewStates.Visible; } }

        /// <summary>The texts of the shown text views, in order; empty ones too where asked.</summary>
        internal IEnumerable<string> ShownTexts(bool withEmpty = false)
        {
            if (!Shown) yield break;
            if (this is Android.Widget.TextView text && (withEmpty || text.Text != "")) yield return text.Text;
            foreach (var child in Children)
                foreach (var s in child.ShownTexts(withEmpty)) yield return s;
        }

        public bool RequestFocus()
        {
            var activity = Context as Android.App.Activity;
            // Focus here ignores visibility; Android refuses focus to a view that is not visible.
            if (!Focusable || activity == null || activity.focused == this) return Focusable;
            var old = activity.focused;
            activity.focused = this;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        internal virtual void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public static class MeasureSpec
        {
            /// <summary>
            /// Returns the size alone and drops the mode; Android packs the mode into the top two
            /// bits of the spec.
            /// </summary>
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) { return size; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }

        internal override IEnumerable<View> Children { get { return children; } }

        /// <summary>
        /// No check for an existing parent here; Android throws when the child already has one.
        /// </summary>
        public void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    internal class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public bool Visible = true;
        public IMenuItem SetVisible(bool visible) { Visible = visible; return this; }
    }

    internal class Menu : IMenu
    {
        public readonly List<MenuItem> Items = new List<MenuItem>();
        public IMenuItem FindItem(int id) { return Items.FirstOrDefault(i => i.ItemId == id); }
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu) { Host.InflateMenu(menuRes, (Menu)menu); }
    }

    public class LayoutInflater
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Host.Inflate(context, resource, root);
            // Returns the inflated view even when it is attached, whereas Android returns root in
            // that case.
            if (attachToRoot) root.AddView(view);
            return view;
        }
    }

    public class Display
    {
        public void GetMetrics(Android.Util.DisplayMetrics outMetrics) { outMetrics.WidthPixels = Host.ScreenWidth; }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { return true; }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }

        public string Hint { get; set; }

        public virtual string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                OnTextChanged();
            }
        }

        internal virtual void OnTextChanged() { }

        public void SetText(string text, BufferType type) { Text = text; }
        public void SetTextColor(Color color) { }

        public enum BufferType { Normal }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        internal override void OnTextChanged() { TextChanged?.Invoke(this, new TextChangedEventArgs()); }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public virtual bool Checked { get; set; }

        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        internal string TextOn = "ON", TextOff = "OFF";
        public override string Text { get { return Checked ? TextOn : TextOff; } }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public void ScrollTo(int x, int y) { }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly Context context;
        readonly T[] items;

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects)
        {
            this.context = context;
            items = objects;
        }

        public void SetDropDownViewResource(int resource) { }
        public override int Count { get { return items.Length; } }
        public override Java.Lang.Object GetItem(int position) { return new Java.Lang.Object(items[position]); }
        public override long GetItemId(int position) { return position; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Ignores the resource id given to the constructor and builds a plain TextView, unlike
            // Android, which inflates that layout for each row.
            var view = convertView as TextView ?? new TextView(context);
            view.Text = Convert.ToString(items[position]);
            return view;
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }

        public BaseAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public Java.Lang.Object GetItemAtPosition(int position) { return Adapter.GetItem(position); }

        internal View RowView(int position) { return Adapter.GetView(position, null, this); }

        internal void PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(RowView(position), position));
        }

        internal void RaiseItemSelected(int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(RowView(position), position));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(View view, int position) { View = view; Position = position; }
            public View View { get; }
            public int Position { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(View view, int position) : base(view, position) { }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }

        internal int Selected;

        /// <summary>As on a phone, choosing the item already shown raises nothing.</summary>
        public void SetSelection(int position)
        {
            if (position == Selected) return;
            Selected = position;
            RaiseItemSelected(position);
        }
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        /// <summary>
        /// Context and duration are ignored; Show only appends the text to Host.Toasts instead of
        /// putting it on a screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public void Show() { Host.Toasts.Add(text); }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
    }
}

namespace Android.Support.V4.Widget
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    public class DrawerLayout : Android.Views.ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }

        internal bool Open;
        public void SetDrawerListener(IDrawerListener listener) { }
        public bool IsDrawerOpen(int gravity) { return Open; }
        public void CloseDrawer(int gravity) { Open = false; }
        public void CloseDrawers() { Open = false; }

        public interface IDrawerListener { }
    }
}

namespace Android.Support.Design.Widget
{
    using Android.Views;

    public class NavigationView : Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context) { }

        internal readonly Menu Menu = new Menu();
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        internal void Select(IMenuItem item)
        {
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(IMenuItem menuItem) { MenuItem = menuItem; }
            public IMenuItem MenuItem { get; }
        }
    }
}
