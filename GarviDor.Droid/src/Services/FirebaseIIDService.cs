/*
 * Reacts to Firebase token refreshes by dropping old notification hub registrations and storing
 * the new token. When a registration ID was saved earlier, all hub registrations for it are
 * removed and the stored tag is cleared. If the removal throws, the error is logged and the method
 * returns before saving the new token, so the old registration ID stays stored.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;
using WindowsAzure.Messaging;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using System;

namespace GarviDor.Droid.Services {
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseIIDService : FirebaseInstanceIdService {
        const string TAG = nameof(FirebaseIIDService);

        public override void OnTokenRefresh() {
            var token = FirebaseInstanceId.Instance.Token;
            var registrationID = SharedPreferenceManager.GetRegistrationID(this);
            if (!string.IsNullOrEmpty(registrationID)) {
                // The hub path and connection string come from SettingsManager, which is read only
                // after MvvmCross setup is ensured.
                MvxAndroidSetupSingleton.EnsureSingletonAvailable(this).EnsureInitialized();
                var hub = new NotificationHub(
                    SettingsManager.Settings.NotificationHubPath,
                    SettingsManager.Settings.NotificationConnectionString,
                    this);
                try {
                    hub.UnregisterAll(registrationID);
                } catch (Exception ex) {
                    Log.Error(TAG, ex.Message);
                    return;
                }
                SharedPreferenceManager.SetRegisteredTag(this, "");
            }
            Log.Debug(TAG, "FCM token: " + token);
            SharedPreferenceManager.SetRegistrationID(this, token);
        }
    }
}
