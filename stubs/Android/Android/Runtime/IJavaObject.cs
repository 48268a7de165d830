// Stand-in for Android.Runtime.IJavaObject, Extensions.JavaCast and ResourceIdManager (Mono.Android).
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class Extensions
    {
        /// <summary>A peer already is every interface it implements; anything else throws InvalidCastException.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return (TResult)instance;
        }
    }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids are fixed at compile time here, so there is nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
