/*
 * Slides a panel up from below the page and back down, driven by two bindable properties. Setting
 * DefaultHeight parks the panel hidden at that offset. Setting IsSlideOpen to true shows it and
 * animates it up so DefaultHeight units remain above the page's bottom edge. Setting it to false
 * animates it past the bottom and hides it. Both animations take 250 ms and read the current main
 * page's height on each change.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideView : ContentView
    {
        #region Fields

        /// <summary>
        /// TwoWay by default; every change runs DefaultHeightChanged, which resets the panel to
        /// hidden.
        /// </summary>
        public static readonly BindableProperty DefaultHeightProperty = BindableProperty.Create(nameof(DefaultHeight), typeof(double), typeof(SlideView), defaultValue: 0.0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: DefaultHeightChanged);
        /// <summary>
        /// TwoWay by default; each change starts a slide through SlideOpenClose.
        /// </summary>
        public static readonly BindableProperty IsSlideOpenProperty = BindableProperty.Create(nameof(IsSlideOpen), typeof(bool), typeof(SlideView), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: SlideOpenClose);

        #endregion

        #region Properties

        public double DefaultHeight
        {
            get => (double)GetValue(DefaultHeightProperty);
            set
            {
                if (DefaultHeight == value) return;
                SetValue(DefaultHeightProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsSlideOpen
        {
            get => (bool)GetValue(IsSlideOpenProperty);
            set
            {
                if (IsSlideOpen == value) return;
                SetValue(IsSlideOpenProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        public SlideView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private static void DefaultHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as SlideView;
            if (view == null) return;
            // Hidden first so moving to the new offset is not seen; only IsSlideOpen makes it
            // visible again.
            view.IsVisible = false;
            view.TranslationY = (double)newValue;
        }

        private static async void SlideOpenClose(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as SlideView;
            if (view == null) return;

            if ((bool)newValue)
            {
                view.IsVisible = true;
                // Target offset is page height minus DefaultHeight, e.g. 800 - 300 = 500.
                await view.TranslateTo(0, Application.Current.MainPage.Height - view.DefaultHeight, 250, Easing.SinOut);
                newValue = false;
            }
            else
            {
                // Moving by the full page height pushes the panel below the visible area before it
                // is hidden.
                await view.TranslateTo(0, Application.Current.MainPage.Height, 250, Easing.SinIn);
                // Runs only after the 250 ms slide ends, so the closing animation stays visible.
                view.IsVisible = false;
                newValue = true;
            }
        }

        #endregion
    }
}
