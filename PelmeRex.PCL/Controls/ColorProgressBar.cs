/*
 * Adds a bindable bar colour, Violet unless set, to the Xamarin.Forms progress bar. This class
 * only stores the value and draws nothing with it.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    public class ColorProgressBar : ProgressBar
    {
        /// <summary>
        /// Defaults to Violet when no colour is set.
        /// </summary>
        public static BindableProperty BarColorProperty = BindableProperty.Create(nameof(BarColor),typeof(Color),typeof(ColorProgressBar),Color.Violet);

        public Color BarColor
        {
            get => (Color) GetValue(BarColorProperty);
            set
            {
                // Assigning the colour already set returns early, so no change notification is
                // raised for an equal value.
                if (EqualityComparer<Color>.Default.Equals(BarColor, value))
                {
                    return;
                }

                SetValue(BarColorProperty, value);
                OnPropertyChanged(nameof(BarColor));
            }
        }
    }
}
