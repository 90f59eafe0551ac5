/*
 * Groups the colour, brush, glyph and constant sets of a ribbon theme. The constructor is
 * internal, and Light is one static instance shared by every ribbon that is built on it.
 */
using System.Drawing;

namespace C1.Win.Ribbon
{
    public class RibbonStyle
    {
        private static readonly RibbonStyle _light = new RibbonStyle();

        internal RibbonStyle()
        {
            ColorSet = new StyleColorSet();
            BrushSet = new StyleBrushSet();
            GlyphSet = new StyleGlyphSet();
            ConstSet = new StyleConstSet();
        }

        internal static RibbonStyle Light
        {
            get { return _light; }
        }

        internal StyleColorSet ColorSet { get; }
        internal StyleBrushSet BrushSet { get; }
        internal StyleGlyphSet GlyphSet { get; }
        internal StyleConstSet ConstSet { get; }

        // A colorized theme paints hot window buttons in its own colour; the light theme does not.
        internal bool Colorized => false;

        /// <summary>
        /// Returns the Text colour of ColorSet for whatever palette is passed in.
        /// </summary>
        internal Color GetForeColor(StyleImagePalette p)
        {
            return ColorSet[StyleColor.Text];
        }
    }
}
