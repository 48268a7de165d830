using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    /// <summary>
    /// One option of a SegmentedControl; its Text is the value SelectedValue takes when the option is chosen.
    /// </summary>
    public class SegmentedControlOption : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SegmentedControlOption), string.Empty);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
