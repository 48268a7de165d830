// Stand-in for Plugin.Messaging: only the members PelmeRex calls.
namespace Plugin.Messaging
{
    public interface ISmsTask
    {
        bool CanSendSms { get; }

        void SendSms(string recipient = null, string message = null);
    }
}
