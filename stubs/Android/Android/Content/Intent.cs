// Stand-in for Android.Content.Intent (Mono.Android): an explicit intent naming the activity to start.
using System;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal Type Component { get; }
    }
}
