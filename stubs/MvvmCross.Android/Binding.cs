// Stand-in for MvvmCross (not served on NuGet): Android bindings (binding inflation reading local:MvxBind, Android target bindings).
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    /// <summary>Binding context of one Android view tree; inflates layouts binding their local:MvxBind attributes.</summary>
    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        readonly Context _context;

        public MvxAndroidBindingContext(Context context, object dataContext = null) : base(dataContext)
        {
            _context = context;
        }

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflater.From(_context).CloneInContext(_context);
            inflater.Factory2 = new MvxBindingLayoutInflaterFactory(this);
            return inflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
    }

    /// <summary>Creates each view of a layout and binds it by its local:MvxBind text.</summary>
    internal sealed class MvxBindingLayoutInflaterFactory : Java.Lang.Object, LayoutInflater.IFactory2
    {
        internal const string AutoNamespace = "http://schemas.android.com/apk/res-auto";
        readonly MvxAndroidBindingContext _bindingContext;

        public MvxBindingLayoutInflaterFactory(MvxAndroidBindingContext bindingContext)
        {
            _bindingContext = bindingContext;
        }

        public View OnCreateView(string name, Context context, IAttributeSet attrs) => OnCreateView(null, name, context, attrs);

        public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            var type = ViewTypes.Resolve(name);
            if (type == null)
                return null;
            var view = ViewTypes.Construct(type, context, attrs);
            var bind = attrs.GetAttributeValue(AutoNamespace, "MvxBind");
            if (!string.IsNullOrWhiteSpace(bind))
                _bindingContext.Bind(view, bind);
            return view;
        }
    }

    public static class MvxBindingInflateExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => owner.BindingInflate(resourceId, viewGroup, viewGroup != null);

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    using MvvmCross.Platforms.Android.Binding.Target;

    /// <summary>The Android targets that are not plain properties or events of the view.</summary>
    public static class MvxAndroidBindingBuilder
    {
        internal static void FillTargetFactories(MvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view, false));
            registry.RegisterCustomBindingFactory<EditText>("Text", view => new MvxTextViewTextTargetBinding(view, true));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visibility", view => new MvxViewVisibilityTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableId", view => new MvxImageViewDrawableTargetBinding(view));
            registry.RegisterCustomBindingFactory<AdapterView>("ItemClick", view => new MvxAdapterViewItemClickTargetBinding(view));
            registry.RegisterCustomBindingFactory<MvxSpinner>("SelectedItem", view => new MvxSpinnerSelectedItemTargetBinding(view));
            registry.RegisterDefaultName(typeof(TextView), "Text");
            registry.RegisterDefaultName(typeof(CompoundButton), "Checked");
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>Text of a text view; two-way for edit texts (the typed text goes to the source).</summary>
    internal class MvxTextViewTextTargetBinding : MvxConvertingTargetBinding
    {
        readonly bool _twoWay;

        public MvxTextViewTextTargetBinding(TextView target, bool twoWay) : base(target)
        {
            _twoWay = twoWay;
        }

        TextView View => (TextView)Target;

        public override Type TargetType => typeof(string);

        public override MvxBindingMode DefaultMode => _twoWay ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            var text = (string)value ?? "";
            if (View.Text != text)
                View.Text = text;
        }

        public override void SubscribeToEvents() => View.AfterTextChanged += OnAfterTextChanged;

        void OnAfterTextChanged(object sender, global::Android.Text.AfterTextChangedEventArgs e) => FireValueChanged(View.Text);

        protected override void Dispose(bool isDisposing) => View.AfterTextChanged -= OnAfterTextChanged;
    }

    internal class MvxCompoundButtonCheckedTargetBinding : MvxConvertingTargetBinding
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target) : base(target)
        {
        }

        CompoundButton View => (CompoundButton)Target;

        public override Type TargetType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value) => View.Checked = (bool)value;

        public override void SubscribeToEvents() => View.CheckedChange += OnCheckedChange;

        void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);

        protected override void Dispose(bool isDisposing) => View.CheckedChange -= OnCheckedChange;
    }

    /// <summary>Visibility from ViewStates, either MvxVisibility (v5 or v6), or a bool.</summary>
    internal class MvxViewVisibilityTargetBinding : MvxConvertingTargetBinding
    {
        public MvxViewVisibilityTargetBinding(View target) : base(target)
        {
        }

        public override Type TargetType => typeof(object);

        /// <summary>
        /// MvvmCross binds Visibility as the plain ViewStates property of the view, so a bool or an
        /// MvxVisibility needs a converter there; this stub takes them itself: true or Visible
        /// shows the view, false or any other MvxVisibility value gives Gone, null gives Gone, and
        /// any other value, such as a string, shows the view.
        /// </summary>
        protected override void SetValueImpl(object target, object value)
        {
            ViewStates state;
            switch (value)
            {
                case ViewStates s: state = s; break;
                case MvvmCross.UI.MvxVisibility v: state = v == MvvmCross.UI.MvxVisibility.Visible ? ViewStates.Visible : ViewStates.Gone; break;
                case MvvmCross.Platform.UI.MvxVisibility v: state = v == MvvmCross.Platform.UI.MvxVisibility.Visible ? ViewStates.Visible : ViewStates.Gone; break;
                case bool b: state = b ? ViewStates.Visible : ViewStates.Gone; break;
                default: state = value == null ? ViewStates.Gone : ViewStates.Visible; break;
            }
            ((View)target).Visibility = state;
        }
    }

    /// <summary>The image of an image view from a drawable resource id.</summary>
    internal class MvxImageViewDrawableTargetBinding : MvxConvertingTargetBinding
    {
        public MvxImageViewDrawableTargetBinding(ImageView target) : base(target)
        {
        }

        public override Type TargetType => typeof(int);

        protected override void SetValueImpl(object target, object value) => ((ImageView)target).SetImageResource((int)value);
    }

    /// <summary>Runs the bound command with the clicked item of the list's adapter.</summary>
    internal class MvxAdapterViewItemClickTargetBinding : MvxTargetBinding
    {
        ICommand _command;

        public MvxAdapterViewItemClickTargetBinding(AdapterView target) : base(target)
        {
            target.ItemClick += OnItemClick;
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value) => _command = value as ICommand;

        void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            object item = ((AdapterView)Target).GetItemAtPosition(e.Position);
            if (item is Java.Lang.JavaObjectWrapper wrapper)
                item = wrapper.Instance;
            if (item == null)
                return;
            if (_command != null && _command.CanExecute(item))
                _command.Execute(item);
        }

        protected override void Dispose(bool isDisposing) => ((AdapterView)Target).ItemClick -= OnItemClick;
    }

    /// <summary>The selected item of a spinner, two-way.</summary>
    internal class MvxSpinnerSelectedItemTargetBinding : MvxConvertingTargetBinding
    {
        public MvxSpinnerSelectedItemTargetBinding(MvxSpinner target) : base(target)
        {
        }

        MvxSpinner View => (MvxSpinner)Target;

        public override Type TargetType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            var position = 0;
            foreach (var item in View.ItemsSource ?? new object[0])
            {
                if (Equals(item, value))
                {
                    View.SetSelection(position);
                    return;
                }
                position++;
            }
        }

        public override void SubscribeToEvents() => View.ItemSelected += OnItemSelected;

        void OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) => FireValueChanged(View.Adapter?.GetRawItem(e.Position));

        protected override void Dispose(bool isDisposing) => View.ItemSelected -= OnItemSelected;
    }
}
