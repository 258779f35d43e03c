// Stand-in for Xamarin.Android.Support.v7 (not served): AppCompatActivity with its action bar, Toolbar, RecyclerView, SwitchCompat.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    using Toolbar = Android.Support.V7.Widget.Toolbar;

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar _actionBar;

        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The window's action bar (shown at the top of the screen dump).</summary>
        public ActionBar SupportActionBar => _actionBar ?? (_actionBar = new ActionBar(this, null));

        public void SetSupportActionBar(Toolbar toolbar)
        {
            _actionBar?.Detach();
            _actionBar = toolbar == null ? null : new ActionBar(this, toolbar);
        }

        internal override void OnTitleChanged(string title)
        {
            if (_actionBar != null) _actionBar.Title = title;
        }

        public void SupportInvalidateOptionsMenu() => InvalidateOptionsMenu();
    }

    /// <summary>
    /// The bar at the top: title, home/up button and custom view. Without a toolbar it is a view at the top of the
    /// window's decor view; with SetSupportActionBar it shows through the toolbar.
    /// </summary>
    public class ActionBar : Java.Lang.Object
    {
        public const int NavigationModeStandard = 0;
        public const int DisplayHomeAsUp = 4;

        readonly Activity _activity;
        readonly Toolbar _toolbar;
        readonly ActionBarView _bar;
        View _custom;
        string _title;

        internal ActionBar(Activity activity, Toolbar toolbar)
        {
            _activity = activity;
            _toolbar = toolbar;
            if (toolbar == null)
            {
                _bar = new ActionBarView(activity, this);
                var decor = (ViewGroup)activity.Window.DecorView;
                decor.AddView(_bar, 0, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            }
            else toolbar.Bar = this;
        }

        internal void Detach()
        {
            if (_bar?.Parent is ViewGroup p) p.RemoveView(_bar);
            if (_toolbar != null) _toolbar.Bar = null;
        }

        internal Activity Activity => _activity;
        internal ViewGroup Host => (ViewGroup)_toolbar ?? _bar;

        public string Title
        {
            get => _toolbar != null ? _toolbar.Title : _title ?? _activity.Title;
            set { if (_toolbar != null) _toolbar.Title = value; else _title = value; }
        }

        /// <summary>
        /// The subtitle is only stored here and never reaches the toolbar, unlike AppCompat, where
        /// a bar set through a toolbar shows its subtitle on that toolbar.
        /// </summary>
        public string Subtitle { get; set; }
        public float Elevation { get; set; }
        public NavigationModeValue NavigationMode { get; set; }
        public bool IsShowing => Host.Visibility == ViewStates.Visible;
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool DisplayShowTitleEnabled { get; private set; } = true;
        public bool DisplayShowCustomEnabled { get; private set; }
        public bool HomeButtonEnabled { get; private set; }

        public View CustomView => _custom;

        public void Hide() => Host.Visibility = ViewStates.Gone;
        public void Show() => Host.Visibility = ViewStates.Visible;

        public void SetCustomView(int resId) => SetCustomView(LayoutInflater.From(_activity).Inflate(resId, Host, false));
        public void SetCustomView(View view) => SetCustomView(view, new LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent));

        public void SetCustomView(View view, LayoutParams layoutParams)
        {
            if (_custom?.Parent is ViewGroup p) p.RemoveView(_custom);
            _custom = view;
            if (view == null) return;
            if (view.Parent is ViewGroup old) old.RemoveView(view);
            Host.AddView(view, layoutParams);
            view.Visibility = DisplayShowCustomEnabled ? ViewStates.Visible : ViewStates.Gone;
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
        public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitleEnabled = showTitle;
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        /// <summary>
        /// This and SetHomeAsUpIndicator do nothing in this stub, unlike AppCompat, which changes
        /// the home display option or the up indicator drawable.
        /// </summary>
        public void SetDisplayShowHomeEnabled(bool showHome) { }
        public void SetHomeAsUpIndicator(int resId) { }

        public void SetDisplayShowCustomEnabled(bool showCustom)
        {
            DisplayShowCustomEnabled = showCustom;
            if (_custom != null) _custom.Visibility = showCustom ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>Accepts the mode as an int (NavigationModeStandard) or as ActionBarNavigationMode.</summary>
        public struct NavigationModeValue
        {
            readonly int _value;
            NavigationModeValue(int value) { _value = value; }
            public static implicit operator NavigationModeValue(int value) => new NavigationModeValue(value);
            public static implicit operator NavigationModeValue(ActionBarNavigationMode value) => new NavigationModeValue((int)value);
            public static implicit operator int(NavigationModeValue value) => value._value;
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, int gravity) : base(width, height) { Gravity = gravity; }
            public int Gravity { get; set; }
        }
    }

    /// <summary>The default action bar's view in the decor view: a Toolbar, as AppCompat's decor action bar is.</summary>
    internal sealed class ActionBarView : Android.Support.V7.Widget.Toolbar
    {
        internal ActionBarView(Context context, ActionBar bar) : base(context) { Bar = bar; }
        internal ActionBar Bar { get; }
    }
}

