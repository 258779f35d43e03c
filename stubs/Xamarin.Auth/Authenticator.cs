// Stand-in for Xamarin.Auth (not served on NuGet): the authenticator base, its Completed event and the account it yields.
using System;
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public abstract class Authenticator
    {
        public bool ShowErrors { get; set; } = true;

        public bool HasCompleted { get; private set; }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        /// <summary>The page the sign-in starts at (the UI stand-in shows it).</summary>
        public abstract Uri GetInitialUrl();

        /// <summary>Called by the UI when the provider signed the user in.</summary>
        public void OnSucceeded(Account account)
        {
            if (HasCompleted) return;
            HasCompleted = true;
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }

        /// <summary>Called by the UI when the user backed out or the provider refused.</summary>
        public void OnCancelled()
        {
            if (HasCompleted) return;
            HasCompleted = true;
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(null));
        }
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public bool IsAuthenticated { get { return Account != null; } }

        public Account Account { get; private set; }
    }

    public class Account
    {
        public Account(string username = "", IDictionary<string, string> properties = null)
        {
            Username = username;
            Properties = properties != null ? new Dictionary<string, string>(properties) : new Dictionary<string, string>();
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; private set; }
    }
}
