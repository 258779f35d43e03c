/*
 * An app-compat activity that raises an IMvxEventSourceActivity event around each lifecycle
 * override, so MvvmCross listeners can react to the activity's lifecycle. Create has two events:
 * one before the base call and one after it. Events for teardown and outgoing work (destroy,
 * pause, stop, save state, start-for-result, activity result, dispose) are raised before the base
 * method. Events for work that comes up (new intent, resume, start, restart) are raised after the
 * base method, once that work has happened.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Content;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Views.Base;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Android.Binding;

namespace GarviDor.Droid.Views
{
    using MvvmCross.Droid.Support.V7.AppCompat;
    using Android.App;
    using GarviDor.Core.Utils;

    public class MvxActionBarEventSourceActivity
        : MvxAppCompatActivity
          , IMvxEventSourceActivity
    {
        // main lifetime events
        public event EventHandler<MvxValueEventArgs<Bundle>> CreateWillBeCalled;

        public event EventHandler<MvxValueEventArgs<Bundle>> CreateCalled;

        public event EventHandler DestroyCalled;

        public event EventHandler DisposeCalled;

        public event EventHandler<MvxValueEventArgs<Intent>> NewIntentCalled;

        public event EventHandler ResumeCalled;

        public event EventHandler PauseCalled;

        public event EventHandler StartCalled;

        public event EventHandler RestartCalled;

        public event EventHandler StopCalled;

        // extra used lifetime events
        public event EventHandler<MvxValueEventArgs<Bundle>> SaveInstanceStateCalled;

        public event EventHandler<MvxValueEventArgs<MvxStartActivityForResultParameters>> StartActivityForResultCalled;

        public event EventHandler<MvxValueEventArgs<MvxActivityResultParameters>> ActivityResultCalled;

        // lifetime event methods
        protected override void OnCreate(Bundle bundle)
        {
            // Listeners get the bundle before the base class restores state or sets up bindings,
            // and they get it again afterwards.
            CreateWillBeCalled.Raise(this, bundle);
            base.OnCreate(bundle);
            CreateCalled.Raise(this, bundle);
        }

        protected override void OnDestroy()
        {
            // Raised first, so handlers can still use the activity before the base teardown.
            DestroyCalled.Raise(this);
            base.OnDestroy();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            NewIntentCalled.Raise(this, intent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            ResumeCalled.Raise(this);
        }

        protected override void OnPause()
        {
            // Raised before the base call, so listeners act while the activity is still in the
            // resumed state.
            PauseCalled.Raise(this);
            base.OnPause();
        }

        protected override void OnStart()
        {
            base.OnStart();
            StartCalled.Raise(this);
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            RestartCalled.Raise(this);
        }

        protected override void OnStop()
        {
            StopCalled.Raise(this);
            base.OnStop();
        }

        public override void StartActivityForResult(Intent intent, int requestCode)
        {
            // Listeners see the intent and request code before the activity is launched.
            StartActivityForResultCalled.Raise(this, new MvxStartActivityForResultParameters(intent, requestCode));
            base.StartActivityForResult(intent, requestCode);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            ActivityResultCalled.Raise(this, new MvxActivityResultParameters(requestCode, resultCode, data));
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            SaveInstanceStateCalled.Raise(this, outState);
            base.OnSaveInstanceState(outState);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Raised only for an explicit dispose, not when the finalizer calls
                // Dispose(false).
                DisposeCalled.Raise(this);
            }
            base.Dispose(disposing);
        }
    }
}
