/*
 * Names the glyphs that StyleGlyphSet can size, draw as arrow bitmaps or build as window-button
 * icons; None has no glyph.
 */
namespace C1.Win.Ribbon
{
    internal enum StyleGlyph
    {
        None,
        CloseButton,
        HelpButton,
        MaximizeButton,
        MinimizeButton,
        RestoreDownButton,
        SmallArrowLeft,
        SmallArrowRight
    }
}
