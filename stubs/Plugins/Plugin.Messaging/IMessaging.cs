// Stand-in for Plugin.Messaging: only the members PelmeRex calls.
namespace Plugin.Messaging
{
    public interface IMessaging
    {
        ISmsTask SmsMessenger { get; }

        IEmailTask EmailMessenger { get; }
    }
}
