// Stand-in for MvvmCross (not served on NuGet): view models, application, bundles, requests, locator and loader (v6 names, v5 names derive).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Only the start-up members are declared in this stub, while MvvmCross's interface also
    /// declares the view lifecycle and state members such as ViewAppearing, ReloadState and
    /// SaveState.
    /// </summary>
    public interface IMvxViewModel
    {
        void Prepare();
        Task Initialize();
        void Start();
    }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    /// <summary>
    /// Base of every screen model. Property changes are raised on the UI thread. All view models
    /// also count as the v5 IMvxViewModel, so the v5 and v6 names take the same objects.
    /// </summary>
    public abstract class MvxViewModel : MvvmCross.Core.ViewModels.IMvxViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void Prepare()
        {
        }

        public virtual Task Initialize() => Task.CompletedTask;

        public virtual void Start()
        {
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(this.GetPropertyNameFromExpression(property));

        protected void RaisePropertyChanged(string propertyName)
        {
            var args = new PropertyChangedEventArgs(propertyName);
            MvxMainThread.Run(() => PropertyChanged?.Invoke(this, args));
        }

        protected void InvokeOnMainThread(Action action) => MvxMainThread.Run(action);

        /// <summary>
        /// v5 navigation: the parameter object's public properties and fields become a string
        /// bundle that the new view model's Init(...) receives by parameter name.
        /// </summary>
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : IMvxViewModel
            => ShowViewModel(typeof(TViewModel), parameterValuesObject);

        /// <summary>
        /// This stub always returns true, whereas in MvvmCross v5 the result comes from the view
        /// dispatcher that shows the request.
        /// </summary>
        protected bool ShowViewModel(Type viewModelType, object parameterValuesObject = null)
        {
            MvxNavigationService.Show(new MvxViewModelRequest(viewModelType, new MvxBundle(MvxBundle.ToStringDictionary(parameterValuesObject))));
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            MvxNavigationService.CloseView(viewModel);
            return true;
        }
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    /// <summary>The view model of views that need none.</summary>
    public class MvxNullViewModel : MvxViewModel
    {
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : MvvmCross.Core.ViewModels.IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }

        /// <summary>Public properties and fields of the object as invariant strings.</summary>
        internal static IDictionary<string, string> ToStringDictionary(object values)
        {
            var result = new Dictionary<string, string>();
            if (values == null)
                return result;
            if (values is IDictionary<string, string> dictionary)
            {
                foreach (var pair in dictionary)
                    result[pair.Key] = pair.Value;
                return result;
            }
            var type = values.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                result[property.Name] = ToInvariantString(property.GetValue(values));
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                result[field.Name] = ToInvariantString(field.GetValue(values));
            return result;
        }

        static string ToInvariantString(object value)
        {
            switch (value)
            {
                case null: return null;
                case DateTime dateTime: return dateTime.ToString("o", CultureInfo.InvariantCulture);
                case IFormattable formattable: return formattable.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        internal static object FromInvariantString(string text, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (text == null)
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            type = underlying ?? type;
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Calls each public Init method, every parameter read from the bundle by its exact name;
        /// a missing value gives the parameter's default.
        /// </summary>
        internal static void CallInitMethods(object viewModel, IMvxBundle bundle)
        {
            var data = bundle?.Data ?? new Dictionary<string, string>();
            foreach (var init in viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == "Init"))
            {
                var args = init.GetParameters().Select(p =>
                    data.TryGetValue(p.Name, out var text) ? FromInvariantString(text, p.ParameterType)
                    : p.HasDefaultValue ? p.DefaultValue
                    : FromInvariantString(null, p.ParameterType)).ToArray();
                try
                {
                    init.Invoke(viewModel, args);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle = null)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; set; }

        public IDictionary<string, string> ParameterValues { get; set; } = new Dictionary<string, string>();
    }

    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest() : base(typeof(TViewModel))
        {
        }
    }

    /// <summary>A request for a view model that navigation has already built and initialised.</summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance) : base(viewModelInstance.GetType())
        {
            ViewModelInstance = viewModelInstance;
        }

        [JsonIgnore]
        public IMvxViewModel ViewModelInstance { get; }
    }

    public interface IMvxViewModelLocator
    {
        IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState);
    }

    /// <summary>Builds the view model by constructor injection and calls its v5 Init(...).</summary>
    public class MvxDefaultViewModelLocator : MvvmCross.Core.ViewModels.IMvxViewModelLocator
    {
        /// <summary>
        /// The saved state is ignored in this stub, whereas MvvmCross's default locator uses it to
        /// call ReloadState on the new view model.
        /// </summary>
        public virtual IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState)
            => Construct(viewModelType, parameterValues);

        internal static IMvxViewModel Construct(Type viewModelType, IMvxBundle parameterValues)
        {
            var viewModel = (IMvxViewModel)Mvx.Container.IoCConstruct(viewModelType);
            MvxBundle.CallInitMethods(viewModel, parameterValues);
            return viewModel;
        }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }

    /// <summary>
    /// Runs a view model's start-up: locator (construct, Init) -> Prepare() -> Prepare(param) ->
    /// Initialize() -> Start().
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        readonly IMvxViewModelLocator _locator;

        public MvxViewModelLoader(IMvxViewModelLocator locator)
        {
            _locator = locator;
        }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest)
                return instanceRequest.ViewModelInstance;
            return Load(request.ViewModelType, new MvxBundle(request.ParameterValues), savedState, null);
        }

        internal IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState, Action<IMvxViewModel> prepareWithParameter)
        {
            var viewModel = _locator.Load(viewModelType, parameterValues, savedState);
            viewModel.Prepare();
            prepareWithParameter?.Invoke(viewModel);
            // Initialize() is not awaited: only a task that has already faulted rethrows its
            // exception here, and one still running is left to finish on its own, whereas
            // MvvmCross stores the task on the view model and does not throw it from loading.
            var initialize = viewModel.Initialize();
            if (initialize.IsFaulted)
                initialize.GetAwaiter().GetResult();
            viewModel.Start();
            return viewModel;
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public abstract class MvxApplication : MvvmCross.Core.ViewModels.IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>The view model the app starts on.</summary>
        internal Type AppStartViewModelType { get; private set; }

        protected IEnumerable<Type> CreatableTypes() => MvvmCross.Platform.IoC.MvxTypeExtensions.CreatableTypes(GetType().Assembly);

        /// <summary>
        /// This stub only records the type, whereas MvvmCross registers an app-start object in the
        /// IoC container that later navigates to this view model.
        /// </summary>
        protected void RegisterNavigationServiceAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => AppStartViewModelType = typeof(TViewModel);

        protected virtual IMvxViewModelLocator CreateDefaultViewModelLocator() => new MvxDefaultViewModelLocator();

        internal IMvxViewModelLocator CreateLocator() => CreateDefaultViewModelLocator();
    }
}

