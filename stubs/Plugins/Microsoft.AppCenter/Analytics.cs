// Stand-in for Microsoft.AppCenter.Analytics: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>Events are dropped; never throws.</summary>
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}
