// Stand-in for Plugin.Messaging: only the members PelmeRex calls.
using Plugins.Device;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new PhoneMessaging();
    }

    internal class PhoneMessaging : IMessaging, ISmsTask, IEmailTask
    {
        public ISmsTask SmsMessenger => this;

        public IEmailTask EmailMessenger => this;

        /// <summary>
        /// Always true in this stub, while the plugin checks whether the device can send.
        /// </summary>
        public bool CanSendSms => true;

        public bool CanSendEmail => true;

        public void SendSms(string recipient = null, string message = null) =>
            Phone.Show($"SMS verstuurd naar {recipient}: {message}");

        public void SendEmail(string to, string subject, string message) =>
            Phone.Show($"E-mail verstuurd naar {to}: {subject}\n{message}");
    }
}
