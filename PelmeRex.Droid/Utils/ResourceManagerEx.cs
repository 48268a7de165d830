/*
 * Looks up an integer resource ID by file name: "img/logo.png" becomes "logo", matched against a
 * public field of the given type, with 0 when none matches.
 */
using System.Linq;
using System.Reflection;
using System;

namespace PelmeRex.Droid.Utils
{
    static class ResourceManagerEx
    {
        internal static int IdFromTitle(string title, Type type)
        {
            var simpleName = System.IO.Path.GetFileNameWithoutExtension(title);
            return GetId(type, simpleName);
        }

        static int GetId(Type type, string propertyName)
        {
            var Field = type.GetFields().Select(p => p).FirstOrDefault(p => p.Name == propertyName);

            return Field != null ? (int)Field.GetValue(type) : 0;
        }
    }
}
