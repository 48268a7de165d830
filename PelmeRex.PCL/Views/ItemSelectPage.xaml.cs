namespace PelmeRex.PCL.Views
{
    public partial class ItemSelectPage
    {
        public ItemSelectPage()
        {
            // Builds the XAML list, whose bindings resolve against the Prism-wired view model.
            InitializeComponent();
        }
    }
}
