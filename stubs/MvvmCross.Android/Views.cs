// Stand-in for MvvmCross (not served on NuGet): Android views (activity, fragments), the presenter, and view/view-model pairing by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxCreateViewParameters
    {
        public MvxCreateViewParameters(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Inflater = inflater;
            Container = container;
            SavedInstanceState = savedInstanceState;
        }

        public LayoutInflater Inflater { get; }
        public ViewGroup Container { get; }
        public Bundle SavedInstanceState { get; }
    }

    public interface IMvxSavedStateConverter
    {
        IMvxBundle Read(Bundle bundle);
        void Write(Bundle bundle, IMvxBundle savedState);
    }

    /// <summary>Saved view-model state lives in the Android bundle as strings under a key prefix.</summary>
    internal class MvxSavedStateConverter : IMvxSavedStateConverter
    {
        const string Prefix = "MvxSaved_";

        public IMvxBundle Read(Bundle bundle)
        {
            var data = bundle.KeySet().Where(k => k.StartsWith(Prefix, StringComparison.Ordinal))
                             .ToDictionary(k => k.Substring(Prefix.Length), k => bundle.GetString(k));
            return data.Count == 0 ? null : new MvxBundle(data);
        }

        public void Write(Bundle bundle, IMvxBundle savedState)
        {
            foreach (var pair in savedState.Data)
                bundle.PutString(Prefix + pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// The MvvmCross interface also has GetAndClear(Bundle), which hands the cached view model back
    /// when the view is restored; this one only stores it in Cached and writes a rising counter to
    /// the bundle.
    /// </summary>
    public interface IMvxSingleViewModelCache
    {
        void Cache(IMvxViewModel toCache, Bundle bundle);
    }

    /// <summary>Keeps one view model across a save/restore of its view, marked in the bundle.</summary>
    internal class MvxSingleViewModelCache : IMvxSingleViewModelCache
    {
        const string Key = "MvxSingleViewModelCacheKey";
        int _counter;

        internal IMvxViewModel Cached { get; private set; }

        public void Cache(IMvxViewModel toCache, Bundle bundle)
        {
            Cached = toCache;
            bundle.PutInt(Key, ++_counter);
        }
    }

    /// <summary>
    /// Starts the activity XView for a request for XViewModel (found by name in the setup's view
    /// assemblies). The Intent carries the request; the activity loads its view model from it.
    /// </summary>
    internal class MvxAndroidViewPresenter : IMvxViewPresenter
    {
        internal const string LaunchDataKey = "MvxLaunchData";
        static readonly Dictionary<string, MvxViewModelRequest> Requests = new Dictionary<string, MvxViewModelRequest>();

        public void Show(MvxViewModelRequest request)
        {
            var viewType = MvxViewTypes.ViewFor(request.ViewModelType);
            // A request with no matching activity is written to the error stream and dropped,
            // where the MvvmCross views container throws for a view model type it cannot find.
            if (viewType == null)
            {
                Console.Error.WriteLine("MvvmCross: no activity found for " + request.ViewModelType.Name);
                return;
            }
            string key;
            lock (Requests)
            {
                // The Intent carries only this key into the static Requests table, unlike
                // MvvmCross, which puts the serialized request itself under the MvxLaunchData
                // extra; so a request lives only in this process, and an activity recreated after
                // a process restart finds no entry and gets the default request of its pair.
                key = Guid.NewGuid().ToString("N");
                Requests[key] = request;
            }
            MvxMainThread.Run(() =>
            {
                var top = AndroidHost.Activities.LastOrDefault(a => !a.IsFinishing);
                var context = (Context)top ?? AndroidHost.Application;
                var intent = new Intent(context, viewType);
                intent.PutExtra(LaunchDataKey, key);
                if (top == null)
                    intent.AddFlags(ActivityFlags.NewTask);
                context.StartActivity(intent);
            });
        }

        public void Close(IMvxViewModel viewModel)
        {
            MvxMainThread.Run(() =>
            {
                foreach (var activity in AndroidHost.Activities.OfType<IMvxAndroidView>().Where(a => a.ViewModel == viewModel).ToList())
                    ((Activity)activity).Finish();
            });
        }

        /// <summary>The view model for an activity: from the request its Intent carries, else the default request for its pair type.</summary>
        internal static IMvxViewModel LoadViewModel(Type viewType, Intent intent)
        {
            MvxViewModelRequest request = null;
            var key = intent?.GetStringExtra(LaunchDataKey);
            if (key != null)
                lock (Requests)
                    if (Requests.TryGetValue(key, out request))
                        Requests.Remove(key);
            if (request == null)
            {
                var viewModelType = MvxViewTypes.ViewModelFor(viewType);
                if (viewModelType == null)
                    return null;
                request = new MvxViewModelRequest(viewModelType);
            }
            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }
    }

    /// <summary>Pairs XView and XViewModel by class name.</summary>
    internal static class MvxViewTypes
    {
        internal static Type ViewFor(Type viewModelType)
        {
            var name = viewModelType.Name.EndsWith("Model", StringComparison.Ordinal)
                ? viewModelType.Name.Substring(0, viewModelType.Name.Length - "Model".Length) : viewModelType.Name + "View";
            // Only the name counts here, and only non-abstract, non-generic Activity subclasses
            // qualify: XViewModel pairs with XView, and any other name N pairs with NView;
            // MvvmCross can also pair a view with the view model given as the generic argument of
            // its base type, as in MvxActivity<T>.
            return Find(MvxAndroidSetup.ViewAssemblies, name, typeof(Activity));
        }

        internal static Type ViewModelFor(Type viewType)
        {
            for (var type = viewType; type != null && type != typeof(object); type = type.BaseType)
            {
                var name = type.IsGenericType ? type.Name.Substring(0, type.Name.IndexOf('`')) : type.Name;
                var found = Find(MvxAndroidSetup.ViewModelAssemblies, name + "Model", typeof(IMvxViewModel));
                if (found != null)
                    return found;
            }
            return null;
        }

        static Type Find(IEnumerable<Assembly> assemblies, string name, Type baseType)
            => assemblies.SelectMany(a => a.GetTypes())
                         .FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);
    }

    /// <summary>An Android view with a view model and bindings.</summary>
    internal interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    internal static class MvxSaveState
    {
        /// <summary>The results of the view model's public SaveState() methods, as a bundle.</summary>
        internal static IMvxBundle CreateSaveStateBundle(IMvxViewModel viewModel)
        {
            var data = new Dictionary<string, string>();
            if (viewModel != null)
                foreach (var method in viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                                                .Where(m => m.Name == "SaveState" && m.GetParameters().Length == 0 && m.ReturnType != typeof(void)))
                    foreach (var pair in MvxBundle.ToStringDictionary(method.Invoke(viewModel, null)))
                        data[pair.Key] = pair.Value;
            return new MvxBundle(data);
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Base
{
    public class MvxActivityResultParameters
    {
        public MvxActivityResultParameters(int requestCode, Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; }
        public Result ResultCode { get; }
        public Intent Data { get; }
    }

    public class MvxStartActivityForResultParameters
    {
        public MvxStartActivityForResultParameters(Intent intent, int requestCode)
        {
            Intent = intent;
            RequestCode = requestCode;
        }

        public Intent Intent { get; }
        public int RequestCode { get; }
    }

    /// <summary>An activity that raises an event around each lifecycle callback.</summary>
    public interface IMvxEventSourceActivity
    {
        event EventHandler<MvxValueEventArgs<Bundle>> CreateWillBeCalled;
        event EventHandler<MvxValueEventArgs<Bundle>> CreateCalled;
        event EventHandler DestroyCalled;
        event EventHandler DisposeCalled;
        event EventHandler<MvxValueEventArgs<Intent>> NewIntentCalled;
        event EventHandler ResumeCalled;
        event EventHandler PauseCalled;
        event EventHandler StartCalled;
        event EventHandler RestartCalled;
        event EventHandler StopCalled;
        event EventHandler<MvxValueEventArgs<Bundle>> SaveInstanceStateCalled;
        event EventHandler<MvxValueEventArgs<MvxStartActivityForResultParameters>> StartActivityForResultCalled;
        event EventHandler<MvxValueEventArgs<MvxActivityResultParameters>> ActivityResultCalled;
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    using MvvmCross.Platforms.Android.Views;

    /// <summary>
    /// Activity with a view model and bindings. OnCreate makes sure the app is set up, then loads
    /// the view model from the request in the Intent (or the default one for XView's XViewModel);
    /// SetContentView(layout) inflates with bindings.
    /// </summary>
    public class MvxAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity, IMvxBindingContextOwner, IMvxAndroidView
    {
        IMvxViewModel _viewModel;

        public MvxAppCompatActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            // Unlike MvvmCross, the bundle plays no part here: the view model is neither taken
            // back from the single view-model cache nor rebuilt with saved state, because
            // LoadViewModel passes null as the saved state, so a recreated activity gets a fresh
            // view model.
            if (ViewModel == null)
                ViewModel = MvxAndroidViewPresenter.LoadViewModel(GetType(), Intent);
            base.OnCreate(bundle);
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ((MvxAndroidBindingContext)BindingContext).ClearAllBindings();
        }
    }
}

namespace MvvmCross.Droid.Support.V4
{
    using MvvmCross.Platforms.Android.Views;

    /// <summary>
    /// Fragment with a view model and bindings. Without a view model at OnCreateView it loads one
    /// from the request kept in its Arguments, else the default one for its pair type.
    /// </summary>
    public class MvxFragment : global::Android.Support.V4.App.Fragment, IMvxBindingContextOwner, IMvxAndroidView
    {
        const string ViewModelRequestKey = "MvxViewModelRequest";
        IMvxViewModel _viewModel;
        IMvxBindingContext _bindingContext;

        public event EventHandler<MvxValueEventArgs<MvxCreateViewParameters>> CreateViewCalled;

        public event EventHandler<MvxValueEventArgs<Bundle>> SaveInstanceStateCalled;

        /// <summary>Made once the fragment has an activity to inflate with.</summary>
        public IMvxBindingContext BindingContext
        {
            get => _bindingContext ?? (Activity == null ? null : _bindingContext = new MvxAndroidBindingContext(Activity, _viewModel));
            set => _bindingContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                if (_bindingContext != null)
                    _bindingContext.DataContext = value;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (ViewModel == null)
                ViewModel = LoadViewModel();
            CreateViewCalled.Raise(this, new MvxCreateViewParameters(inflater, container, savedInstanceState));
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        IMvxViewModel LoadViewModel()
        {
            var serialized = Arguments?.GetString(ViewModelRequestKey);
            if (serialized == null)
                return MvxAndroidViewPresenter.LoadViewModel(GetType(), null);
            var request = Mvx.IoCProvider.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(serialized);
            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            SaveInstanceStateCalled.Raise(this, outState);
            base.OnSaveInstanceState(outState);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            (_bindingContext as MvxAndroidBindingContext)?.ClearAllBindings();
        }

        public Type FindAssociatedViewModelTypeOrNull() => MvxViewTypes.ViewModelFor(GetType());

        public IMvxBundle CreateSaveStateBundle() => MvxSaveState.CreateSaveStateBundle(ViewModel);
    }

    /// <summary>Dialog fragment with a view model (set by whoever shows it) and bindings.</summary>
    public class MvxDialogFragment : global::Android.Support.V4.App.DialogFragment, IMvxBindingContextOwner, IMvxAndroidView
    {
        IMvxViewModel _viewModel;
        IMvxBindingContext _bindingContext;

        public IMvxBindingContext BindingContext
        {
            get => _bindingContext;
            set => _bindingContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                if (_bindingContext != null)
                    _bindingContext.DataContext = value;
            }
        }

        public void EnsureBindingContextIsSet()
        {
            if (_bindingContext == null)
                _bindingContext = new MvxAndroidBindingContext(Activity, _viewModel);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            (_bindingContext as MvxAndroidBindingContext)?.ClearAllBindings();
        }
    }
}
