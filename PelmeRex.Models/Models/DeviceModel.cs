/*
 * A device reduced to its string id and its name.
 */
namespace PelmeRex.Models.Models
{
    public class DeviceModel
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
