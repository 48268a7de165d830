using System;

namespace PelmeRex.PCL.DependencyServices
{
    /// <summary>
    /// Dialog interface.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Shows the progress dialog.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="cancelAction">Cancel action.</param>
        void ShowProgressDialog(string message, Action cancelAction = null);
        /// <summary>
        /// Hides the progress dialog.
        /// </summary>
        void HideProgressDialog();
    }
}
