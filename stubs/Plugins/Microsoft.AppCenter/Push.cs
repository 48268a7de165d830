// Stand-in for Microsoft.AppCenter.Push: only the members PelmeRex calls.
using System;

namespace Microsoft.AppCenter.Push
{
    /// <summary>No push service: the event is only raised through <see cref="Raise"/>.</summary>
    public static class Push
    {
        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        internal static void Raise(PushNotificationReceivedEventArgs args) => PushNotificationReceived?.Invoke(null, args);
    }
}
