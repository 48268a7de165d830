// Stand-in for Plugin.LocalNotifications: only the members PelmeRex calls.
using Plugin.LocalNotifications.Abstractions;
using Plugins.Device;

namespace Plugin.LocalNotifications
{
    public static class CrossLocalNotifications
    {
        public static ILocalNotifications Current { get; } = new PhoneNotifications();
    }

    internal class PhoneNotifications : ILocalNotifications
    {
        /// <summary>
        /// The id is ignored, and title and body only go to Phone.Show as text instead of a system
        /// notification.
        /// </summary>
        public void Show(string title, string body, int id = 0) => Phone.Show($"Melding: {title}\n{body}");
    }
}
