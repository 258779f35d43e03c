// Stand-in for MvvmCross (not served on NuGet): bindable Android widgets (adapter with item templates, list view, spinner, date picker; v6 and v5 names).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxAdapter : IListAdapter, ISpinnerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        int ItemTemplateId { get; set; }
        int DropDownItemTemplateId { get; set; }
        object GetRawItem(int position);
    }

    /// <summary>
    /// Adapter over ItemsSource: each row is its item template inflated with a binding context
    /// whose data is the item; a list that reports changes refreshes the rows.
    /// </summary>
    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        static readonly ConditionalWeakTable<View, ItemView> ItemViews = new ConditionalWeakTable<View, ItemView>();
        readonly Context _context;
        IEnumerable _itemsSource;

        sealed class ItemView
        {
            public int TemplateId;
            public MvxAndroidBindingContext BindingContext;
        }

        /// <summary>
        /// The binding context argument is ignored in this stub, so each row gets a new context of
        /// its own. MvvmCross's adapter keeps the context it is given and uses it when it creates
        /// rows.
        /// </summary>
        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            _context = context;
        }

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set => SetItemsSource(value);
        }

        protected virtual void SetItemsSource(IEnumerable value)
        {
            if (_itemsSource is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnCollectionChanged;
            _itemsSource = value;
            if (_itemsSource is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnCollectionChanged;
            NotifyDataSetChanged();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MvxMainThread.Run(NotifyDataSetChanged);

        public override int Count => _itemsSource == null ? 0 : _itemsSource is ICollection collection ? collection.Count : _itemsSource.Cast<object>().Count();

        public object GetRawItem(int position)
            => _itemsSource is IList list ? list[position] : _itemsSource.Cast<object>().ElementAt(position);

        public override Java.Lang.Object GetItem(int position)
        {
            var item = GetRawItem(position);
            return item == null ? null : item as Java.Lang.Object ?? new Java.Lang.JavaObjectWrapper(item);
        }

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
            => GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
            => GetBindableView(convertView, GetRawItem(position), parent, DropDownItemTemplateId != 0 ? DropDownItemTemplateId : ItemTemplateId);

        /// <summary>The row for one item; a recycled row of the same template is re-pointed at the item.</summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            if (templateId == 0)
            {
                var text = convertView as TextView ?? new TextView(_context);
                text.Text = dataContext?.ToString();
                return text;
            }
            if (convertView != null && ItemViews.TryGetValue(convertView, out var recycled) && recycled.TemplateId == templateId)
            {
                recycled.BindingContext.DataContext = dataContext;
                return convertView;
            }
            var bindingContext = new MvxAndroidBindingContext(_context, dataContext);
            var view = bindingContext.BindingInflate(templateId, parent, false);
            ItemViews.AddOrUpdate(view, new ItemView { TemplateId = templateId, BindingContext = bindingContext });
            return view;
        }
    }

    internal static class MvxTemplates
    {
        /// <summary>The layout id named by local:MvxItemTemplate="@layout/x" (or another template attribute); 0 when absent.</summary>
        internal static int Read(IAttributeSet attrs, string attribute)
            => attrs?.GetAttributeResourceValue(MvxBindingLayoutInflaterFactory.AutoNamespace, attribute, 0) ?? 0;
    }

    /// <summary>
    /// This stub has no ItemClick or ItemLongClick command properties. A binding to ItemClick
    /// therefore resolves to AdapterView's ItemClick event, and its command runs with a null
    /// parameter. MvvmCross's MvxListView has both command properties and passes them the clicked
    /// item.
    /// </summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context, null))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            if (adapter != null)
                adapter.ItemTemplateId = MvxTemplates.Read(attrs, "MvxItemTemplate");
            Adapter = adapter;
        }

        protected MvxListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => base.Adapter = value;
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }
    }

    /// <summary>
    /// This stub has no SelectedItem property or HandleSelected command, so the selection cannot be
    /// bound here. MvvmCross's MvxSpinner provides both for binding the chosen item.
    /// </summary>
    public class MvxSpinner : Spinner
    {
        public MvxSpinner(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context, null))
        {
        }

        public MvxSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            if (adapter != null)
            {
                adapter.ItemTemplateId = MvxTemplates.Read(attrs, "MvxItemTemplate");
                adapter.DropDownItemTemplateId = MvxTemplates.Read(attrs, "MvxDropDownItemTemplate");
            }
            Adapter = adapter;
        }

        protected MvxSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => base.Adapter = value;
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }
    }

    /// <summary>Date picker with a bindable Value (two-way through ValueChanged) and MaxDate/MinDate targets.</summary>
    public class MvxDatePicker : DatePicker
    {
        public MvxDatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DateChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public DateTime Value
        {
            get => new DateTime(Year, Month + 1, DayOfMonth);
            set => UpdateDate(value.Year, value.Month - 1, value.Day);
        }

        public event EventHandler ValueChanged;
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>Time picker with a bindable Value (TimeSpan, two-way through ValueChanged).</summary>
    public class MvxTimePicker : TimePicker
    {
        public MvxTimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TimeChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public TimeSpan Value
        {
            get => new TimeSpan(Hour, Minute, 0);
            set
            {
                Hour = value.Hours;
                Minute = value.Minutes;
            }
        }

        public event EventHandler ValueChanged;
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>v5 name of the date picker; layouts naming MvxDatePicker get this most-derived twin.</summary>
    public class MvxDatePicker : MvvmCross.Platforms.Android.Binding.Views.MvxDatePicker
    {
        public MvxDatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
