/*
 * Adapts the Facebook SDK callback interface to C# delegates. Each of the three callbacks forwards
 * to its own optional Action and does nothing when that Action is unset.
 */
using System;
using Android.Runtime;
using Xamarin.Facebook;

namespace GarviDor.Droid {
    internal class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback where TResult : Java.Lang.Object {

        public Action HandleCancel { get; set; }

        public Action<FacebookException> HandleError { get; set; }

        public Action<TResult> HandleSuccess { get; set; }

        public void OnCancel() {
            HandleCancel?.Invoke();
        }

        public void OnError(FacebookException error) {
            HandleError?.Invoke(error);
        }

        public void OnSuccess(Java.Lang.Object result) {
            // The success result arrives as a plain Java object and is cast to TResult through the
            // Java bridge before the handler receives it.
            HandleSuccess?.Invoke(result.JavaCast<TResult>());
        }
    }
}
