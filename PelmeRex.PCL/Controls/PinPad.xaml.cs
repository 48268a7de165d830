/*
 * Turns taps on a keypad into integer codes passed to a bindable command. Digit buttons send the
 * number parsed from their text, while the touch and delete handlers send the fixed codes 10 and
 * 11. All three routes go through HandleClick, which checks the command before running it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinPad : ContentView
    {
        #region Fields

        /// <summary>
        /// OneWay with a null default, so nothing is sent until a view model binds a command.
        /// </summary>
        public static BindableProperty NumberClickedCommandProperty = BindableProperty.Create(nameof(NumberClickedCommand), typeof(ICommand), typeof(PinPad), null, BindingMode.OneWay);

        #endregion

        #region Properties

        public ICommand NumberClickedCommand
        {
            get => (ICommand)GetValue(NumberClickedCommandProperty);
            set
            {
                if (Equals(NumberClickedCommand, value)) return;
                SetValue(NumberClickedCommandProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructors

        public PinPad()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        void Button_OnClicked(object sender, EventArgs e)
        {
            // The tapped button's Text must parse as an integer, for example "7" gives 7.
            int number = int.Parse((sender as Button).Text);
            HandleClick(number);
        }

        void HandleClick(int number)
        {
            // With no command bound, taps are silently ignored; CanExecute lets the bound command
            // refuse a code before Execute runs.
            if (NumberClickedCommand != null)
            {
                if (NumberClickedCommand.CanExecute(number))
                {
                    NumberClickedCommand.Execute(number);
                }
            }
        }

        void TouchIdTapped(object sender, EventArgs e)
        {
            HandleClick(10);
        }

        void DeleteTapped(object sender, EventArgs e)
        {
            HandleClick(11);
        }

        #endregion
    }
}
