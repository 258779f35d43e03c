// Stand-in for Xamarin.Facebook (not served): Facebook login answers with the access token the device was told ("facebook").
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Util;
using Android.Widget;
using Xamarin.Facebook.Login;

namespace Xamarin.Facebook
{
    public class FacebookException : Java.Lang.Exception
    {
        public FacebookException(string message) : base(message) { }
    }

    public class AccessToken : Java.Lang.Object
    {
        public AccessToken(string token) { Token = token; }

        public string Token { get; }
    }

    public interface IFacebookCallback
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    public interface ICallbackManager
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();
    }

    /// <summary>Routes an activity result to the callback registered for its request code.</summary>
    internal sealed class CallbackManager : Java.Lang.Object, ICallbackManager
    {
        readonly Dictionary<int, Action<int, Intent>> _callbacks = new Dictionary<int, Action<int, Intent>>();

        public void Register(int requestCode, Action<int, Intent> callback) => _callbacks[requestCode] = callback;

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (!_callbacks.TryGetValue(requestCode, out var callback)) return false;
            callback(resultCode, data);
            return true;
        }
    }
}

namespace Xamarin.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
        public LoginResult(AccessToken accessToken) { AccessToken = accessToken; }
        public AccessToken AccessToken { get; }
    }

    public class LoginManager : Java.Lang.Object
    {
        /// <summary>Request code of the login screen's result.</summary>
        public const int LoginRequestCode = 0xFB01;
        internal const string ExtraToken = "facebook.token";

        public static LoginManager Instance { get; } = new LoginManager();

        /// <summary>No session is kept between logins, so there is nothing to end.</summary>
        public void LogOut() { }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            ((CallbackManager)callbackManager).Register(LoginRequestCode, (resultCode, data) =>
            {
                var token = data?.GetStringExtra(ExtraToken);
                if (resultCode != (int)Result.Ok || token == null)
                {
                    callback.OnCancel();
                    return;
                }
                callback.OnSuccess(new LoginResult(new AccessToken(token)));
            });
        }

        /// <summary>Opens the login screen; its result reaches the activity's OnActivityResult (LoginRequestCode).</summary>
        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            var intent = new Intent(activity, typeof(FacebookActivity));
            activity.StartActivityForResult(intent, LoginRequestCode);
        }
    }

    /// <summary>The login screen: returns the told token ("facebook") as Ok, or Canceled when none was told.</summary>
    [Activity(Label = "Facebook login")]
    public class FacebookActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Answers after the caller's current action, so a callback registered right after the tap still gets it.
            AndroidHost.Post(() =>
            {
                var token = AndroidHost.Told("facebook");
                if (token == null) SetResult(Result.Canceled);
                else SetResult(Result.Ok, new Intent().PutExtra(LoginManager.ExtraToken, token));
                Finish();
            });
        }
    }
}

namespace Xamarin.Facebook.Login.Widget
{
    /// <summary>The SDK's login button: a tap opens the login screen for the activity it sits in.</summary>
    public class LoginButton : Button
    {
        public LoginButton(Context context) : this(context, null) { }

        public LoginButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Click += (sender, e) => LoginManager.Instance.LogInWithReadPermissions(Context as Activity ?? AndroidHost.TopActivity, new List<string> { "public_profile" });
        }
    }
}
