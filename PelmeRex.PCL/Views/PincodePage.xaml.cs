/*
 * A PIN entry page with no navigation bar, which hands its grid's tile-shake method outward
 * through a bindable property so a bound source can trigger the shake. On tablets, it pads the
 * main panel whenever its size is allocated.
 */
using System;
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PincodePage : ContentPageBase
    {
        /// <summary>
        /// OneWayToSource sends the page's value to the binding source, so a view model receives
        /// this action rather than supplying it.
        /// </summary>
        public static readonly BindableProperty ShakeActionProperty = BindableProperty.Create("ShakeAction", typeof(Action), typeof(PincodePage), null, BindingMode.OneWayToSource);

        public Action ShakeAction
        {
            get { return (Action) GetValue(ShakeActionProperty); }
            set
            {
                if (Equals(ShakeAction, value)) return;
                SetValue(ShakeActionProperty, value);
                OnPropertyChanged();
            }
        }

        public PincodePage()
        {
            InitializeComponent();
            
            NavigationPage.SetHasNavigationBar(this, false);

            // This runs after InitializeComponent, so PinGrid exists before its method is
            // published.
            ShakeAction = PinGrid.ShakeTiles;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // Centres a column App.MaxWidth wide, with 15 on each side.
                var sidePadding = Application.Current.MainPage.Width / 2 - App.MaxWidth / 2 + 15;
                // For example, a page width of 1024 with App.MaxWidth 600 gives 512 - 300 + 15 =
                // 227 on each side. The bottom padding takes up whatever height exceeds
                // App.MaxHeight.
                MainPanel.Padding = new Thickness(sidePadding, 30, sidePadding,
                    Application.Current.MainPage.Height - App.MaxHeight);
            }
        }
    }
}
