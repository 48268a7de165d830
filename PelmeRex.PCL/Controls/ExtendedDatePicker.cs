using System;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    /// <summary>
    /// A DatePicker whose NullableDate can be empty; a renderer shows Placeholder while it is null.
    /// NullableDate and Date are kept in sync both ways.
    /// </summary>
    public class ExtendedDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(ExtendedDatePicker), null, BindingMode.TwoWay, propertyChanged: OnNullableDateChanged);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ExtendedDatePicker), string.Empty);

        public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create(nameof(PlaceholderTextColor), typeof(Color), typeof(ExtendedDatePicker), Color.Default);

        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(ExtendedDatePicker), true);

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Color PlaceholderTextColor
        {
            get => (Color)GetValue(PlaceholderTextColorProperty);
            set => SetValue(PlaceholderTextColorProperty, value);
        }

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public ExtendedDatePicker()
        {
            Unfocused += OnUnfocused;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Date drops the time of day, so a NullableDate on the same day keeps its time.
            if (propertyName == DateProperty.PropertyName && NullableDate?.Date != Date)
            {
                NullableDate = Date;
            }
        }

        private static void OnNullableDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (ExtendedDatePicker)bindable;
            if (newValue is DateTime date && picker.Date != date.Date)
            {
                picker.Date = date;
            }
        }

        /// <summary>
        /// Picking the date the picker already holds raises no Date change, so an empty picker takes
        /// its Date when the dialog closes.
        /// </summary>
        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            if (!NullableDate.HasValue)
            {
                NullableDate = Date;
            }
        }
    }
}
