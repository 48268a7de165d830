// Stand-in for Android.Runtime.JNIEnv and JValue (Mono.Android): handles name managed objects, calls reach them by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Android.Runtime
{
    public struct JValue
    {
        internal readonly IntPtr Handle;

        public JValue(IntPtr handle) => Handle = handle;
    }

    /// <summary>
    /// Java peers are held weakly, arrays and classes until DeleteLocalRef. A method id names a Java
    /// method of a class; calling it invokes the managed method of that name (case aside) with as many
    /// parameters, so "load" reaches KeyStore.Load.
    /// </summary>
    public static class JNIEnv
    {
        private static readonly Dictionary<IntPtr, object> Refs = new Dictionary<IntPtr, object>();
        private static readonly List<(Type Type, string Name, string Signature)> Methods = new List<(Type, string, string)>();
        private static long _lastHandle;

        internal static IntPtr Register(object target, bool strong)
        {
            lock (Refs)
            {
                var handle = new IntPtr(_lastHandle += 8);
                Refs[handle] = strong ? target : new WeakReference(target);
                return handle;
            }
        }

        private static object Resolve(IntPtr handle)
        {
            lock (Refs)
                return !Refs.TryGetValue(handle, out var target) ? null : target is WeakReference weak ? weak.Target : target;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            var method = (((Java.Lang.Class)Resolve(kls)).Type, name, signature);
            lock (Methods)
            {
                if (!Methods.Contains(method))
                    Methods.Add(method);
                return new IntPtr(Methods.IndexOf(method) + 1);
            }
        }

        public static IntPtr NewArray(char[] array) => Register(array.Clone(), true);

        public static void CopyArray(IntPtr src, char[] dest) => Array.Copy((char[])Resolve(src), dest, dest.Length);

        /// <summary>IntPtr.Zero and unknown handles are ignored.</summary>
        public static void DeleteLocalRef(IntPtr jobject)
        {
            lock (Refs)
                Refs.Remove(jobject);
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue[] parms)
        {
            var method = Methods[(int)jmethod - 1];
            var managed = method.Type.GetMethods().First(m =>
                string.Equals(m.Name, method.Name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == parms.Length);
            try
            {
                managed.Invoke(Resolve(jobject), parms.Select(p => Resolve(p.Handle)).ToArray());
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
