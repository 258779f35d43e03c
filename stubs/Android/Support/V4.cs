// Stand-in for Xamarin.Android.Support.v4 (not served): fragments with their lifecycle, pager, compat helpers, notification builder.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;
    /// <summary>A piece of UI with its own lifecycle inside a FragmentActivity (driven by its FragmentManager).</summary>
    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;
        internal int State = Initializing;
        internal FragmentManager Manager;
        internal int ContainerId;
        internal bool Removing;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Resources Resources => Activity?.Resources ?? throw new Java.Lang.Exception("Fragment " + this + " not attached to a context.");
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public View View { get; internal set; }
        public bool HasOptionsMenu { get; set; }
        public bool IsAdded => Activity != null && !Removing;
        public bool IsHidden { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsShown;
        public bool IsResumed => State == Resumed;
        public bool IsDetached => Activity == null;
        public bool RetainInstance { get; set; }
        public bool UserVisibleHint { get; set; } = true;
        public FragmentManager FragmentManager => Manager;
        public LayoutInflater LayoutInflater => Activity?.LayoutInflater;

        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
        /// <summary>
        /// Empty in this stub, so a fragment's menu items stay visible, while the support library
        /// hides them when given false.
        /// </summary>
        public void SetMenuVisibility(bool menuVisible) { }
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        /// <summary>The device grants what is asked.</summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            AndroidHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));

        /// <summary>
        /// Always false here, while the support library returns true after the user has denied the
        /// permission once.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        // Hooks for DialogFragment.
        internal virtual View CreateViewInternal(LayoutInflater inflater, ViewGroup container) => OnCreateView(inflater, container, null);
        internal virtual void AfterActivityCreated() { }
        internal virtual void AfterStart() { }
        internal virtual void BeforeStop() { }
        internal virtual void AfterDestroyView() { }

        public override string ToString() => GetType().Name + (Tag != null ? "{" + Tag + "}" : "");
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager _fragments;

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => _fragments ?? (_fragments = new FragmentManager(this));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(Fragment.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchState(Fragment.ActivityCreated);
            SupportFragmentManager.DispatchState(Fragment.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.DispatchState(Fragment.Resumed);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.DispatchState(Fragment.Started);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SupportFragmentManager.DispatchState(Fragment.ActivityCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.DispatchState(Fragment.Initializing);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Each fragment writes into a fresh Bundle that is then dropped, so nothing is
            // restored later, while the support library saves that state with the activity.
            foreach (var f in SupportFragmentManager.Active.ToList()) f.OnSaveInstanceState(new Bundle());
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }

        internal override bool DispatchOptionsItemSelected(IMenuItem item)
        {
            if (base.DispatchOptionsItemSelected(item)) return true;
            foreach (var f in SupportFragmentManager.Active.Where(f => f.HasOptionsMenu && !f.IsHidden).ToList())
                if (f.OnOptionsItemSelected(item)) return true;
            return false;
        }
    }

    /// <summary>Keeps the activity's fragments, runs transactions and moves fragments through their lifecycle.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity _activity;
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        readonly List<Fragment> _kept = new List<Fragment>();
        int _state;
        bool _executing;

        internal FragmentManager(FragmentActivity activity) { _activity = activity; }

        internal IReadOnlyList<Fragment> Active => _added;
        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) =>
            _added.LastOrDefault(f => f.ContainerId == id) ?? _added.LastOrDefault(f => f.View != null && f.View.Id == id);

        public Fragment FindFragmentByTag(string tag) => tag == null ? null : _added.LastOrDefault(f => f.Tag == tag);

        internal void Enqueue(FragmentTransaction t)
        {
            _pending.Add(t);
            AndroidHost.Post(() => ExecutePendingTransactions());
        }

        public bool ExecutePendingTransactions()
        {
            if (_executing) return false;
            var did = false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var t = _pending[0];
                    _pending.RemoveAt(0);
                    Run(t, false);
                    did = true;
                }
            }
            finally { _executing = false; }
            return did;
        }

        internal void RunNow(FragmentTransaction t)
        {
            ExecutePendingTransactions();
            Run(t, false);
        }

        void Run(FragmentTransaction t, bool reverse)
        {
            // A fragment removed by a transaction that goes on the back stack only loses its view, so popping can add it back.
            var keep = !reverse && t.BackStackName != null;
            var ops = reverse ? Enumerable.Reverse(t.Ops).ToList() : t.Ops.ToList();
            foreach (var op in ops)
            {
                var kind = op.Kind;
                if (reverse)
                    kind = kind switch
                    {
                        OpKind.Add => OpKind.Remove,
                        OpKind.Remove => OpKind.Add,
                        OpKind.Show => OpKind.Hide,
                        OpKind.Hide => OpKind.Show,
                        _ => kind,
                    };
                switch (kind)
                {
                    case OpKind.Add: AddFragment(op.Fragment, op.Kind == OpKind.Add ? op.ContainerId : op.Fragment.ContainerId, op.Tag); break;
                    case OpKind.Remove: RemoveFragment(op.Fragment, keep); break;
                    case OpKind.Hide: HideFragment(op.Fragment, true); break;
                    case OpKind.Show: HideFragment(op.Fragment, false); break;
                    case OpKind.Replace:
                        if (reverse)
                        {
                            RemoveFragment(op.Fragment);
                            foreach (var old in op.Replaced) AddFragment(old, op.ContainerId, old.Tag);
                        }
                        else
                        {
                            op.Replaced = _added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList();
                            foreach (var old in op.Replaced) RemoveFragment(old, keep);
                            AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        }
                        break;
                }
            }
            if (!reverse && t.BackStackName != null) _backStack.Add(t);
        }

        void AddFragment(Fragment f, int containerId, string tag)
        {
            if (_added.Contains(f)) return;
            if (f.Manager != null && f.Manager != this) throw new Java.Lang.Exception("Fragment already added: " + f);
            f.Manager = this;
            f.ContainerId = containerId;
            if (tag != null) f.Tag = tag;
            f.Removing = false;
            f.IsHidden = false;
            _kept.Remove(f);
            _added.Add(f);
            MoveTo(f, _state);
        }

        void RemoveFragment(Fragment f, bool keep = false)
        {
            if (!_added.Contains(f)) return;
            f.Removing = true;
            MoveTo(f, keep ? Fragment.Created : Fragment.Initializing);
            _added.Remove(f);
            if (keep) _kept.Add(f);
            else f.Manager = null;
        }

        void HideFragment(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
        }

        internal void DispatchState(int state)
        {
            _state = state;
            ExecutePendingTransactions();
            foreach (var f in _added.ToList()) MoveTo(f, state);
            foreach (var f in _kept.ToList()) MoveTo(f, Math.Min(state, Fragment.Created));
        }

        ViewGroup FindContainer(int id)
        {
            if (id == 0) return null;
            return _activity.FindViewById(id) as ViewGroup
                   ?? _added.Select(f => f.View?.FindViewById(id)).OfType<ViewGroup>().FirstOrDefault()
                   ?? throw new Java.Lang.Exception("No view found for id 0x" + id.ToString("x") + " (" + ResourceTable.NameOf(id) + ") for fragment");
        }

        void MoveTo(Fragment f, int target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    case Fragment.Initializing:
                        f.Activity = _activity;
                        f.OnAttach(_activity);
                        // Saved state is never restored in this stub: OnCreate, OnViewCreated and
                        // OnActivityCreated always get a null bundle, while the support library
                        // passes the saved bundle when a fragment is recreated.
                        f.OnCreate(null);
                        f.State = Fragment.Created;
                        break;
                    case Fragment.Created:
                        var container = FindContainer(f.ContainerId);
                        var view = f.CreateViewInternal(LayoutInflater.From(_activity), container);
                        f.View = view;
                        if (view != null)
                        {
                            if (container != null)
                            {
                                if (view.Parent is ViewGroup old && old != container) old.RemoveView(view);
                                if (view.Parent == null) container.AddView(view);
                            }
                            if (f.IsHidden) view.Visibility = ViewStates.Gone;
                            f.OnViewCreated(view, null);
                        }
                        f.OnActivityCreated(null);
                        f.AfterActivityCreated();
                        f.State = Fragment.ActivityCreated;
                        break;
                    case Fragment.ActivityCreated:
                        f.OnStart();
                        f.State = Fragment.Started;
                        f.AfterStart();
                        break;
                    case Fragment.Started:
                        f.OnResume();
                        f.State = Fragment.Resumed;
                        break;
                    default:
                        return;
                }
            }
            while (f.State > target)
            {
                switch (f.State)
                {
                    case Fragment.Resumed:
                        f.OnPause();
                        f.State = Fragment.Started;
                        break;
                    case Fragment.Started:
                        f.BeforeStop();
                        f.OnStop();
                        f.State = Fragment.ActivityCreated;
                        break;
                    case Fragment.ActivityCreated:
                        f.OnDestroyView();
                        if (f.View?.Parent is ViewGroup parent) parent.RemoveView(f.View);
                        f.View = null;
                        f.AfterDestroyView();
                        f.State = Fragment.Created;
                        break;
                    case Fragment.Created:
                        f.OnDestroy();
                        f.OnDetach();
                        f.Activity = null;
                        f.State = Fragment.Initializing;
                        break;
                    default:
                        return;
                }
            }
        }

        public void PopBackStack() => AndroidHost.Post(() => PopBackStackImmediate());

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (_backStack.Count == 0) return false;
            var t = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            Run(t, true);
            return true;
        }

        internal enum OpKind { Add, Remove, Replace, Show, Hide }

        internal sealed class Op
        {
            public OpKind Kind;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Replaced = new List<Fragment>();
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        internal readonly List<FragmentManager.Op> Ops = new List<FragmentManager.Op>();
        internal string BackStackName;
        bool _committed;

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        FragmentTransaction Op(FragmentManager.OpKind kind, Fragment f, int containerId = 0, string tag = null)
        {
            Ops.Add(new FragmentManager.Op { Kind = kind, Fragment = f, ContainerId = containerId, Tag = tag });
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Op(FragmentManager.OpKind.Add, fragment, 0, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op(FragmentManager.OpKind.Add, fragment, containerViewId);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(FragmentManager.OpKind.Add, fragment, containerViewId, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(FragmentManager.OpKind.Replace, fragment, containerViewId);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(FragmentManager.OpKind.Replace, fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Op(FragmentManager.OpKind.Remove, fragment);
        public FragmentTransaction Show(Fragment fragment) => Op(FragmentManager.OpKind.Show, fragment);
        public FragmentTransaction Hide(Fragment fragment) => Op(FragmentManager.OpKind.Hide, fragment);
        public FragmentTransaction AddToBackStack(string name) { BackStackName = name ?? ""; return this; }
        /// <summary>
        /// The transition is ignored in this stub; the support library animates the change with it.
        /// </summary>
        public FragmentTransaction SetTransition(int transit) => this;
        /// <summary>
        /// The animation resources are ignored in this stub; the support library plays them on
        /// enter and exit.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public int Commit()
        {
            if (_committed) throw new Java.Lang.Exception("commit already called");
            _committed = true;
            _manager.Enqueue(this);
            // Always returns 0, while the support library returns the back stack entry id, or a
            // negative number when AddToBackStack was not called.
            return 0;
        }

        /// <summary>
        /// Commit here never checks for saved state, so the two behave alike, while in the support
        /// library Commit throws after OnSaveInstanceState and this variant does not.
        /// </summary>
        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            if (_committed) throw new Java.Lang.Exception("commit already called");
            _committed = true;
            _manager.RunNow(this);
        }

        public void CommitNowAllowingStateLoss() => CommitNow();
    }

    /// <summary>A fragment shown in a dialog window (OnCreateDialog; the view from OnCreateView becomes its content).</summary>
    public class DialogFragment : Fragment
    {
        Dialog _dialog;
        bool _dismissed;

        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog => _dialog;
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnDismiss(IDialogInterface dialog) { if (!_dismissed) DismissInternal(); }
        public virtual void OnCancel(IDialogInterface dialog) { }

        public void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public void Show(FragmentTransaction transaction, string tag)
        {
            _dismissed = false;
            transaction.Add(this, tag).Commit();
        }

        public void Dismiss() => DismissInternal();
        public void DismissAllowingStateLoss() => DismissInternal();

        void DismissInternal()
        {
            if (_dismissed) return;
            _dismissed = true;
            _dialog?.Dismiss();
            Manager?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        internal override View CreateViewInternal(LayoutInflater inflater, ViewGroup container)
        {
            if (ShowsDialog)
            {
                _dialog = OnCreateDialog(null);
                _dialog.SetCancelable(Cancelable);
                _dialog.DismissEvent += (s, e) => OnDismiss(_dialog);
                _dialog.CancelEvent += (s, e) => OnCancel(_dialog);
            }
            return OnCreateView(inflater, null, null);
        }

        internal override void AfterActivityCreated()
        {
            if (_dialog != null && View != null && View.Parent == null) _dialog.SetContentView(View);
        }

        internal override void AfterStart()
        {
            if (_dialog != null && !_dismissed) _dialog.Show();
        }

        internal override void BeforeStop()
        {
            if (_dialog != null && _dialog.IsShowing)
            {
                _dismissed = true;
                _dialog.Dismiss();
                _dismissed = false;
            }
        }

        internal override void AfterDestroyView() => _dialog = null;
    }

    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager _manager;
        FragmentTransaction _current;

        protected FragmentStatePagerAdapter(FragmentManager fm) { _manager = fm; }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            (_current ?? (_current = _manager.BeginTransaction())).Add(container.Id, fragment);
            return fragment;
        }

        /// <summary>
        /// Removes the fragment without keeping its state, unlike FragmentStatePagerAdapter, which
        /// saves the fragment's state and hands it back when that page is instantiated again.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            (_current ?? (_current = _manager.BeginTransaction())).Remove((Fragment)objectValue);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (_current == null) return;
            var t = _current;
            _current = null;
            t.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue) => ((Fragment)objectValue).View == view;
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) =>
            activity.RequestPermissions(permissions, requestCode);

        /// <summary>
        /// Always false here, while the support library returns true after the user has denied the
        /// permission once.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }

    public static class NotificationCompat
    {
        public class Style : Java.Lang.Object
        {
            internal virtual void Apply(Notification n) { }
        }

        public class BigTextStyle : Style
        {
            string _bigText, _title;
            public BigTextStyle() { }
            public BigTextStyle BigText(string cs) { _bigText = cs; return this; }
            public BigTextStyle SetBigContentTitle(string title) { _title = title; return this; }
            internal override void Apply(Notification n)
            {
                if (_bigText != null) n.BigText = _bigText;
                // Overwrites the collapsed ContentTitle, while the support library uses the big
                // content title only in the expanded view and leaves the normal title unchanged.
                if (_title != null) n.ContentTitle = _title;
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification _n = new Notification();
            Style _style;

            public Builder(Context context) { }
            public Builder(Context context, string channelId) { _n.ChannelId = channelId; }

            public Builder SetContentTitle(string title) { _n.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { _n.ContentText = text; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _n.AutoCancel = autoCancel; return this; }
            public Builder SetSmallIcon(int icon) { _n.SmallIcon = icon; return this; }
            public Builder SetStyle(Style style) { _style = style; return this; }
            public Builder SetChannelId(string channelId) { _n.ChannelId = channelId; return this; }

            public Notification Build()
            {
                var n = new Notification
                {
                    ChannelId = _n.ChannelId, ContentTitle = _n.ContentTitle, ContentText = _n.ContentText, ContentIntent = _n.ContentIntent,
                    AutoCancel = _n.AutoCancel, SmallIcon = _n.SmallIcon, BigText = _n.BigText,
                };
                _style?.Apply(n);
                return n;
            }
        }
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        NotificationManagerCompat() { }
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        public bool AreNotificationsEnabled() => NotificationManager.Instance.AreNotificationsEnabled();
        public void Notify(int id, Notification notification) => NotificationManager.Instance.Notify(id, notification);
        public void Cancel(int id) => NotificationManager.Instance.Cancel(id);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        public static Drawable GetDrawable(Context context, int id) => Android.Support.V7.Content.Res.AppCompatResources.GetDrawable(context, id);
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        /// <summary>
        /// Empty in this stub, so the drawable keeps its colors, while DrawableCompat applies the
        /// tint list.
        /// </summary>
        public static void SetTintList(Android.Graphics.Drawables.Drawable drawable, ColorStateList tint) { }
        /// <summary>
        /// Empty in this stub, so the drawable keeps its colors, while DrawableCompat applies the
        /// tint color.
        /// </summary>
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) { }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;
        readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue) => throw new NotSupportedException("Required method destroyItem was not overridden");
        public virtual int GetItemPosition(Java.Lang.Object objectValue) => PositionUnchanged;
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue) { }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public void RegisterDataSetObserver(DataSetObserver observer) { if (!_observers.Contains(observer)) _observers.Add(observer); }
        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
        public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToList()) o.OnChanged(); }
    }

    /// <summary>Pages of an adapter; the current page (and OffscreenPageLimit on each side) are instantiated.</summary>
    public class ViewPager : ViewGroup
    {
        sealed class Item { public Java.Lang.Object Object; public int Position; }

        readonly List<Item> _items = new List<Item>();
        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        PagerAdapter _adapter;
        int _current;
        int _offscreen = 1;
        readonly Observer _observer;

        public ViewPager(Context context) : base(context) { _observer = new Observer(this); }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.UnregisterDataSetObserver(_observer);
                    _adapter.StartUpdate(this);
                    foreach (var item in _items) _adapter.DestroyItem(this, item.Position, item.Object);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                    RemoveAllViews();
                }
                _adapter = value;
                _current = 0;
                if (_adapter != null)
                {
                    _adapter.RegisterDataSetObserver(_observer);
                    Populate();
                }
            }
        }

        public int CurrentItem
        {
            get => _current;
            set => SetCurrentItem(value, false);
        }

        public int OffscreenPageLimit
        {
            get => _offscreen;
            set { _offscreen = Math.Max(1, value); Populate(); }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count <= 0) return;
            item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
            var changed = item != _current;
            _current = item;
            Populate();
            if (changed)
            {
                // Listeners only ever get OnPageSelected; OnPageScrolled and
                // OnPageScrollStateChanged are never called here and smoothScroll is ignored,
                // while ViewPager reports scrolling as it moves between pages.
                foreach (var l in _listeners.ToList()) l.OnPageSelected(item);
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);
        public void ClearOnPageChangeListeners() => _listeners.Clear();
        public event EventHandler<PageSelectedEventArgs> PageSelected;

        void DataSetChanged()
        {
            if (_adapter == null) return;
            _adapter.StartUpdate(this);
            foreach (var item in _items.ToList())
            {
                var pos = _adapter.GetItemPosition(item.Object);
                if (pos == PagerAdapter.PositionUnchanged) continue;
                if (pos == PagerAdapter.PositionNone)
                {
                    _items.Remove(item);
                    _adapter.DestroyItem(this, item.Position, item.Object);
                }
                else item.Position = pos;
            }
            _adapter.FinishUpdate(this);
            _current = Math.Max(0, Math.Min(_current, _adapter.Count - 1));
            Populate();
        }

        void Populate()
        {
            if (_adapter == null) return;
            var count = _adapter.Count;
            var first = Math.Max(0, _current - _offscreen);
            var last = Math.Min(count - 1, _current + _offscreen);
            _adapter.StartUpdate(this);
            foreach (var item in _items.Where(i => i.Position < first || i.Position > last).ToList())
            {
                _items.Remove(item);
                _adapter.DestroyItem(this, item.Position, item.Object);
            }
            for (int pos = first; pos <= last; pos++)
                if (_items.All(i => i.Position != pos))
                    _items.Add(new Item { Object = _adapter.InstantiateItem(this, pos), Position = pos });
            _items.Sort((a, b) => a.Position.CompareTo(b.Position));
            var current = _items.FirstOrDefault(i => i.Position == _current);
            if (current != null) _adapter.SetPrimaryItem(this, _current, current.Object);
            _adapter.FinishUpdate(this);
        }

        /// <summary>The views of the current page (the ones on screen).</summary>
        public IEnumerable<Android.Views.View> CurrentPageViews
        {
            get
            {
                var current = _items.FirstOrDefault(i => i.Position == _current);
                if (current == null || _adapter == null) return Enumerable.Empty<Android.Views.View>();
                return Children.Where(v => _adapter.IsViewFromObject(v, current.Object)).ToList();
            }
        }

        sealed class Observer : DataSetObserver
        {
            readonly ViewPager _owner;
            public Observer(ViewPager owner) { _owner = owner; }
            public override void OnChanged() => _owner.DataSetChanged();
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageScrollStateChanged(int state);
            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
