/*
 * Produces glyph images for the ribbon: small arrow bitmaps painted pixel by pixel in a given
 * color and cached, and vector window-button icons built from graphics paths. GetSize gives each
 * glyph's size. GetColored uses that size for its bitmap, and the 10 by 10 box that CreateIcon
 * draws in matches it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Framework;

namespace C1.Win.Ribbon
{
    internal class StyleGlyphSet
    {
        /// <summary>
        /// The key is the glyph, the color as an ARGB integer and the right-to-left flag, so each
        /// arrow is drawn once per color and direction and then kept as long as the set lives.
        /// </summary>
        private readonly Dictionary<(StyleGlyph, int, bool), Image> _images = new Dictionary<(StyleGlyph, int, bool), Image>();

        public Image GetColored(StyleGlyph g, Color c, bool rtl)
        {
            // Only the two small arrows are drawn; every other glyph returns null and nothing is
            // cached for it.
            if (g != StyleGlyph.SmallArrowLeft && g != StyleGlyph.SmallArrowRight)
                return null;
            var key = (g, c.ToArgb(), rtl);
            Image image;
            if (!_images.TryGetValue(key, out image))
            {
                var size = GetSize(g);
                var bmp = new Bitmap(size.Width, size.Height);
                // Right-to-left reverses the direction: SmallArrowLeft with rtl true points right,
                // and SmallArrowRight with rtl true points left.
                bool left = (g == StyleGlyph.SmallArrowLeft) != rtl;
                // Column i of the triangle spans rows i..6-i, from the base to the tip.
                for (int i = 0; i < 4; i++)
                {
                    for (int j = i; j <= 6 - i; j++)
                    {
                        // For a left arrow, column i=0 is drawn at x=3 over rows 0 to 6, and i=3
                        // at x=0 over row 3 only, so the tip is at x=0. A right arrow mirrors this
                        // with x=i.
                        bmp.SetPixel(left ? 3 - i : i, j, c);
                    }
                }
                image = bmp;
                _images[key] = image;
            }
            return image;
        }

        public Size GetSize(StyleGlyph g)
        {
            switch (g)
            {
                case StyleGlyph.SmallArrowLeft:
                case StyleGlyph.SmallArrowRight:
                    return new Size(4, 7);
                case StyleGlyph.HelpButton:
                case StyleGlyph.MinimizeButton:
                case StyleGlyph.MaximizeButton:
                case StyleGlyph.RestoreDownButton:
                case StyleGlyph.CloseButton:
                    return new Size(10, 10);
                default:
                    return Size.Empty;
            }
        }

        public object CreateIcon(StyleGlyph g)
        {
            var path = new GraphicsPath();
            switch (g)
            {
                case StyleGlyph.MinimizeButton:
                    path.AddLine(0f, 5f, 10f, 5f);
                    break;
                case StyleGlyph.MaximizeButton:
                    path.AddRectangle(new RectangleF(0.5f, 0.5f, 9f, 9f));
                    break;
                case StyleGlyph.RestoreDownButton:
                    path.AddRectangle(new RectangleF(0.5f, 2.5f, 7f, 7f));
                    path.StartFigure();
                    path.AddLines(new[] { new PointF(2.5f, 2.5f), new PointF(2.5f, 0.5f), new PointF(9.5f, 0.5f), new PointF(9.5f, 7.5f), new PointF(7.5f, 7.5f) });
                    break;
                case StyleGlyph.CloseButton:
                    path.AddLine(0.5f, 0.5f, 9.5f, 9.5f);
                    // StartFigure begins a new figure, so the second stroke of the cross is not
                    // joined to the end of the first.
                    path.StartFigure();
                    path.AddLine(9.5f, 0.5f, 0.5f, 9.5f);
                    break;
                case StyleGlyph.HelpButton:
                    path.AddArc(2.5f, 0.5f, 5f, 5f, 180f, 270f);
                    path.AddLine(5f, 5.5f, 5f, 7f);
                    path.StartFigure();
                    path.AddLine(5f, 8.5f, 5f, 9.5f);
                    break;
                default:
                    // Glyphs without a vector shape, including the arrows and None, return null,
                    // and the unused path is disposed because no icon takes it.
                    path.Dispose();
                    return null;
            }
            // The path goes to the icon together with a 10 by 10 size, the same size GetSize
            // reports for window buttons.
            return new C1PathIcon(path, new Size(10, 10));
        }
    }
}
