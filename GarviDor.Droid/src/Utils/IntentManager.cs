/*
 * Builds Android intents that pass an email draft to a mail app or a phone number to the dialer,
 * checking first that some activity can handle each.
 */
using Android.Content;
using Android.Net;
using Java.Lang;
using System.Text.RegularExpressions;

namespace GarviDor.Droid.Utils
{
    public static class IntentManager
    {
        /// <summary>
        /// メール起動
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="address">アドレス</param>
        /// <param name="subject">タイトル</param>
        /// <param name="body">本文</param>
        public static void CreateMailIntent(Context context, string address, string subject, string body)
        {
            // ACTION_SENDTO with a bare "mailto:" URI limits the choice to email apps; EXTRA_EMAIL
            // expects an array, hence the one-element array below.
            var intent = new Intent(Intent.ActionSendto);
            intent.SetData(Uri.Parse("mailto:"));

            intent.PutExtra(Intent.ExtraEmail, new[] { address });
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraText, body);

            // When no app can handle the intent, the call does nothing and reports nothing.
            if (intent.ResolveActivity(context.PackageManager) != null)
            {
                // メール起動
                context.StartActivity(intent);
            }
        }


        /// <summary>
        /// 電話確認画面起動
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="tel">電話番号</param>
        /// <returns>Intent</returns>
        public static Intent CreateDialIntent(Context context, string tel)
        {
            // Removes every non-digit, '+' included, so "(012) 345-6" becomes "0123456".
            tel = new Regex(@"\D").Replace(tel, "");
            string uriStr = "tel:" + Uri.Encode(tel);

            Intent intent = new Intent(Intent.ActionDial, Uri.Parse(uriStr));

            // Returns null when no dialer is installed; otherwise the caller must start the
            // returned intent itself.
            if (intent.ResolveActivity(context.PackageManager) == null)
            {
                return null;
            }
            return intent;
        }
    }
}
