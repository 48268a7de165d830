namespace PelmeRex.PCL.BaseClasses
{
    /// <summary>
    /// Interface for page navigation.
    /// </summary>
    public interface IPageNavigationAware
    {
        /// <summary>
        /// Called when page appears.
        /// </summary>
        void OnAppearing();
        /// <summary>
        /// Called when page disappears.
        /// </summary>
        void OnDisappearing();
    }
}
