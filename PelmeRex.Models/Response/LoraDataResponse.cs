/*
 * Pairs two LocationResponse values: ExactLocation and GSMLocation.
 */
namespace PelmeRex.Models.Response
{
    public class LoraDataResponse
    {
        public LocationResponse ExactLocation { get; set; }

        public LocationResponse GSMLocation { get; set; }
    }
}
