// Stand-in for Xamarin.Forms.GoogleMaps.Bindings PinDragEndToCommandBehavior: only the members PelmeRex calls.
using System.Windows.Input;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the PinDragEventArgs of each Map.PinDragEnd when CanExecute allows it.
    /// </summary>
    public class PinDragEndToCommandBehavior : Behavior<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PinDragEndToCommandBehavior));

        private readonly MapLink _link;

        public PinDragEndToCommandBehavior()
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
            bindable.PinDragEnd += OnPinDragEnd;
            _link.Attach(bindable);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.PinDragEnd -= OnPinDragEnd;
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }

        private void OnPinDragEnd(object sender, PinDragEventArgs e)
        {
            if (Command?.CanExecute(e) == true)
            {
                Command.Execute(e);
            }
        }
    }
}
