// Stand-in for Xamarin.Forms.GoogleMaps.Bindings PinClickedToCommandBehavior: only the members PelmeRex calls.
using System.Windows.Input;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the PinClickedEventArgs of each Map.PinClicked when CanExecute allows it.
    /// It runs synchronously, so Handled set by the command reaches the map.
    /// </summary>
    public class PinClickedToCommandBehavior : Behavior<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PinClickedToCommandBehavior));

        private readonly MapLink _link;

        public PinClickedToCommandBehavior()
        {
            _link = new MapLink(this);
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PinClicked += OnPinClicked;
            _link.Attach(bindable);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.PinClicked -= OnPinClicked;
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }

        private void OnPinClicked(object sender, PinClickedEventArgs e)
        {
            if (Command?.CanExecute(e) == true)
            {
                Command.Execute(e);
            }
        }
    }
}
