// Stand-in for Android.App.Dialog (Mono.Android): a dialog the screen shows while it is showing; its window stays attached (AndroidOS.Dialogs) from Show until Dismiss or Cancel, hidden or not.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        private View _content;

        public Dialog(Context context)
        {
        }

        public event EventHandler CancelEvent;

        public Window Window { get; } = new Window();

        public bool IsShowing { get; private set; }

        /// <summary>The texts of the content's TextViews, top to bottom, for the screen.</summary>
        public IEnumerable<string> Texts => _content?.Tree.OfType<TextView>().Select(v => v.Text) ?? Enumerable.Empty<string>();

        internal bool Cancelable { get; private set; } = true;

        public bool RequestWindowFeature(int featureId)
        {
            return true;
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetContentView(int layoutResID)
        {
            _content = LayoutInflater.Inflate(layoutResID);
        }

        /// <summary>Null when the content has no view with this id or it is not a T.</summary>
        public T FindViewById<T>(int id) where T : View
        {
            return _content?.Tree.FirstOrDefault(v => v.Id == id) as T;
        }

        public void Show()
        {
            IsShowing = true;
            AndroidOS.Showing(this, true);
        }

        /// <summary>Out of sight; the window stays attached.</summary>
        public void Hide()
        {
            IsShowing = false;
        }

        /// <summary>Closes the dialog and detaches its window.</summary>
        public void Dismiss()
        {
            IsShowing = false;
            AndroidOS.Showing(this, false);
        }

        /// <summary>The back button on a cancelable dialog: it is dismissed and CancelEvent is raised.</summary>
        public void Cancel()
        {
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
