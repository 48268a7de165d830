using System;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    /// <summary>
    /// A TimePicker whose NullableTime can be empty; a renderer shows Placeholder while it is null.
    /// NullableTime and Time are kept in sync both ways.
    /// </summary>
    public class ExtendedTimePicker : TimePicker
    {
        public static readonly BindableProperty NullableTimeProperty = BindableProperty.Create(nameof(NullableTime), typeof(TimeSpan?), typeof(ExtendedTimePicker), null, BindingMode.TwoWay, propertyChanged: OnNullableTimeChanged);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ExtendedTimePicker), string.Empty);

        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(ExtendedTimePicker), true);

        public TimeSpan? NullableTime
        {
            get => (TimeSpan?)GetValue(NullableTimeProperty);
            set => SetValue(NullableTimeProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public ExtendedTimePicker()
        {
            Unfocused += OnUnfocused;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == TimeProperty.PropertyName && NullableTime != Time)
            {
                NullableTime = Time;
            }
        }

        private static void OnNullableTimeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (ExtendedTimePicker)bindable;
            if (newValue is TimeSpan time && picker.Time != time)
            {
                picker.Time = time;
            }
        }

        /// <summary>
        /// Picking the time the picker already holds raises no Time change, so an empty picker takes
        /// its Time when the dialog closes.
        /// </summary>
        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            if (!NullableTime.HasValue)
            {
                NullableTime = Time;
            }
        }
    }
}
