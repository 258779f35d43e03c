// Stand-in for MvvmCross (not served on NuGet): navigation service and the presenter it hands requests to.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>Shows the view for a request and closes the view of a view model; the platform registers one.</summary>
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void Close(IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel;
        Task<bool> Close(IMvxViewModel viewModel);
    }

    /// <summary>
    /// v6 navigation builds and initialises the view model first, then shows it; v5 ShowViewModel
    /// hands over a request that the view loads. With no presenter registered (unit tests) the
    /// request is only kept in ShownRequests.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        readonly MvxViewModelLoader _loader;

        public MvxNavigationService(MvxViewModelLoader loader)
        {
            _loader = loader;
        }

        public static List<MvxViewModelRequest> ShownRequests { get; } = new List<MvxViewModelRequest>();

        public Task Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            Show(new MvxViewModelInstanceRequest(_loader.Load(typeof(TViewModel), null, null, null)));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A view model with Prepare(TParameter) gets the parameter there; a v5 one gets its
        /// fields and properties through Init(...) by name.
        /// </summary>
        public Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel
        {
            IMvxViewModel viewModel;
            if (typeof(IMvxViewModel<TParameter>).IsAssignableFrom(typeof(TViewModel)))
                viewModel = _loader.Load(typeof(TViewModel), null, null, vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));
            else
                viewModel = _loader.Load(typeof(TViewModel), new MvxBundle(MvxBundle.ToStringDictionary(param)), null, null);
            Show(new MvxViewModelInstanceRequest(viewModel));
            return Task.CompletedTask;
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            CloseView(viewModel);
            return Task.FromResult(true);
        }

        internal static void Show(MvxViewModelRequest request)
        {
            if (Mvx.TryResolve<IMvxViewPresenter>(out var presenter))
                presenter.Show(request);
            else
                lock (ShownRequests)
                    ShownRequests.Add(request);
        }

        internal static void CloseView(IMvxViewModel viewModel)
        {
            if (Mvx.TryResolve<IMvxViewPresenter>(out var presenter))
                presenter.Close(viewModel);
        }
    }
}
