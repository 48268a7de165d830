/*
 * Request body that switches the personal tracker on or off.
 */
namespace PelmeRex.Models.Request
{
    public class SetPersonalTrackerStatusRequest
    {
        public bool IsEnabled { get; set; }
    }
}
