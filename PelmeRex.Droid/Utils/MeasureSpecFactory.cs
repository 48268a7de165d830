/*
 * Reads and builds Android measure specs, where the top two bits hold the mode and the lower
 * thirty the size.
 */
using Android.Views;

namespace PelmeRex.Droid.Utils
{
    static class MeasureSpecFactory
    {
        public static int GetSize(int measureSpec)
        {
            const int modeMask = 3 << 30;
            const int sizeMask = ~modeMask;
            return measureSpec & sizeMask;
        }

        public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
        {
            return (size + (int)mode);
        }
    }
}