namespace Android.Support.V7.Content.Res
{
    public static class AppCompatResources
    {
        /// <summary>
        /// The context is ignored here and the drawable comes from the resource id alone, unlike
        /// AppCompat, which resolves it against the context and its theme.
        /// </summary>
        public static Drawable GetDrawable(Context context, int resId) => DrawableLoader.Load(resId);
    }
}

namespace Android.Support.V7.Widget
{
    using ActionBar = Android.Support.V7.App.ActionBar;

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>An app bar view in the layout; with SetSupportActionBar it carries the activity's title and custom view.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var title = attrs?.GetAttributeValue(LayoutInflater.AutoNs, "title") ?? attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "title");
            if (title != null) Title = ResourceTable.ResolveText(title);
        }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal ActionBar Bar { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Drawable NavigationIcon { get; set; }
        public int ContentInsetStartWithNavigation { get; set; }
        public void SetNavigationIcon(int resId) => NavigationIcon = resId == 0 ? null : DrawableLoader.Load(resId);
        public void SetNavigationIcon(Drawable icon) => NavigationIcon = icon;
        public void SetTitle(int resId) => Title = Context.Resources.GetString(resId);
    }

    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        readonly Observer _observer;
        bool _dirty;

        public RecyclerView(Context context) : base(context) { _observer = new Observer(this); }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

        public LayoutManager GetLayoutManager() => Layout;
        public LayoutManager Layout { get; private set; }
        /// <summary>
        /// The layout manager is only stored: LayoutItems adds a view for every item in adapter
        /// order whatever manager is set, even none, unlike RecyclerView, which lays out nothing
        /// without one and binds only the items in view.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) => Layout = layout;

        public Adapter GetAdapter() => _adapter;

        public void SetAdapter(Adapter adapter)
        {
            _adapter?.Observers.Remove(_observer);
            _adapter = adapter;
            _adapter?.Observers.Add(_observer);
            _holders.Clear();
            RemoveAllViews();
            MarkDirty();
        }

        void MarkDirty()
        {
            _dirty = true;
            AndroidHost.RequestLayout();
        }

        /// <summary>Binds a holder per item (creating holders per view type, reusing old ones) if the adapter changed.</summary>
        public void LayoutItems()
        {
            if (!_dirty) return;
            _dirty = false;
            var pool = _holders.ToList();
            _holders.Clear();
            RemoveAllViews();
            if (_adapter == null) return;
            for (int i = 0; i < _adapter.ItemCount; i++)
            {
                var type = _adapter.GetItemViewType(i);
                var holder = pool.FirstOrDefault(h => h.ItemViewType == type);
                if (holder != null) pool.Remove(holder);
                else
                {
                    holder = _adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                }
                holder.AdapterPosition = i;
                holder.LayoutPosition = i;
                _adapter.OnBindViewHolder(holder, i);
                _holders.Add(holder);
                if (holder.ItemView.Parent is ViewGroup p) p.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
            }
        }

        internal sealed class Observer
        {
            readonly RecyclerView _owner;
            public Observer(RecyclerView owner) { _owner = owner; }
            public void Changed() => _owner.MarkDirty();
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<Observer> Observers = new List<Observer>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;

            public void NotifyDataSetChanged() { foreach (var o in Observers.ToList()) o.Changed(); }
            /// <summary>
            /// Each of these rebinds the whole list here, unlike RecyclerView, where they report
            /// only the one position that changed.
            /// </summary>
            public void NotifyItemChanged(int position) => NotifyDataSetChanged();
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();
            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentException("itemView may not be null"); }
            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int LayoutPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// reverseLayout is ignored here, unlike LinearLayoutManager, which then lays items out
        /// from the end.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        public int Orientation { get; set; } = Vertical;
    }
}