namespace MvvmCross.Core.ViewModels
{
    /// <summary>v5 names: each derives from its v6 type.</summary>
    public interface IMvxViewModel : MvvmCross.ViewModels.IMvxViewModel
    {
    }

    public abstract class MvxViewModel : MvvmCross.ViewModels.MvxViewModel
    {
    }

    public interface IMvxBundle : MvvmCross.ViewModels.IMvxBundle
    {
    }

    public interface IMvxApplication : MvvmCross.ViewModels.IMvxApplication
    {
    }

    public abstract class MvxApplication : MvvmCross.ViewModels.MvxApplication, IMvxApplication
    {
        protected override IMvxViewModelLocator CreateDefaultViewModelLocator() => new MvxDefaultViewModelLocator();
    }

    public interface IMvxViewModelLocator : MvvmCross.ViewModels.IMvxViewModelLocator
    {
    }

    public class MvxDefaultViewModelLocator : MvvmCross.ViewModels.MvxDefaultViewModelLocator, IMvxViewModelLocator
    {
        public override MvvmCross.ViewModels.IMvxViewModel Load(Type viewModelType, MvvmCross.ViewModels.IMvxBundle parameterValues, MvvmCross.ViewModels.IMvxBundle savedState)
            => Load(viewModelType, (IMvxBundle)parameterValues, (IMvxBundle)savedState);

        public virtual IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState)
            => (IMvxViewModel)Construct(viewModelType, parameterValues);
    }
}
