/*
 * Code-behind for a XAML page whose constructor only builds the markup-declared components.
 */
namespace PelmeRex.PCL.Views
{
    public partial class ItemSelectPage
    {
        public ItemSelectPage()
        {
            InitializeComponent();
        }
    }
}
