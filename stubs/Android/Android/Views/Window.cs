// Stand-in for Android.Views.Window, IWindowManager, Display and the view enums (Mono.Android).
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    /// <summary>A dialog's window; the screen draws dialogs its own way, so the settings are not kept.</summary>
    public class Window : Java.Lang.Object
    {
        public void SetLayout(int width, int height)
        {
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>The stand-in phone is held upright.</summary>
    public class Display : Java.Lang.Object
    {
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000)
    }
}
