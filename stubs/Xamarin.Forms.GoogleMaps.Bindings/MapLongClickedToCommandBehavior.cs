// Stand-in for Xamarin.Forms.GoogleMaps.Bindings MapLongClickedToCommandBehavior: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Runs Command with the event args of each Map.MapLongClicked.
    /// </summary>
    public class MapLongClickedToCommandBehavior : MapEventToCommandBehavior
    {
        protected override void Listen(Map map, bool listen)
        {
            if (listen)
            {
                map.MapLongClicked += OnMapEvent;
            }
            else
            {
                map.MapLongClicked -= OnMapEvent;
            }
        }
    }
}
