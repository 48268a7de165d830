// Stand-in for Android.App.Dialog (Mono.Android): a dialog the screen shows while it is showing (AndroidOS.Dialogs).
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

        public void Hide()
        {
            IsShowing = false;
            AndroidOS.Showing(this, false);
        }

        /// <summary>The back button on a cancelable dialog: it closes and CancelEvent is raised.</summary>
        public void Cancel()
        {
            Hide();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
