using System.Collections.Generic;
using Android.Graphics;
using Android.Widget;

namespace PelmeRex.Droid.Helpers
{
    /// <summary>
    /// Gives text views the fonts bundled in Assets/Fonts. Each font is loaded once, because every
    /// Typeface.CreateFromAsset call keeps its own copy in memory. Used on the main thread only.
    /// </summary>
    public class FontManager
    {
        #region Fields

        private readonly Dictionary<string, Typeface> _fonts = new Dictionary<string, Typeface>();

        #endregion

        #region Properties

        public static FontManager Current { get; } = new FontManager();

        #endregion

        #region Methods

        private FontManager()
        {
        }

        /// <summary>
        /// fontName is the file name without extension, e.g. "OpenSans-Regular".
        /// </summary>
        public void ChangeFont(TextView view, string fontName)
        {
            if (!_fonts.TryGetValue(fontName, out var typeface))
            {
                typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, $"Fonts/{fontName}.ttf");
                _fonts[fontName] = typeface;
            }
            view.Typeface = typeface;
        }

        #endregion
    }
}
