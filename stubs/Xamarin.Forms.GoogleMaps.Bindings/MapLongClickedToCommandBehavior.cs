// Stand-in for Xamarin.Forms.GoogleMaps.Bindings MapLongClickedToCommandBehavior: only the members PelmeRex calls.
using System.Windows.Input;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the MapLongClickedEventArgs of each Map.MapLongClicked when CanExecute allows it.
    /// </summary>
    public class MapLongClickedToCommandBehavior : Behavior<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MapLongClickedToCommandBehavior));

        private readonly MapLink _link;

        public MapLongClickedToCommandBehavior()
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
            bindable.MapLongClicked += OnMapLongClicked;
            _link.Attach(bindable);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.MapLongClicked -= OnMapLongClicked;
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }

        private void OnMapLongClicked(object sender, MapLongClickedEventArgs e)
        {
            if (Command?.CanExecute(e) == true)
            {
                Command.Execute(e);
            }
        }
    }
}
