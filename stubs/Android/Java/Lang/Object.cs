// Stand-in for Java.Lang.Object and Java.Lang.Class (Mono.Android): a managed peer with a JNI-like handle.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>A peer gets a non-zero Handle on first use, which JNIEnv resolves back to it.</summary>
    public class Object : IJavaObject
    {
        private protected IntPtr _handle;

        public IntPtr Handle => _handle != IntPtr.Zero ? _handle : (_handle = JNIEnv.Register(this, false));

        public Class Class => Class.Of(GetType());

        public void Dispose()
        {
            JNIEnv.DeleteLocalRef(_handle);
            _handle = IntPtr.Zero;
        }
    }

    public sealed class Class : Object
    {
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Class> Classes =
            new System.Collections.Concurrent.ConcurrentDictionary<Type, Class>();

        private Class(Type type)
        {
            Type = type;
            _handle = JNIEnv.Register(this, true);
        }

        internal Type Type { get; }

        internal static Class Of(Type type) => Classes.GetOrAdd(type, t => new Class(t));
    }
}
