/*
 * Hosts fragments in a container view and keeps one cached fragment instance per view model type.
 * ShowFragment reuses the cached fragment when one exists and otherwise creates it from the view
 * type, attaches the request and optionally loads a view model. Show then switches the container
 * in a back-stacked transaction. A HomeView fragment is hidden rather than removed, so it can be
 * shown again later without being recreated.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using GarviDor.Droid.Views.Extensions;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;

namespace GarviDor.Droid.Views
{
    public class MvxFragmentHost : MvxActionBarWithKeyBoradToolBarActivity
    {
        /// <summary>
        /// Keyed by the request's view model type, not by the fragment type.
        /// </summary>
        public Dictionary<Type,BaseMvxFragment> allViews = new Dictionary<Type, BaseMvxFragment>();
        public Type GetCurrentFlgType(int containerId)
        {
            try
            {
                // An empty container makes GetType throw on null. The exception is caught, and the
                // method returns null to mean "no fragment".
                return SupportFragmentManager.FindFragmentById(containerId).GetType();
            }
            catch
            {
                return null;
            }
        }

        public Android.Support.V4.App.Fragment GetCurrentFlg(int containerId)
        {
            try
            {
                return SupportFragmentManager.FindFragmentById(containerId);
            }
            catch
            {
                return null;
            }
        }

        protected void ShowFragment(int containerId, Type viewType, MvxViewModelRequest request, bool needSetViewModel=false)
        {
            BaseMvxFragment newFlg;
            // On a cache hit, viewType and needSetViewModel are ignored and the existing fragment
            // is shown as it is.
            if(!allViews.TryGetValue(request.ViewModelType,out newFlg))
            {
                newFlg = Activator.CreateInstance(viewType) as BaseMvxFragment;
                if(needSetViewModel)
                {
                    newFlg.ViewModel = Core.Utils.MvxUtil.LoadViewModel(request);
                }
                newFlg.ProvideViewModelRequest(request);
                allViews.Add(request.ViewModelType, newFlg);
            }
            Show(containerId, newFlg);
        }
        
        private void Show(int containerId, BaseMvxFragment newFlg)
        {
            
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();

            // Showing the fragment type that is already in the container does nothing, and the
            // transaction that was begun is never committed.
            if (newFlg.GetType().Equals(GetCurrentFlgType(containerId)))
            {
                return;
            }
            // A HomeView fragment is only hidden and stays added. Any other fragment is removed.
            if (GetCurrentFlgType(containerId) != null)
            {
                if (GetCurrentFlgType(containerId).Equals(typeof(HomeView)))
                {
                    fragmentTransaction.Hide(GetCurrentFlg(containerId));
                }
                else {
                    fragmentTransaction.Remove(GetCurrentFlg(containerId));
                }
            }

            if (GetCurrentFlgType(containerId) == null) {
                // The first fragment added to an empty container is tagged with HomeView's type
                // name, whatever its own type.
                fragmentTransaction.Add(containerId, newFlg, typeof(HomeView).ToString());
            }
            else if (newFlg.GetType().Equals(typeof(HomeView)) && newFlg.IsAdded) {
                // A HomeView that is still added after being hidden is shown again instead of
                // being added a second time.
                fragmentTransaction.Show(newFlg);
            }
            else
            {
                fragmentTransaction.Add(containerId, newFlg);
            }
            fragmentTransaction.AddToBackStack(null);
            fragmentTransaction.Commit();
            // Runs the commit right away, so later GetCurrentFlg calls see the new fragment.
            SupportFragmentManager.ExecutePendingTransactions();
        }
    }
   
}
