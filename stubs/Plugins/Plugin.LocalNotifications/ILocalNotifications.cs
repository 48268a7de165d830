// Stand-in for Plugin.LocalNotifications: only the members PelmeRex calls.
namespace Plugin.LocalNotifications.Abstractions
{
    public interface ILocalNotifications
    {
        /// <summary>Shows a notification now.</summary>
        void Show(string title, string body, int id = 0);
    }
}
