// Stand-in for Xamarin.Forms.GoogleMaps.Bindings PinDragEndToCommandBehavior: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the event args of each Map.PinDragEnd.
    /// </summary>
    public class PinDragEndToCommandBehavior : MapEventToCommandBehavior
    {
        protected override void Listen(Map map, bool listen)
        {
            if (listen)
            {
                map.PinDragEnd += OnMapEvent;
            }
            else
            {
                map.PinDragEnd -= OnMapEvent;
            }
        }
    }
}
