/*
 * Shows and hides one full-screen progress dialog on Android, holding it in a static field so
 * every instance of the service shares it. Both calls are queued to the main thread, so a hide
 * issued after a show runs after it; a second show while one is already open is ignored.
 */
using Android.Graphics.Drawables;
using Android.Views;
using PelmeRex.PCL.DependencyServices;
using System;

namespace PelmeRex.Droid.Services
{
    class Dialog : IDialog
    {
        static Android.App.Dialog _dialog;

        public void ShowProgressDialog(string message, Action cancelAction = null)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                if (_dialog != null) return;

                _dialog = new Android.App.Dialog(MainActivity.Instance);
                _dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                // Back-button cancel is allowed only when a cancelAction is given, and the cancel
                // handler then invokes it; touches outside the dialog never cancel.
                _dialog.SetCancelable(cancelAction != null);
                _dialog.SetCanceledOnTouchOutside(false);
                _dialog.CancelEvent += (sender, args) => { cancelAction?.Invoke(); };
                var documentWindow = _dialog.Window;
                // -1 is MATCH_PARENT on both axes, and the transparent background leaves only the
                // layout's own content visible.
                documentWindow.SetLayout(-1, -1);
                documentWindow.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                _dialog.SetContentView(Resource.Layout.ProgressDialog);
                var messageView = _dialog.FindViewById<Android.Widget.TextView>(Resource.Id.message);
                Helpers.FontManager.Current.ChangeFont(messageView, "OpenSans-Regular");
                messageView.Text = message;
                _dialog.Show();
            });
        }
        public void HideProgressDialog()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                if (_dialog == null) return;
                // Dismissed, not only hidden, so its window goes with the reference.
                if (_dialog.IsShowing)
                    _dialog.Dismiss();
                _dialog = null;
            });
        }
    }
}
