// Stand-in for Android.Widget.TextView (Mono.Android).
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        /// <summary>
        /// Starts null in this stub, unlike Android, where a new TextView's text is empty.
        /// </summary>
        public string Text { get; set; }

        public Typeface Typeface { get; set; }
    }
}
