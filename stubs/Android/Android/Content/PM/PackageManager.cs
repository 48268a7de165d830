// Stand-in for Android.Content.PM.PackageManager, PackageInfo, PackageInfoFlags and ConfigChanges (Mono.Android).
using System;
using Android.OS;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The version comes from the app's AndroidManifest.xml.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = AndroidOS.Manifest;
            // An unknown package throws a plain Java.Lang.Exception here, and the flags are
            // ignored; Android throws PackageManager.NameNotFoundException.
            if (packageName != manifest.PackageName)
                throw new Java.Lang.Exception("NameNotFoundException: " + packageName);
            return new PackageInfo { VersionName = manifest.VersionName, VersionCode = manifest.VersionCode };
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
