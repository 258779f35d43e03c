/*
 * Keeps string values in the default shared preferences, encrypted by AESUtils with its default
 * key, and reads them back decrypted. The preferences are reached through the current activity,
 * taken from MvvmCross or, when that reports none, from CrossCurrentActivity.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using GarviDor.Core.Utils;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Plugin.CurrentActivity;

namespace GarviDor.Droid.Utils
{
    public class SecretDataUtil: ISecretDataUtil
    {
        private Activity GetCurrentActivityByTwoWays()
        {
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity != null)
            {
                return activity;
            }
            else
            {
                return CrossCurrentActivity.Current.Activity;
            }
        }

        public void Set (string keyName, string value)
        {
            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(GetCurrentActivityByTwoWays());
            // A null or empty value encrypts to null, which PutString treats as removing the key;
            // an encryption failure stores an empty string.
            string getValue = AESUtils.AESEncrypt(value);
            ISharedPreferencesEditor editor = sp.Edit();
            editor.PutString(keyName, getValue);
            // Apply updates the in-memory preferences at once and writes them to disk in the
            // background.
            editor.Apply();
        }

        public string Get (string keyName)
        {
            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(GetCurrentActivityByTwoWays());
            // A missing key reads as an empty string, which AESDecrypt turns into null; text that
            // fails to decrypt comes back as an empty string.
            string strValue = sp.GetString(keyName, string.Empty);
            string getValue =  AESUtils.AESDecrypt(strValue);
            return getValue;
        }

        public void Remove (string keyName)
        {
            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(GetCurrentActivityByTwoWays());
            ISharedPreferencesEditor editor = sp.Edit();
            // Writes an empty string instead of deleting the key, which Get then reports as null.
            editor.PutString(keyName, string.Empty);
            editor.Apply();
        }
    }
}
