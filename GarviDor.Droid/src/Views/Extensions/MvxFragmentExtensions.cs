/*
 * Lets an MvxFragment carry its view model request inside its Arguments bundle and rebuild the
 * view model from it. A caller stores the request with ProvideViewModelRequest before the fragment
 * is shown; CreateViewWhenCalled then loads the view model from that request plus any saved state,
 * and SavedInstanceStateCalled writes state and caches the view model when the fragment is saved.
 */
using Android.OS;
using Android.Views;
using GarviDor.Core.Utils;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace GarviDor.Droid.Views.Extensions
{
    /// <summary>
    /// FragmentにViewModelを受け渡す拡張メソッド。
    /// </summary>
    public static class MvxFragmentExtensions
    {
        /// <summary>
        /// Key under which the serialized request string is stored in Arguments.
        /// </summary>
        private const string ViewModelRequestKey = "MvxViewModelRequest";

        /// <summary>
        /// ViewModelのリクエストをFragmentの引数に保存する。
        /// </summary>
        public static void ProvideViewModelRequest(this MvxFragment fragment, MvxViewModelRequest request)
        {
            var arguments = fragment.Arguments;
            // Existing Arguments are reused so other entries survive; a new Bundle is made only
            // when none exists.
            if (arguments == null)
            {
                arguments = fragment.Arguments = new Bundle();
            }

            // The request is stored as a string from the navigation serializer, and LoadViewModel
            // reverses it with the same serializer.
            var serializedRequest = Mvx.IoCProvider.Resolve<IMvxNavigationSerializer>().Serializer.SerializeObject(request);
            arguments.PutString(ViewModelRequestKey, serializedRequest);
        }

        public static void CreateViewWhenCalled(this MvxFragment fragment, LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflater and container are not used; only the view model is assigned.
            fragment.ViewModel = LoadViewModel(fragment, savedInstanceState);
        }

        public static void SavedInstanceStateCalled(this MvxFragment fragment, Bundle outState)
        {
            var saveStateBundle = fragment.CreateSaveStateBundle();
            // Nothing is written when the fragment produces no state bundle; the converter is
            // optional, but the view model is cached into outState whenever a bundle exists.
            if (saveStateBundle != null)
            {
                IMvxSavedStateConverter converter;
                if (Mvx.TryResolve<IMvxSavedStateConverter>(out converter))
                {
                    converter.Write(outState, saveStateBundle);
                }
                Mvx.IoCProvider.Resolve<IMvxSingleViewModelCache>().Cache(fragment.ViewModel, outState);
            }
        }

        public static IMvxViewModel LoadViewModel(this MvxFragment fragment, Bundle savedInstanceState)
        {
            // Fragments tied to MvxNullViewModel get a fresh one without needing any stored
            // request.
            if (fragment.FindAssociatedViewModelTypeOrNull() == typeof(MvxNullViewModel))
            {
                return new MvxNullViewModel();
            }

            // Arguments must exist here, so ProvideViewModelRequest has to run first; with no
            // stored string the method returns null.
            var serializedRequest = fragment.Arguments.GetString(ViewModelRequestKey);
            if (serializedRequest == null)
            {
                return null;
            }

            var savedState = GetSavedStateFromBundle(savedInstanceState);
            var request = Mvx.IoCProvider.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(serializedRequest);
            // Example: after recreation, savedInstanceState carries the state written by
            // SavedInstanceStateCalled, and it is passed along with the deserialized request.
            return MvxUtil.LoadViewModel(request, savedState);
        }

        public static IMvxBundle GetSavedStateFromBundle(Bundle bundle)
        {
            // A null bundle, as on a first creation, or no registered converter both yield null
            // saved state.
            if (bundle == null)
            {
                return null;
            }

            IMvxSavedStateConverter converter;
            if (!Mvx.TryResolve<IMvxSavedStateConverter>(out converter))
            {
                return null;
            }

            return converter.Read(bundle);
        }
    }
}
