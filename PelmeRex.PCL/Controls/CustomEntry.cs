/*
 * Extends Entry so that pressing return runs a bindable command. The constructor subscribes to
 * Completed, and the handler passes the event on to CompletedCommand.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    public class CustomEntry : Entry
    {
        #region Properties

        public static readonly BindableProperty CompletedCommandProperty = BindableProperty.Create(nameof(CompletedCommand),typeof(ICommand),typeof(CustomEntry),null,BindingMode.OneWay);

        public ICommand CompletedCommand
        {
            get => (ICommand)GetValue(CompletedCommandProperty);
            set
            {
                if (Equals(CompletedCommand, value))
                {
                    return;
                }

                SetValue(CompletedCommandProperty, value);
                OnPropertyChanged(nameof(CompletedCommand));
            }
        }
        #endregion

        #region Constructors

        public CustomEntry()
        {
            // Subscribed once per instance in the constructor and not removed anywhere in this
            // class.
            Completed += OnCompleted;
        }
        #endregion

        #region Event handlers

        private void OnCompleted(object sender, System.EventArgs eventArgs)
        {
            // With no command bound this does nothing. The command gets null as its parameter for
            // both CanExecute and Execute, so it cannot receive the entered text through the
            // parameter.
            if (CompletedCommand != null && CompletedCommand.CanExecute(null))
            {
                CompletedCommand.Execute(null);    
            }
        }
        #endregion
    }
}
