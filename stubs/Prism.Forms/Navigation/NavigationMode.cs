// Stand-in for Prism's NavigationMode (Prism.Forms): only the members PelmeRex calls.
namespace Prism.Navigation
{
    /// <summary>
    /// Value of the "__NavigationMode" parameter every callback receives.
    /// </summary>
    public enum NavigationMode
    {
        Back,
        New
    }
}
