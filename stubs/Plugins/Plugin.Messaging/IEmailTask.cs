// Stand-in for Plugin.Messaging: only the members PelmeRex calls.
namespace Plugin.Messaging
{
    public interface IEmailTask
    {
        bool CanSendEmail { get; }

        void SendEmail(string to, string subject, string message);
    }
}
