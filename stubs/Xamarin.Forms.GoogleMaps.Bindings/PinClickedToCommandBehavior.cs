// Stand-in for Xamarin.Forms.GoogleMaps.Bindings PinClickedToCommandBehavior: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the event args of each Map.PinClicked.
    /// </summary>
    public class PinClickedToCommandBehavior : MapEventToCommandBehavior
    {
        protected override void Listen(Map map, bool listen)
        {
            if (listen)
            {
                map.PinClicked += OnMapEvent;
            }
            else
            {
                map.PinClicked -= OnMapEvent;
            }
        }
    }
}
