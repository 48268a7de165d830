// Stand-in for Xamarin.Forms.GoogleMaps.Bindings: the shared part of the three *ToCommandBehavior classes.
using System;
using System.Windows.Input;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the event args of one map event when CanExecute allows it. It runs
    /// synchronously, so a Handled flag set by the command reaches the map.
    /// </summary>
    public abstract class MapEventToCommandBehavior : Behavior<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MapEventToCommandBehavior));

        private readonly MapLink _link;

        protected MapEventToCommandBehavior()
        {
            _link = new MapLink(this);
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Subscribes (true) or unsubscribes (false) OnMapEvent to the map's event.
        /// </summary>
        protected abstract void Listen(Map map, bool listen);

        protected void OnMapEvent(object sender, EventArgs e)
        {
            if (Command?.CanExecute(e) == true)
            {
                Command.Execute(e);
            }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            Listen(bindable, true);
            _link.Attach(bindable);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            Listen(bindable, false);
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }
    }
}
