/*
 * Loads a view model from a request through the MvvmCross loader resolved from the container.
 * Screens whose view models are not bound in the IoC container can still be pushed this way.
 */
using MvvmCross.ViewModels;
using MvvmCross.Platform;

namespace GarviDor.Core.Utils
{
    public class MvxUtil
    {
        // IoC コンテナにバインドされていない (カメラ撮影画面、ギャラリー画面)　ビューモデルなどをプッシュするのに使用。
        public static IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            // default(IMvxBundle) is null, so no saved-state bundle is passed.
            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, default(IMvxBundle));
        }

        // IoC コンテナにバインドされていない (カメラ撮影画面、ギャラリー画面)　ビューモデルなどをプッシュするのに使用。
        public static IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle bundle)
        {
            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, bundle);
        }


    }
}
