/*
 * Holds the fixed color for each StyleColor key and turns those colors into GDI+ brushes or brush
 * providers for painting the ribbon. The indexer is the single lookup, and keys with no entry read
 * as Color.Empty. GetBrush caches one SolidBrush per key for the life of the set, while
 * GetBrushProvider makes a new provider on each call.
 */
using System.Collections.Generic;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    internal class StyleColorSet
    {
        /// <summary>
        /// Filled only in the constructor and not changed afterwards, so brushes cached in _brushes
        /// always match their colors.
        /// </summary>
        private readonly Dictionary<StyleColor, Color> _colors;
        /// <summary>
        /// GetBrush creates these lazily, one per key, and every caller receives the same instance,
        /// so callers must not dispose them.
        /// </summary>
        private readonly Dictionary<StyleColor, Brush> _brushes = new Dictionary<StyleColor, Brush>();

        /// <summary>
        /// Several keys share values: HotTabText equals SelectedTabText, ArrowButton equals
        /// ScrollArrow, the form and app-menu glyph states match pairwise, and each tab color has a
        /// line color, a text color and a darker hot text color.
        /// </summary>
        public StyleColorSet()
        {
            // TabSelection is left unset: a selected tab keeps the ribbon background.
            _colors = new Dictionary<StyleColor, Color>
            {
                [StyleColor.RibbonBack] = Color.FromArgb(248, 248, 248),
                [StyleColor.GroupBorder] = Color.FromArgb(218, 218, 218),
                [StyleColor.GroupCaptionText] = Color.FromArgb(96, 96, 96),
                [StyleColor.KeyTipBack] = Color.FromArgb(255, 255, 231),
                [StyleColor.KeyTipBorder] = Color.FromArgb(118, 118, 118),
                [StyleColor.Text] = Color.FromArgb(38, 38, 38),
                [StyleColor.TabText] = Color.FromArgb(68, 68, 68),
                [StyleColor.HotTabText] = Color.FromArgb(0, 90, 158),
                [StyleColor.SelectedTabText] = Color.FromArgb(0, 90, 158),
                [StyleColor.HotSelectedTabText] = Color.FromArgb(0, 70, 130),
                [StyleColor.DisabledTabText] = Color.FromArgb(160, 160, 160),
                [StyleColor.TabCaptionBorder] = Color.FromArgb(0, 114, 198),
                [StyleColor.TabCaptionHotBorder] = Color.FromArgb(160, 160, 160),
                [StyleColor.TabSelection_Hot] = Color.FromArgb(235, 235, 235),
                [StyleColor.ButtonBoxBorder] = Color.FromArgb(200, 200, 200),
                [StyleColor.ButtonBoxHotBorder] = Color.FromArgb(98, 162, 228),
                [StyleColor.ArrowButton] = Color.FromArgb(96, 96, 96),
                [StyleColor.ArrowButtonHot] = Color.FromArgb(32, 32, 32),
                [StyleColor.ScrollArrow] = Color.FromArgb(96, 96, 96),
                [StyleColor.ScrollArrowHot] = Color.FromArgb(32, 32, 32),
                [StyleColor.FormActiveGlyph] = Color.FromArgb(32, 32, 32),
                [StyleColor.FormInactiveGlyph] = Color.FromArgb(128, 128, 128),
                [StyleColor.FormDisabledGlyph] = Color.FromArgb(190, 190, 190),
                [StyleColor.FormHotGlyph] = Color.FromArgb(0, 0, 0),
                [StyleColor.FormHotGlyphColorized] = Color.FromArgb(255, 255, 255),
                [StyleColor.FormPressedGlyph] = Color.FromArgb(0, 0, 0),
                [StyleColor.FormHotCloseButton] = Color.FromArgb(255, 255, 255),
                [StyleColor.FormHotCloseButtonColorized] = Color.FromArgb(255, 255, 255),
                [StyleColor.FormPressedCloseButton] = Color.FromArgb(255, 255, 255),
                [StyleColor.FormActiveAppMenuGlyph] = Color.FromArgb(32, 32, 32),
                [StyleColor.FormInactiveAppMenuGlyph] = Color.FromArgb(128, 128, 128),
                [StyleColor.FormDisabledAppMenuGlyph] = Color.FromArgb(190, 190, 190),
                [StyleColor.FormAppMenuHotGlyph] = Color.FromArgb(0, 0, 0),
                [StyleColor.FormAppMenuPressedGlyph] = Color.FromArgb(0, 0, 0),
                [StyleColor.TabGroupLine_Blue] = Color.FromArgb(0, 114, 198),
                [StyleColor.TabGroupLine_Cyan] = Color.FromArgb(0, 153, 188),
                [StyleColor.TabGroupLine_Green] = Color.FromArgb(16, 124, 16),
                [StyleColor.TabGroupLine_Orange] = Color.FromArgb(202, 80, 16),
                [StyleColor.TabGroupLine_Red] = Color.FromArgb(209, 52, 56),
                [StyleColor.TabGroupLine_Violet] = Color.FromArgb(135, 100, 184),
                [StyleColor.TabGroupLine_Yellow] = Color.FromArgb(230, 170, 0),
                [StyleColor.BlueGroupTabText] = Color.FromArgb(0, 84, 153),
                [StyleColor.CyanGroupTabText] = Color.FromArgb(0, 110, 135),
                [StyleColor.GreenGroupTabText] = Color.FromArgb(16, 100, 16),
                [StyleColor.OrangeGroupTabText] = Color.FromArgb(170, 60, 10),
                [StyleColor.RedGroupTabText] = Color.FromArgb(170, 30, 35),
                [StyleColor.VioletGroupTabText] = Color.FromArgb(100, 70, 150),
                [StyleColor.YellowGroupTabText] = Color.FromArgb(150, 110, 0),
                [StyleColor.HotBlueGroupTabText] = Color.FromArgb(0, 60, 116),
                [StyleColor.HotCyanGroupTabText] = Color.FromArgb(0, 80, 100),
                [StyleColor.HotGreenGroupTabText] = Color.FromArgb(10, 70, 10),
                [StyleColor.HotOrangeGroupTabText] = Color.FromArgb(130, 45, 5),
                [StyleColor.HotRedGroupTabText] = Color.FromArgb(130, 20, 25),
                [StyleColor.HotVioletGroupTabText] = Color.FromArgb(75, 50, 120),
                [StyleColor.HotYellowGroupTabText] = Color.FromArgb(115, 85, 0)
            };
        }

        public Color this[StyleColor c]
        {
            get
            {
                Color color;
                // A missing key, such as the TabSelection key mentioned above, reads as
                // Color.Empty instead of throwing KeyNotFoundException.
                return _colors.TryGetValue(c, out color) ? color : Color.Empty;
            }
        }

        public Brush GetBrush(StyleColor c)
        {
            Brush b;
            // Every key gets a brush, even one with no color. A missing key is cached as a
            // SolidBrush of Color.Empty, whose ARGB value is 0, so it paints nothing visible.
            if (!_brushes.TryGetValue(c, out b))
            {
                b = new SolidBrush(this[c]);
                _brushes[c] = b;
            }
            return b;
        }

        public IBrushProvider GetBrushProvider(StyleColor c)
        {
            // Unlike GetBrush, nothing is cached here; each call returns a new provider built from
            // the indexer's color.
            return new SolidBrushProvider(this[c]);
        }
    }
}
