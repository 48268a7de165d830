using Xamarin.Forms;

namespace PelmeRex.PCL.BottomBar
{
    /// <summary>
    /// A TabbedPage shown as a bottom tab bar; FixedMode keeps every tab's title visible instead of
    /// only the selected one (applied by the platform renderer).
    /// </summary>
    public class BottomBarPage : TabbedPage
    {
        public static readonly BindableProperty FixedModeProperty = BindableProperty.Create(nameof(FixedMode), typeof(bool), typeof(BottomBarPage), false);

        public bool FixedMode
        {
            get => (bool)GetValue(FixedModeProperty);
            set => SetValue(FixedModeProperty, value);
        }
    }
}
