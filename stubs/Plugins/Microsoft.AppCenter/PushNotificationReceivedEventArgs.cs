// Stand-in for Microsoft.AppCenter.Push: only the members PelmeRex calls.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Push
{
    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public IDictionary<string, string> CustomData { get; set; }
    }
}
