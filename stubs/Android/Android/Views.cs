// Stand-in for Mono.Android (not served): Android.Views (view tree with state and events, no renderer), menus, windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    /// <summary>
    /// Imitates Android's view layer without drawing. Views keep their own state and tags, and
    /// their geometry comes only from explicit measure and layout calls. One process-wide field
    /// holds the focused view. View groups hold children and hand a touch to the child whose
    /// subtree contains the event's target view. Adding a detached root to a group merges its tree
    /// observer into the new root's. Windows wrap a decor view that holds a content frame, while
    /// menus, animations and the keyboard manager keep only plain state.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }

    /// <summary>Window token of an attached view (needed to hide the keyboard).</summary>
    internal sealed class WindowTokenBinder : Java.Lang.Object, IBinder { }

    public partial class View : Java.Lang.Object
    {
        internal static View FocusedView;

        IViewParent _parent;
        ViewStates _visibility;
        bool _enabled = true;
        bool _focused;
        IOnTouchListener _touchListener;
        ViewGroup.LayoutParams _layoutParams;
        Java.Lang.Object _tag;
        Dictionary<int, Java.Lang.Object> _keyedTags;
        ViewTreeObserver _floatingObserver;
        readonly WindowTokenBinder _token = new WindowTokenBinder();
        EventHandler _click;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            Context = context;
            if (attrs != null) ReadAttributes(attrs);
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs, defStyleAttr) { }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; } = -1;
        public IViewParent Parent => _parent;
        internal void SetParent(IViewParent parent) => _parent = parent;

        /// <summary>The layout element name this view came from (for the screen dump), if inflated.</summary>
        public string LayoutElementName { get; internal set; }

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                if (value != ViewStates.Visible && _focused) ClearFocus();
            }
        }

        public virtual bool Enabled { get => _enabled; set { _enabled = value; RefreshDrawableState(); } }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Activated { get; set; }
        public bool Selected { get; set; }
        public bool Pressed { get; set; }
        public bool IsFocused => _focused;
        /// <summary>
        /// HasFocus is true only for the focused view itself in this stub, unlike Android, where it
        /// is also true when any descendant holds focus.
        /// </summary>
        public bool HasFocus => _focused;
        /// <summary>
        /// IsShown ignores whether the tree is attached to a window, so a detached but visible tree
        /// counts as shown here; Android returns false for it.
        /// </summary>
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                    if (v.Visibility != ViewStates.Visible) return false;
                return true;
            }
        }

        public float Alpha { get; set; } = 1f;
        public string ContentDescription { get; set; }

        public Drawable Background { get; set; }
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;
        public void SetBackgroundResource(int resId) => Background = resId == 0 ? null : DrawableLoader.Load(resId);

        public Java.Lang.Object Tag { get => _tag; set => _tag = value; }
        public void SetTag(int key, Java.Lang.Object tag) => (_keyedTags ?? (_keyedTags = new Dictionary<int, Java.Lang.Object>()))[key] = tag;
        public Java.Lang.Object GetTag(int key) => _keyedTags != null && _keyedTags.TryGetValue(key, out var t) ? t : null;

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParams;
            set { _layoutParams = value; RequestLayout(); }
        }

        // ---- geometry (there is no renderer: sizes are whatever measure/layout passes set) ----
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public bool VerticalScrollBarEnabled { get; set; } = true;

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        /// <summary>
        /// An Unspecified spec measures as 0 in this stub; Android's default measure uses the
        /// suggested minimum size, taken from the minimum width or height and the background.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(widthMeasureSpec),
                                 MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }

        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l; Top = t; Right = r; Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        /// <summary>
        /// RequestLayout and Invalidate do nothing in this stub, so no layout or draw pass follows;
        /// in Android they schedule one.
        /// </summary>
        public virtual void RequestLayout() { }
        public virtual void Invalidate() { }
        public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }

        public void GetLocationInWindow(int[] location)
        {
            int x = 0, y = 0;
            for (View v = this; v != null; v = v.Parent as View) { x += v.Left; y += v.Top; }
            location[0] = x;
            location[1] = y;
        }

        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);

        /// <summary>The whole screen: the soft keyboard never covers part of it here.</summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var m = DisplayMetrics.Device();
            outRect.Set(0, 0, m.WidthPixels, m.HeightPixels);
        }

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        /// <summary>The window this view is attached to (activity, dialog or popup), or null.</summary>
        internal Window AttachedWindow => (RootView as DecorView)?.Window;
        public IBinder WindowToken => AttachedWindow != null ? RootView._token : null;

        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                var root = RootView;
                return root._floatingObserver ?? (root._floatingObserver = new ViewTreeObserver());
            }
        }

        /// <summary>Called when this view (a detached root) joins a tree: its listeners move to the tree's observer.</summary>
        internal void MergeObserverInto(View newRoot)
        {
            if (_floatingObserver == null || newRoot == this) return;
            newRoot.ViewTreeObserver.Merge(_floatingObserver);
            _floatingObserver = null;
        }

        // ---- drawable state ----
        int[] _drawableState;
        public int[] GetDrawableState() => _drawableState ?? (_drawableState = OnCreateDrawableState(0));

        /// <summary>
        /// Only the enabled and pressed states are added in this stub; Android also adds focused,
        /// selected, activated and window-focused states.
        /// </summary>
        protected virtual int[] OnCreateDrawableState(int extraSpace)
        {
            var states = new List<int>();
            if (Enabled) states.Add(Android.Resource.Attribute.StateEnabled);
            if (Pressed) states.Add(Android.Resource.Attribute.StatePressed);
            var result = new int[states.Count + extraSpace];
            states.CopyTo(result);
            return result;
        }

        protected static int[] MergeDrawableStates(int[] baseState, int[] additionalState)
        {
            int i = baseState.Length - 1;
            while (i >= 0 && baseState[i] == 0) i--;
            Array.Copy(additionalState, 0, baseState, i + 1, additionalState.Length);
            return baseState;
        }

        public void RefreshDrawableState() => _drawableState = null;

        public void StartAnimation(Animation animation) { Animation = animation; animation?.Run(this); }
        public Animation Animation { get; private set; }
        public void ClearAnimation() => Animation = null;

        // ---- find ----
        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public View FindViewWithTag(Java.Lang.Object tag) => Walk().FirstOrDefault(v => Equals(v.Tag, tag));

        /// <summary>This view and all its descendants, depth first.</summary>
        public IEnumerable<View> Walk()
        {
            yield return this;
            if (this is ViewGroup g)
                foreach (var child in g.Children.ToList())
                    foreach (var v in child.Walk())
                        yield return v;
        }

        // ---- focus ----
        public bool RequestFocus()
        {
            // Focusable alone is enough in this stub. Android refuses focus in touch mode unless
            // FocusableInTouchMode is set, and a ViewGroup also applies DescendantFocusability,
            // which this stub only stores.
            if (!(Focusable || FocusableInTouchMode) || !Enabled || !IsShown) return false;
            if (FocusedView == this) return true;
            var old = FocusedView;
            FocusedView = this;
            if (old != null) old.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public bool RequestFocusFromTouch() => RequestFocus();

        public void ClearFocus()
        {
            if (FocusedView == this) FocusedView = null;
            if (_focused) SetFocused(false);
        }

        void SetFocused(bool focused)
        {
            _focused = focused;
            OnFocusChanged(focused);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
        }

        protected virtual void OnFocusChanged(bool gainFocus) { }

        // ---- events ----
        public event EventHandler Click
        {
            add { _click += value; Clickable = true; }
            remove { _click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        /// <summary>Runs the click listeners (what a finished tap does).</summary>
        public virtual bool PerformClick()
        {
            if (_click == null) return false;
            _click(this, EventArgs.Empty);
            return true;
        }

        public virtual bool PerformLongClick()
        {
            if (LongClick == null) return false;
            var args = new LongClickEventArgs(true);
            LongClick(this, args);
            return args.Handled;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Enabled && _touchListener != null && _touchListener.OnTouch(this, e)) return true;
            if (Enabled && Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            var clickable = Clickable || LongClickable;
            if (!Enabled) return clickable;
            if (!clickable) return false;
            // Down starts no long-press timer in this stub, so a touch never reaches
            // PerformLongClick; Android schedules that check for long-clickable views.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    Pressed = true;
                    RefreshDrawableState();
                    break;
                case MotionEventActions.Up:
                    if (Pressed)
                    {
                        Pressed = false;
                        RefreshDrawableState();
                        var focusTaken = FocusableInTouchMode && !IsFocused && RequestFocus();
                        if (!focusTaken) PerformClick();
                    }
                    break;
                case MotionEventActions.Cancel:
                    Pressed = false;
                    RefreshDrawableState();
                    break;
            }
            return true;
        }

        /// <summary>Reads the android: attributes every view knows.</summary>
        internal virtual void ReadAttributes(IAttributeSet attrs)
        {
            var id = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "id");
            if (id != null) Id = ResourceTable.Resolve(id);
            switch (attrs.GetAttributeValue(LayoutInflater.AndroidNs, "visibility"))
            {
                case "gone": _visibility = ViewStates.Gone; break;
                case "invisible": _visibility = ViewStates.Invisible; break;
            }
            var enabled = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "enabled");
            if (enabled != null) _enabled = enabled != "false";
            var clickable = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "clickable");
            if (clickable != null) Clickable = clickable == "true";
            var focusable = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "focusable");
            if (focusable != null) Focusable = focusable == "true";
            var focusableInTouchMode = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "focusableInTouchMode");
            if (focusableInTouchMode != null) FocusableInTouchMode = focusableInTouchMode == "true";
            var tag = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "tag");
            if (tag != null) _tag = new Java.Lang.String(ResourceTable.ResolveText(tag));
            var background = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "background");
            if (background != null) Background = DrawableLoader.FromAttribute(background);
            var description = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "contentDescription");
            if (description != null) ContentDescription = ResourceTable.ResolveText(description);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public static class MeasureSpec
        {
            const int ModeMask = unchecked((int)0xC0000000);
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
        }
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 0x20000,
        AfterDescendants = 0x40000,
        BlockDescendants = 0x60000,
    }

    /// <summary>
    /// This class is concrete in this stub and its OnLayout places each non-gone child at the
    /// origin at its measured size. Android's ViewGroup is abstract and leaves OnLayout to
    /// subclasses.
    /// </summary>
    public class ViewGroup : View, IViewParent
    {
        readonly List<View> _children = new List<View>();
        bool _disallowIntercept;

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal IReadOnlyList<View> Children => _children;
        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        public int IndexOfChild(View child) => _children.IndexOf(child);
        public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
                throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (@params == null || !CheckLayoutParams(@params)) @params = @params == null ? GenerateDefaultLayoutParams() : GenerateLayoutParams(@params);
            child.LayoutParameters = @params;
            if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
            child.SetParent(this);
            child.MergeObserverInto(RootView);
            OnViewAdded(child);
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            var index = _children.IndexOf(view);
            if (index >= 0) RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = _children[index];
            _children.RemoveAt(index);
            Detach(child);
        }

        public virtual void RemoveAllViews()
        {
            var old = _children.ToList();
            _children.Clear();
            foreach (var child in old) Detach(child);
        }

        void Detach(View child)
        {
            if (View.FocusedView != null && child.Walk().Contains(View.FocusedView)) View.FocusedView.ClearFocus();
            child.SetParent(null);
            OnViewRemoved(child);
            RequestLayout();
        }

        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p is MarginLayoutParams m ? new MarginLayoutParams(m) : new MarginLayoutParams(p);
        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            foreach (var child in _children.Where(c => c.Visibility != ViewStates.Gone)) child.Measure(widthMeasureSpec, heightMeasureSpec);
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in _children.Where(c => c.Visibility != ViewStates.Gone)) child.Layout(0, 0, child.MeasuredWidth, child.MeasuredHeight);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => _disallowIntercept = disallowIntercept;

        /// <summary>Hands the event down toward its target view (the device taps views, not coordinates).</summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down) _disallowIntercept = false;
            var child = e.Target == null ? null : _children.FirstOrDefault(c => c.Visibility == ViewStates.Visible && c.Walk().Contains(e.Target));
            if (child != null && (_disallowIntercept || !OnInterceptTouchEvent(e)) && child.DispatchTouchEvent(e)) return true;
            return base.DispatchTouchEvent(e);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            /// <summary>
            /// A missing layout_width or layout_height becomes WrapContent in this stub; Android
            /// throws when an inflated view lacks either one.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = Size(attrs.GetAttributeValue(LayoutInflater.AndroidNs, "layout_width"));
                Height = Size(attrs.GetAttributeValue(LayoutInflater.AndroidNs, "layout_height"));
            }

            public int Width { get; set; }
            public int Height { get; set; }

            internal static int Size(string value)
            {
                switch (value)
                {
                    case null: return WrapContent;
                    case "match_parent": case "fill_parent": return MatchParent;
                    case "wrap_content": return WrapContent;
                    default: return (int)ResourceTable.ParseDimension(value, DisplayMetrics.Device());
                }
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                float Dim(string name) => ResourceTable.ParseDimension(attrs.GetAttributeValue(LayoutInflater.AndroidNs, name) ?? "0", DisplayMetrics.Device());
                var all = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "layout_margin");
                if (all != null) { var m = (int)Dim("layout_margin"); SetMargins(m, m, m, m); }
                else SetMargins((int)Dim("layout_marginLeft"), (int)Dim("layout_marginTop"), (int)Dim("layout_marginRight"), (int)Dim("layout_marginBottom"));
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>Root of a window's view tree.</summary>
    public sealed class DecorView : Android.Widget.FrameLayout
    {
        internal DecorView(Context context, Window window) : base(context) { Window = window; }
        internal Window Window { get; }
    }

    /// <summary>The window's content frame (not shown on the screen dump: its children are).</summary>
    internal sealed class ContentFrame : Android.Widget.FrameLayout
    {
        internal ContentFrame(Context context) : base(context) { }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> _globalLayout = new List<IOnGlobalLayoutListener>();
        readonly List<IOnPreDrawListener> _preDraw = new List<IOnPreDrawListener>();

        /// <summary>
        /// IsAlive stays true in this stub even after Merge has taken this observer's listeners; in
        /// Android a merged observer is no longer alive.
        /// </summary>
        public bool IsAlive => true;
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Add(listener);
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Remove(listener);
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Remove(listener);
        public void AddOnPreDrawListener(IOnPreDrawListener listener) => _preDraw.Add(listener);
        public void RemoveOnPreDrawListener(IOnPreDrawListener listener) => _preDraw.Remove(listener);

        internal void Merge(ViewTreeObserver other)
        {
            _globalLayout.AddRange(other._globalLayout);
            _preDraw.AddRange(other._preDraw);
        }

        /// <summary>A layout and draw pass happened: tell the listeners.</summary>
        public void DispatchOnGlobalLayout()
        {
            foreach (var l in _globalLayout.ToList()) l.OnGlobalLayout();
        }

        public bool DispatchOnPreDraw()
        {
            var cancel = false;
            foreach (var l in _preDraw.ToList()) cancel |= !l.OnPreDraw();
            return cancel;
        }

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }

        public interface IOnPreDrawListener : IJavaObject
        {
            bool OnPreDraw();
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float _x, _y;

        MotionEvent(MotionEventActions action, float x, float y) { Action = action; _x = x; _y = y; }

        /// <summary>
        /// downTime, eventTime and metaState are dropped in this stub, and RawX and RawY equal GetX
        /// and GetY. Android keeps the times and meta state and gives raw coordinates relative to
        /// the screen.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent(action, x, y);

        /// <summary>The view the device touches (it taps views, not coordinates).</summary>
        internal View Target { get; set; }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => Action;
        public float GetX() => _x;
        public float GetY() => _y;
        public float RawX => _x;
        public float RawY => _y;

        internal static MotionEvent At(View target, MotionEventActions action)
        {
            var loc = new int[2];
            target.GetLocationInWindow(loc);
            return new MotionEvent(action, loc[0] + target.Width / 2f, loc[1] + target.Height / 2f) { Target = target };
        }
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
        Menu = 82,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public int RepeatCount { get; internal set; }
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateVisible = 4,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int iconRes);
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(string title);
        void RemoveItem(int id);
        void Clear();
    }

    /// <summary>An options menu entry or the action bar's home (up) button.</summary>
    public sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int groupId, int itemId, string title) { GroupId = groupId; ItemId = itemId; TitleFormatted = title; }
        public int ItemId { get; }
        public int GroupId { get; }
        public string TitleFormatted { get; private set; }
        public string Icon { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = ResourceTable.NameOf(iconRes)?.Name; return this; }
        internal IMenuItem SetIconName(string name) { Icon = name; return this; }
    }

    public sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> _items = new List<MenuItem>();
        internal IReadOnlyList<MenuItem> Items => _items;
        public int Size() => _items.Count;
        public IMenuItem GetItem(int index) => _items[index];
        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);
        /// <summary>
        /// The order argument is ignored in this stub, so items stay in insertion order; Android
        /// sorts menu items by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(groupId, itemId, title); _items.Add(i); return i; }
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public void RemoveItem(int id) => _items.RemoveAll(i => i.ItemId == id);
        public void Clear() => _items.Clear();
    }

    /// <summary>Fills a menu from Resources/menu/NAME.xml (item id, title, icon, visible, enabled).</summary>
    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { Context = context; }
        public Context Context { get; }

        public void Inflate(int menuRes, IMenu menu)
        {
            var name = ResourceTable.NameOf(menuRes)?.Name ?? throw new Android.Content.Res.Resources.NotFoundException("menu #0x" + menuRes.ToString("x"));
            var file = LayoutInflater.FindResourceFile("menu", name) ?? throw new Android.Content.Res.Resources.NotFoundException("menu/" + name + ".xml");
            XNamespace a = LayoutInflater.AndroidNs;
            // Descendants puts every item, at any depth, into the one menu with group 0. Android
            // builds submenus from nested menu elements and keeps the group ids.
            foreach (var e in XDocument.Load(file).Root.Descendants("item"))
            {
                var item = (MenuItem)menu.Add(0, ResourceTable.Resolve((string)e.Attribute(a + "id")), 0, ResourceTable.ResolveText((string)e.Attribute(a + "title")));
                var icon = (string)e.Attribute(a + "icon");
                if (icon != null) item.SetIconName(icon.Substring(icon.IndexOf('/') + 1));
                if ((string)e.Attribute(a + "visible") == "false") item.SetVisible(false);
                if ((string)e.Attribute(a + "enabled") == "false") item.SetEnabled(false);
            }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public GravityFlags Gravity { get; set; }
        public float VerticalMargin { get; set; }
        public float HorizontalMargin { get; set; }
        public float DimAmount { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    /// <summary>An activity's, dialog's or popup's window: its decor view (root of the view tree) and attributes.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            Context = context;
            var decor = new DecorView(context, this);
            DecorView = decor;
            ContentParent = new ContentFrame(context);
            decor.AddView(ContentParent, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public Context Context { get; }
        public View DecorView { get; }
        internal ViewGroup ContentParent { get; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public Drawable BackgroundDrawable { get; private set; }
        public View CurrentFocus => View.FocusedView != null && DecorView.Walk().Contains(View.FocusedView) ? View.FocusedView : null;

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;
        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = DrawableLoader.Load(resId);
        public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            ContentParent.RemoveAllViews();
            if (view.Parent is ViewGroup old) old.RemoveView(view);
            ContentParent.AddView(view, @params);
        }

        public void SetContentView(int layoutResId)
        {
            ContentParent.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResId, ContentParent, true);
        }

        public View FindViewById(int id) => DecorView.FindViewById(id);

        /// <summary>Delivers a touch to the view tree (what Activity.DispatchTouchEvent ends in).</summary>
        public bool SuperDispatchTouchEvent(MotionEvent e) => DecorView.DispatchTouchEvent(e);
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.CopyFrom(DisplayMetrics.Device());
        public void GetRealMetrics(DisplayMetrics outMetrics) => outMetrics.CopyFrom(DisplayMetrics.Device());
    }
}

