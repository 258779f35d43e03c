/*
 * Shows modal AlertDialogs on whichever activity MvvmCross reports as the current top one,
 * resolved again on each call. The variants differ in whether back or an outside tap can close the
 * dialog and in how a null action is handled. AlertDialog dismisses itself after any of its
 * buttons is pressed, so the button callbacks need only run the caller's action.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Utils;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using System;

namespace GarviDor.Droid.Utils
{
    public class DialogUtil : IDialogUtil
    {
        /// <summary>
        /// The cast requires the top activity to be a FragmentActivity; any other type throws
        /// InvalidCastException.
        /// </summary>
        protected FragmentActivity Activity => (FragmentActivity)Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public void ShowConfirmDialog(
            string title,
            string message,
            Action action)
        {
            AlertDialog dialog = new AlertDialog.Builder(Activity).Create();
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            // Not cancelable, so OK is the only way out and always calls action, which must
            // therefore not be null.
            dialog.SetCancelable(false);
            dialog.SetButton(
                "OK",
                (s, e) =>
                {
                    action.Invoke();
                });

            dialog.Show();
        }

        public void ShowCompleteDialog(
            string title, 
            string message, 
            Action action)
        {


            AlertDialog dialog = new AlertDialog.Builder(Activity).Create();
            dialog.SetMessage(message);
            // The caller's title is shown, and the action runs when OK is tapped.
            dialog.SetTitle(title);
            // Cancelable, so back or an outside tap closes the dialog without running action,
            // which may be null.
            dialog.SetCancelable(true);

            dialog.SetButton(
                "OK",
                (s, e) =>
                {
                    dialog.Dismiss();
                    action?.Invoke();
                });

            dialog.Show();
        }

        public void ShowTwoButtonDialog(
            string title, 
            string message, 
            Action leftAction, 
            string leftButtonName, 
            Action rightAction, 
            string rightButtonName)
        {
            AlertDialog dialog = new AlertDialog.Builder(Activity).Create();

            // Inflated without a parent; the title goes into this view, which replaces the default
            // title.
            View dialogTitie = LayoutInflater.From(Activity).Inflate(Resource.Layout.DialogTitle, null);
            dialogTitie.FindViewById<TextView>(Resource.Id.DialogTitleTextView).Text = title;

            dialog.SetCustomTitle(dialogTitie);
            dialog.SetMessage(message);
            dialog.SetCancelable(true);

            // SetButton2 adds the negative button, which the default layout shows left of the
            // positive one added by SetButton; a null action on either side only dismisses.
            dialog.SetButton2(
                leftButtonName,
                (s, e) =>
                {
                    if (leftAction == null)
                    {
                        dialog.Dismiss();
                        return;
                    }
                    leftAction.Invoke();
                });

            dialog.SetButton(
                rightButtonName,
                (s, e) =>
                {
                    if (rightAction == null)
                    {
                        dialog.Dismiss();
                        return;
                    }

                    rightAction.Invoke();
                });

            dialog.Show();
        }

        public void ShowAlertDialog(
            string title,
            string message,
            Action action)
        {
            AlertDialog dialog = new AlertDialog.Builder(Activity).Create();
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            // Like ShowConfirmDialog: not cancelable, and action must not be null because OK
            // always invokes it.
            dialog.SetCancelable(false);
            dialog.SetButton(
                "OK",
                (s, e) =>
                {
                    action.Invoke();
                });

            dialog.Show();
        }

    }
}
