/*
 * Lets view models come from the IoC container. Load first asks Mvx to resolve the requested type
 * and returns that object as it is, without applying the parameter or saved-state bundles. The
 * default MvvmCross construction runs only if resolution fails or yields something that is not a
 * view model.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
namespace GarviDor.Core
{
    public class CustomViewModelLocator : MvxDefaultViewModelLocator
    {
        public override IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState)
        {
            object viewModel;
            bool isViewModel = Mvx.TryResolve(viewModelType, out viewModel);
            if (isViewModel && viewModel is IMvxViewModel)
                return viewModel as IMvxViewModel;
            return base.Load(viewModelType, parameterValues, savedState);
        }
    }
}