namespace Android.Views.Animations
{
    /// <summary>An animation resource; there is nothing to draw, so it ends at once.</summary>
    public class Animation : Java.Lang.Object
    {
        internal Animation(string name) { Name = name; }
        public string Name { get; }
        public long Duration { get; set; }
        internal void Run(View view) { }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// An unknown id gives an animation with a null name in this stub; Android throws
        /// Resources.NotFoundException.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation(ResourceTable.NameOf(id)?.Name);
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    /// <summary>The soft keyboard: only whether it is up (shown on the screen dump).</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();
        public bool KeyboardShown { get; private set; }
        public bool IsActive => View.FocusedView is Android.Widget.EditText;
        /// <summary>
        /// The view and flags are ignored in this stub and the call always reports success; Android
        /// can refuse when the view is not the one the input method is serving.
        /// </summary>
        public bool ShowSoftInput(View view, int flags) { KeyboardShown = true; return true; }
        /// <summary>
        /// The window token and flags are ignored in this stub, so any token hides the keyboard;
        /// Android acts only for the token of the served view's window.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { var was = KeyboardShown; KeyboardShown = false; return was; }
        public void ToggleSoftInput(int showFlags, HideSoftInputFlags hideFlags) => KeyboardShown = !KeyboardShown;
    }
}
