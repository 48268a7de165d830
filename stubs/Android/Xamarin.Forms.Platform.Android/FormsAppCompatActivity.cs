// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that shows a Xamarin.Forms app.
using System;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Keeps the app for the screen and lays its main page out on the phone's screen whenever it
    /// changes. Drawing the pages is the screen's job.
    /// </summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>The app LoadApplication loaded.</summary>
        public Application FormsApplication { get; private set; }

        protected void LoadApplication(Application application)
        {
            FormsApplication = application ?? throw new ArgumentNullException(nameof(application));
            Application.Current = application;
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    LayOut(application.MainPage);
            };
            LayOut(application.MainPage);
        }

        protected override void OnStart()
        {
            base.OnStart();
            FormsApplication?.SendStart();
        }

        /// <summary>
        /// The top page (modal first) gets the press; when it does not handle it, a modal page is
        /// popped, else the activity finishes (the app closes).
        /// </summary>
        public override void OnBackPressed()
        {
            var main = FormsApplication?.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            if ((modal ?? main)?.SendBackButtonPressed() == true)
                return;
            if (modal != null)
                main.Navigation.PopModalAsync();
            else
                base.OnBackPressed();
        }

        private static void LayOut(Page page)
        {
            var size = Device.Info.ScaledScreenSize;
            page?.Layout(new Rectangle(0, 0, size.Width, size.Height));
        }
    }
}
