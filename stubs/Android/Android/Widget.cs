// Stand-in for Mono.Android (not served): Android.Widget (text, buttons, checkables, images, layouts, adapter views, pickers, toasts, popups).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        string _text = "";
        ICharSequence _formatted;
        readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        readonly Drawable[] _compound = new Drawable[4];

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override void ReadAttributes(IAttributeSet attrs)
        {
            base.ReadAttributes(attrs);
            var text = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "text");
            if (text != null) _text = ResourceTable.ResolveText(text);
            var hint = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "hint");
            if (hint != null) Hint = ResourceTable.ResolveText(hint);
            var size = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "textSize");
            if (size != null) _textSize = ResourceTable.ParseDimension(size, Resources.DisplayMetricsOf(Context));
            string[] sides = { "drawableLeft", "drawableTop", "drawableRight", "drawableBottom" };
            for (int i = 0; i < 4; i++)
            {
                var d = attrs.GetAttributeValue(LayoutInflater.AndroidNs, sides[i]) ?? (i == 0 ? attrs.GetAttributeValue(LayoutInflater.AndroidNs, "drawableStart") : i == 2 ? attrs.GetAttributeValue(LayoutInflater.AndroidNs, "drawableEnd") : null);
                if (d != null) _compound[i] = DrawableLoader.FromAttribute(d);
            }
            var color = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "textColor");
            if (color != null && (color.StartsWith("#") || color.StartsWith("@color/")))
            {
                try { TextColor = ResourceTable.ParseColor(color); } catch (ArgumentException) { }
            }
        }

        public virtual string Text
        {
            get => _text;
            set => SetText(value);
        }

        public ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set => SetText(value, BufferType.Normal);
        }

        public void SetText(string text) => SetText(text == null ? null : new Java.Lang.String(text), BufferType.Normal);
        public void SetText(int resid) => SetText(Context.Resources.GetString(resid));

        public void SetText(ICharSequence text, BufferType type)
        {
            var value = text?.ToString() ?? "";
            var old = _text;
            var listeners = _watchers.ToList();
            // The Editable given to AfterTextChanged is a fresh copy of the new text, so editing
            // it leaves the view's text unchanged. On Android an EditText passes its live buffer,
            // and edits made there show at once.
            var editable = new SpannableStringBuilder(value);
            foreach (var w in listeners) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(old), 0, old.Length, value.Length));
            _text = value;
            _formatted = text is Java.Lang.String ? null : text;
            OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
            foreach (var w in listeners) w.OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(value), 0, old.Length, value.Length));
            foreach (var w in listeners) w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void AddTextChangedListener(ITextWatcher watcher) { if (watcher != null) _watchers.Add(watcher); }
        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        /// <summary>Pixels when read; sp when set (as Xamarin's TextSize).</summary>
        public float TextSize { get => _textSize; set => SetTextSize(ComplexUnitType.Sp, value); }
        /// <summary>
        /// The default is a fixed 42 px, which is 14 sp only at a scaled density of 3, and it
        /// ignores the display metrics that SetTextSize uses. On Android the default size comes
        /// from the theme's text appearance, scaled by the device's own density.
        /// </summary>
        float _textSize = 14 * 3f;
        public int TextColor { get; private set; } = unchecked((int)0xFF000000);
        public ColorStateList TextColors { get; private set; }
        public Paint Paint { get; } = new Paint();
        /// <summary>
        /// This counts only '\n'-separated pieces, with no wrapping, so a long single line gives 1
        /// and empty text also gives 1. Android counts the wrapped lines of its layout and returns
        /// 0 before the first layout.
        /// </summary>
        public int LineCount => (_text ?? "").Split('\n').Length;
        public Android.Text.Layout Layout => new Android.Text.Layout(_text);
        public bool SingleLine { get; private set; }
        public int MaxLines { get; set; } = int.MaxValue;

        public void SetTextColor(Color color) { TextColor = color.ToArgb(); TextColors = null; }
        public void SetTextColor(ColorStateList colors) { TextColors = colors; TextColor = colors?.DefaultColor ?? TextColor; }
        public void SetTextSize(float size) => SetTextSize(ComplexUnitType.Sp, size);
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            var m = Resources.DisplayMetricsOf(Context);
            _textSize = unit == ComplexUnitType.Px ? size : unit == ComplexUnitType.Dip ? size * m.Density : size * m.ScaledDensity;
        }
        /// <summary>
        /// This changes the height in the layout params, and does nothing when there are none.
        /// Android's setHeight instead sets the view's own minimum and maximum height to the given
        /// pixels.
        /// </summary>
        public void SetHeight(int pixels) { if (LayoutParameters != null) LayoutParameters.Height = pixels; }
        public void SetSingleLine() => SetSingleLine(true);
        public void SetSingleLine(bool singleLine) => SingleLine = singleLine;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        public Drawable[] GetCompoundDrawables() => (Drawable[])_compound.Clone();
        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            _compound[0] = left; _compound[1] = top; _compound[2] = right; _compound[3] = bottom;
        }
        /// <summary>
        /// The drawables are only stored here; Android also sets each drawable's bounds to its
        /// intrinsic size.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => SetCompoundDrawables(left, top, right, bottom);
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) =>
            SetCompoundDrawables(Res(left), Res(top), Res(right), Res(bottom));
        static Drawable Res(int id) => id == 0 ? null : DrawableLoader.Load(id);

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        void Init() { Focusable = true; FocusableInTouchMode = true; Clickable = true; }

        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        /// <summary>
        /// An index past the end is clamped to the text length, so 10 on "abc" gives 3, and the
        /// two-argument form accepts any values. Android throws IndexOutOfBoundsException for a
        /// position outside the text.
        /// </summary>
        public void SetSelection(int index) { SelectionStart = SelectionEnd = System.Math.Min(index, Text.Length); }
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { InitClickable(attrs); }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { InitClickable(attrs); }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; Focusable = true; }

        void InitClickable(IAttributeSet attrs)
        {
            Focusable = true;
            Clickable = attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "clickable") != "false";
        }
    }

    public abstract class CompoundButton : Button
    {
        bool _checked;
        bool _broadcasting;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "checked") == "true") _checked = true;
        }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                RefreshDrawableState();
                if (_broadcasting) return;
                _broadcasting = true;
                try
                {
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    OnCheckedChangeWidget?.Invoke(this, value);
                }
                finally { _broadcasting = false; }
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            var handled = base.PerformClick();
            return handled;
        }

        public Drawable ButtonDrawable { get; private set; }
        public void SetButtonDrawable(Drawable drawable) => ButtonDrawable = drawable;
        public void SetButtonDrawable(int resId) => ButtonDrawable = resId == 0 ? null : DrawableLoader.Load(resId);

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal event Action<CompoundButton, bool> OnCheckedChangeWidget;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A radio button is checked by a tap but not unchecked by one.</summary>
        public override void Toggle()
        {
            if (!Checked) base.Toggle();
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Checked = attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "checked") == "true";
        }
        public bool Checked { get; set; }
        public void Toggle() => Checked = !Checked;
    }

    public class ImageView : View
    {
        Drawable _drawable;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override void ReadAttributes(IAttributeSet attrs)
        {
            base.ReadAttributes(attrs);
            var src = attrs.GetAttributeValue(LayoutInflater.AndroidNs, "src") ?? attrs.GetAttributeValue(LayoutInflater.AutoNs, "srcCompat");
            if (src != null) _drawable = DrawableLoader.FromAttribute(src);
        }

        public Drawable Drawable => _drawable;
        public void SetImageResource(int resId) => _drawable = resId == 0 ? null : DrawableLoader.Load(resId);
        public void SetImageDrawable(Drawable drawable) => _drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => _drawable = bm == null ? null : new BitmapDrawable(bm);
        public ScaleType Scale { get; private set; }
        public void SetScaleType(ScaleType scaleType) => Scale = scaleType;

        public sealed class ScaleType : Java.Lang.Object
        {
            ScaleType(string name) { Name = name; }
            public string Name { get; }
            public static readonly ScaleType FitXy = new ScaleType("FIT_XY");
            public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER");
            public static readonly ScaleType CenterCrop = new ScaleType("CENTER_CROP");
            public override string ToString() => Name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    /// <summary>A spinning or filling bar; only its progress values are kept.</summary>
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Indeterminate { get; set; } = true;
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        /// <summary>
        /// The offsets are stored as given, with no clamping, and SmoothScrollTo jumps at once
        /// instead of animating. Android's ScrollView clamps the scroll to the range its child
        /// allows.
        /// </summary>
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "orientation") == "vertical") Orientation = Orientation.Vertical;
        }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Horizontal ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                                                  : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (float.TryParse(attrs.GetAttributeValue(LayoutInflater.AndroidNs, "layout_weight"), NumberStyles.Float, CultureInfo.InvariantCulture, out var w)) Weight = w;
            }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => _rules[verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => _rules[verb] = subject;
            public void RemoveRule(LayoutRules verb) => _rules.Remove(verb);
            public int[] GetRules() => Enumerable.Range(0, 22).Select(i => _rules.TryGetValue((LayoutRules)i, out var v) ? v : 0).ToArray();
        }
    }

    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height, int x, int y) : base(width, height) { X = x; Y = y; }
            public int X { get; set; }
            public int Y { get; set; }
        }
    }

    public class RadioGroup : LinearLayout
    {
        int _checkedId = -1;
        bool _protect;
        IOnCheckedChangeListener _listener;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "orientation") != "horizontal") Orientation = Orientation.Vertical;
            var checkedButton = attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "checkedButton");
            if (checkedButton != null) _checkedId = ResourceTable.Resolve(checkedButton);
        }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int CheckedRadioButtonId => _checkedId;

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Radio buttons inside the group (direct children, and nested ones as subclasses rely on).</summary>
        IEnumerable<RadioButton> Buttons => Walk().OfType<RadioButton>();

        /// <summary>
        /// Android's RadioGroup hooks up only direct RadioButton children. This stub walks the
        /// whole added view, so a radio button nested inside a child layout also joins the group
        /// and takes part in its exclusivity.
        /// </summary>
        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            foreach (var button in child.Walk().OfType<RadioButton>())
            {
                if (button.Checked)
                {
                    _protect = true;
                    if (_checkedId != -1 && _checkedId != button.Id) SetCheckedStateForView(_checkedId, false);
                    _protect = false;
                    SetCheckedId(button.Id);
                }
                button.OnCheckedChangeWidget -= ChildChecked;
                button.OnCheckedChangeWidget += ChildChecked;
            }
        }

        public override void OnViewRemoved(View child)
        {
            foreach (var button in child.Walk().OfType<RadioButton>()) button.OnCheckedChangeWidget -= ChildChecked;
            base.OnViewRemoved(child);
        }

        void ChildChecked(CompoundButton button, bool isChecked)
        {
            if (_protect) return;
            _protect = true;
            if (_checkedId != -1) SetCheckedStateForView(_checkedId, false);
            _protect = false;
            SetCheckedId(button.Id);
        }

        public void Check(int id)
        {
            if (id != -1 && id == _checkedId) return;
            if (_checkedId != -1) SetCheckedStateForView(_checkedId, false);
            if (id != -1) SetCheckedStateForView(id, true);
            SetCheckedId(id);
        }

        public void ClearCheck() => Check(-1);

        void SetCheckedStateForView(int viewId, bool isChecked)
        {
            var button = Buttons.FirstOrDefault(b => b.Id == viewId);
            if (button == null) return;
            var protect = _protect;
            _protect = true;
            button.Checked = isChecked;
            _protect = protect;
        }

        void SetCheckedId(int id)
        {
            _checkedId = id;
            _listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    // ---------------- adapters ----------------

    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool IsEmpty { get; }
        bool HasStableIds { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public virtual bool IsEmpty => Count == 0;
        public virtual bool HasStableIds => false;
        public virtual int ViewTypeCount => 1;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;

        /// <summary>
        /// An observer registered twice is kept once, and unregistering an observer that was never
        /// registered is silently ignored. Android's DataSetObservable throws IllegalStateException
        /// in both cases.
        /// </summary>
        public void RegisterDataSetObserver(DataSetObserver observer) { if (!_observers.Contains(observer)) _observers.Add(observer); }
        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
        public void NotifyDataSetChanged() { foreach (var o in _observers.ToList()) o.OnChanged(); }
        public void NotifyDataSetInvalidated() { foreach (var o in _observers.ToList()) o.OnInvalidated(); }
    }

    /// <summary>
    /// A view showing adapter items. Item views are built (GetView, recycling old ones as convertView) whenever the
    /// adapter reports a change; the host does this in its layout pass, as Android does on layout.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        IOnItemClickListener _itemClickListener;
        EventDispatcher _dispatcher;
        int _selected = InvalidPosition;
        int _firedSelection = InvalidPosition;
        bool _dirty;
        readonly Observer _observer;

        protected AdapterView(Context context) : base(context) { _observer = new Observer(this); }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { _observer = new Observer(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

        internal abstract IAdapter RawAdapter { get; }

        internal void AdapterChanged(IAdapter oldAdapter, IAdapter newAdapter)
        {
            oldAdapter?.UnregisterDataSetObserver(_observer);
            newAdapter?.RegisterDataSetObserver(_observer);
            RemoveItemViews();
            if (newAdapter != null && newAdapter.Count > 0 && this is AbsSpinner && _selected == InvalidPosition) _selected = 0;
            MarkDirty();
        }

        internal void MarkDirty()
        {
            _dirty = true;
            AndroidHost.RequestLayout();
        }

        public int Count => RawAdapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter == null || position < 0 ? null : RawAdapter.GetItem(position);
        public int SelectedItemPosition => _selected;
        public Java.Lang.Object SelectedItem => GetItemAtPosition(_selected);
        public long SelectedItemId => _selected < 0 || RawAdapter == null ? long.MinValue : RawAdapter.GetItemId(_selected);

        /// <summary>Selects the item; the listeners hear of a change at the next layout pass, as on Android.</summary>
        public virtual void SetSelection(int position)
        {
            if (RawAdapter == null || position < 0 || position >= RawAdapter.Count) return;
            _selected = position;
            MarkDirty();
        }

        internal void FireSelected()
        {
            var view = this is AbsSpinner ? GetChildAt(0) : GetChildAt(_selected);
            var id = RawAdapter?.GetItemId(_selected) ?? 0;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, _selected, id));
        }

        public IOnItemClickListener OnItemClickListener { get => _itemClickListener; set => _itemClickListener = value; }

        /// <summary>Like Xamarin: the event is served by the one item-click listener slot.</summary>
        public event EventHandler<ItemClickEventArgs> ItemClick
        {
            add
            {
                if (!(_itemClickListener is EventDispatcher)) _itemClickListener = _dispatcher ?? (_dispatcher = new EventDispatcher());
                ((EventDispatcher)_itemClickListener).Handlers += value;
            }
            remove { if (_itemClickListener is EventDispatcher d) d.Handlers -= value; }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (_itemClickListener == null) return false;
            _itemClickListener.OnItemClick(this, view, position, id);
            return true;
        }

        /// <summary>Builds the item views if the adapter changed since the last pass.</summary>
        public void LayoutItems()
        {
            if (!_dirty) return;
            _dirty = false;
            Populate();
            if (_selected != _firedSelection && this is AbsSpinner)
            {
                _firedSelection = _selected;
                if (_selected != InvalidPosition) FireSelected();
            }
        }

        /// <summary>
        /// A view is built for every adapter position on each dirty pass, so GetView runs Count
        /// times per change; a 500-item adapter means 500 calls. Android's ListView builds views
        /// only for the rows on screen.
        /// </summary>
        internal virtual void Populate()
        {
            var adapter = RawAdapter;
            var pool = RecyclePool();
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++)
            {
                var type = adapter.GetItemViewType(i);
                View convert = pool.TryGetValue(type, out var q) && q.Count > 0 ? q.Dequeue() : null;
                var view = adapter.GetView(i, convert, this);
                if (view == null) continue;
                if (view.Parent is ViewGroup p && p != this) p.RemoveView(view);
                view.SetTag(RecycleTypeKey, new Java.Lang.Integer(type));
                base.AddView(view, -1, view.LayoutParameters ?? GenerateDefaultLayoutParams());
            }
        }

        const int RecycleTypeKey = unchecked((int)0x7effff01);

        protected Dictionary<int, Queue<View>> RecyclePool()
        {
            var pool = new Dictionary<int, Queue<View>>();
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var type = (child.GetTag(RecycleTypeKey) as Java.Lang.Integer)?.IntValue() ?? 0;
                if (!pool.TryGetValue(type, out var q)) pool[type] = q = new Queue<View>();
                q.Enqueue(child);
            }
            RemoveItemViews();
            return pool;
        }

        void RemoveItemViews()
        {
            while (ChildCount > 0) base.RemoveViewAt(ChildCount - 1);
        }

        public override void AddView(View child) => throw new NotSupportedException("addView(View) is not supported in AdapterView");
        public override void AddView(View child, int index) => throw new NotSupportedException("addView(View, int) is not supported in AdapterView");

        sealed class Observer : DataSetObserver
        {
            readonly AdapterView _owner;
            public Observer(AdapterView owner) { _owner = owner; }
            public override void OnChanged()
            {
                var count = _owner.Count;
                if (_owner._selected >= count) _owner._selected = count - 1;
                if (_owner._selected < 0 && count > 0 && _owner is AbsSpinner) _owner._selected = 0;
                _owner.MarkDirty();
            }
            public override void OnInvalidated() => OnChanged();
        }

        sealed class EventDispatcher : Java.Lang.Object, IOnItemClickListener
        {
            public EventHandler<ItemClickEventArgs> Handlers;
            public void OnItemClick(AdapterView parent, View view, int position, long id) =>
                Handlers?.Invoke(parent, new ItemClickEventArgs(parent, view, position, id));
        }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T _adapter;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual T Adapter
        {
            get => _adapter;
            set
            {
                var old = _adapter;
                _adapter = value;
                AdapterChanged(old, value);
            }
        }

        internal override IAdapter RawAdapter => _adapter;
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A tap on a row that none of its views takes is an item click.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled) return base.OnTouchEvent(e);
            if (e.Action == MotionEventActions.Up && e.Target != null)
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var row = GetChildAt(i);
                    if (row.Walk().Contains(e.Target))
                    {
                        PerformItemClick(row, i, RawAdapter?.GetItemId(i) ?? i);
                        break;
                    }
                }
            }
            return true;
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (int.TryParse(attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "numColumns"), out var n)) NumColumns = n;
        }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumColumns { get; set; }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A spinner shows its selected item only.</summary>
        internal override void Populate()
        {
            var adapter = RawAdapter;
            var pool = RecyclePool();
            if (adapter == null || SelectedItemPosition < 0 || SelectedItemPosition >= adapter.Count) return;
            View convert = pool.Values.SelectMany(q => q).FirstOrDefault();
            var view = adapter.GetView(SelectedItemPosition, convert, this);
            if (view == null) return;
            if (view.Parent is ViewGroup p && p != this) p.RemoveView(view);
            base.AddView(view, -1, view.LayoutParameters ?? GenerateDefaultLayoutParams());
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { Clickable = true; }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }

        public string Prompt { get; set; }

        /// <summary>Opens the drop-down: a dialog listing the items; picking one selects it.</summary>
        public override bool PerformClick()
        {
            var handled = base.PerformClick();
            var adapter = Adapter;
            if (adapter == null) return handled;
            var labels = new string[adapter.Count];
            for (int i = 0; i < labels.Length; i++)
            {
                var view = adapter.GetDropDownView(i, null, this);
                labels[i] = view?.Walk().OfType<TextView>().Select(t => t.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? adapter.GetItem(i)?.ToString() ?? i.ToString();
            }
            new Android.App.AlertDialog.Builder(Context)
                .SetTitle(Prompt)
                .SetItems(labels, (s, e) => SetSelection(e.Which))
                .Show();
            return true;
        }
    }

    // ---------------- pickers ----------------

    public class DatePicker : FrameLayout
    {
        DateTime _date = AndroidHost.Now.Date;

        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Year => _date.Year;
        /// <summary>0-based, as in Java.</summary>
        public int Month => _date.Month - 1;
        public int DayOfMonth => _date.Day;
        internal DateTime Date => _date;

        /// <summary>Milliseconds since the Unix epoch (UTC), as Android takes them.</summary>
        public long MaxDate { get; set; } = long.MaxValue;
        /// <summary>
        /// There is no lower bound by default, because a MinDate of long.MinValue is never applied
        /// in Clamp. Android's DatePicker defaults to a range from the start of 1900 to the end of
        /// 2100.
        /// </summary>
        public long MinDate { get; set; } = long.MinValue;

        internal void Init(int year, int monthOfYear, int dayOfMonth) => _date = new DateTime(year, monthOfYear + 1, dayOfMonth);

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var date = Clamp(new DateTime(year, month + 1, dayOfMonth));
            if (date == _date) return;
            _date = date;
            DateChanged?.Invoke(this, new DateChangedEventArgs(Year, Month, DayOfMonth));
        }

        DateTime Clamp(DateTime date)
        {
            var ms = (long)(date.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds;
            if (ms > MaxDate) return DateTime.UnixEpoch.AddMilliseconds(MaxDate).ToLocalTime().Date;
            if (ms < MinDate && MinDate != long.MinValue) return DateTime.UnixEpoch.AddMilliseconds(MinDate).ToLocalTime().Date;
            return date;
        }

        public event EventHandler<DateChangedEventArgs> DateChanged;

        public class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
    }

    public class TimePicker : FrameLayout
    {
        int _hour = AndroidHost.Now.Hour;
        int _minute = AndroidHost.Now.Minute;

        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TimePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Hour { get => _hour; set => SetTime(value, _minute); }
        public int Minute { get => _minute; set => SetTime(_hour, value); }
        public Java.Lang.Integer CurrentHour { get => new Java.Lang.Integer(_hour); set => Hour = value.IntValue(); }
        public Java.Lang.Integer CurrentMinute { get => new Java.Lang.Integer(_minute); set => Minute = value.IntValue(); }
        public bool Is24HourView { get; private set; }
        public void SetIs24HourView(Java.Lang.Boolean is24HourView) => Is24HourView = is24HourView;

        internal void SetTime(int hour, int minute)
        {
            if (hour == _hour && minute == _minute) return;
            _hour = hour;
            _minute = minute;
            TimeChanged?.Invoke(this, new TimeChangedEventArgs(this, hour, minute));
        }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;

        public class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
            public TimePicker View { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    // ---------------- toast, popup ----------------

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>A short message; Show puts it on the screen dump.</summary>
    public class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }
        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.Resources.GetString(resId), duration);

        public void SetText(string text) => Text = text;
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public void Show() => AndroidHost.ShowToast(this);
        /// <summary>
        /// This does nothing here, while Android hides the toast if it is showing, or stops it from
        /// being shown.
        /// </summary>
        public void Cancel() { }
    }

    public enum InputMethod
    {
        FromFocusable = 0,
        Needed = 1,
        NotNeeded = 2,
    }

    /// <summary>A floating window with a content view; showing puts it on the screen (tappable like a dialog).</summary>
    public class PopupWindow : Java.Lang.Object
    {
        Window _window;

        public PopupWindow(Context context) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            ContentView = contentView; Width = width; Height = height; Focusable = focusable;
        }

        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public InputMethod InputMethodMode { get; set; }
        public bool IsShowing { get; private set; }
        internal Window Window => _window;
        internal View Anchor { get; private set; }

        /// <summary>
        /// The background is dropped in this stub, while Android draws it behind the popup's
        /// content.
        /// </summary>
        public void SetBackgroundDrawable(Drawable background) { }

        /// <summary>
        /// Gravity and the x and y offsets are ignored, so the popup is never positioned. Android
        /// places it at that offset from the gravity edge of the parent's window.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            if (IsShowing) return;
            Anchor = parent;
            _window = new Window(ContentView.Context);
            _window.SetContentView(ContentView, new ViewGroup.LayoutParams(Width, Height));
            IsShowing = true;
            AndroidHost.ShowPopup(this);
        }

        /// <summary>
        /// Android places the popup just below the anchor; here it goes through ShowAtLocation,
        /// which ignores the position.
        /// </summary>
        public void ShowAsDropDown(View anchor) => ShowAtLocation(anchor, GravityFlags.NoGravity, 0, 0);

        /// <summary>
        /// Only the new width and height are kept; x and y are dropped, whereas Android also moves
        /// the popup.
        /// </summary>
        public void Update(int x, int y, int width, int height) { Width = width; Height = height; }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            if (ContentView?.Parent is ViewGroup p) p.RemoveView(ContentView);
            AndroidHost.DismissPopup(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DismissEvent;
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        internal static DisplayMetrics DisplayMetricsOf(Context context) => context?.Resources?.DisplayMetrics ?? DisplayMetrics.Device();
    }
}
