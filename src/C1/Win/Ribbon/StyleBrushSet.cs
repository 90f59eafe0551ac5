/*
 * Maps StyleBrush keys to fixed fill colors and hands out brush providers for them. GetBrush
 * builds a solid provider the first time a key is requested and reuses it afterwards. Align can
 * instead return a fresh gradient that runs from the key's color to a lighter shade of it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    internal class StyleBrushSet
    {
        private readonly Dictionary<StyleBrush, Color> _colors;
        private readonly Dictionary<StyleBrush, IBrushProvider> _brushes = new Dictionary<StyleBrush, IBrushProvider>();

        public StyleBrushSet()
        {
            // None has no entry. The close-button colors are the same with and without colorizing,
            // and the app-menu button colors equal the form button colors.
            _colors = new Dictionary<StyleBrush, Color>
            {
                [StyleBrush.Hot] = Color.FromArgb(229, 241, 251),
                [StyleBrush.Pressed] = Color.FromArgb(204, 228, 247),
                [StyleBrush.FormHotButton] = Color.FromArgb(229, 229, 229),
                [StyleBrush.FormHotButtonColorized] = Color.FromArgb(70, 140, 210),
                [StyleBrush.FormPressedButton] = Color.FromArgb(204, 204, 204),
                [StyleBrush.FormHotCloseButton] = Color.FromArgb(232, 17, 35),
                [StyleBrush.FormHotCloseButtonColorized] = Color.FromArgb(232, 17, 35),
                [StyleBrush.FormPressedCloseButton] = Color.FromArgb(241, 112, 122),
                [StyleBrush.FormAppMenuHotButton] = Color.FromArgb(229, 229, 229),
                [StyleBrush.FormAppMenuPressedButton] = Color.FromArgb(204, 204, 204),
                [StyleBrush.TabGroup_Blue] = Color.FromArgb(204, 226, 244),
                [StyleBrush.TabGroup_Cyan] = Color.FromArgb(204, 235, 242),
                [StyleBrush.TabGroup_Green] = Color.FromArgb(207, 229, 207),
                [StyleBrush.TabGroup_Orange] = Color.FromArgb(244, 220, 207),
                [StyleBrush.TabGroup_Red] = Color.FromArgb(246, 214, 215),
                [StyleBrush.TabGroup_Violet] = Color.FromArgb(231, 224, 241),
                [StyleBrush.TabGroup_Yellow] = Color.FromArgb(250, 238, 204)
            };
        }

        public IBrushProvider GetBrush(StyleBrush b)
        {
            IBrushProvider p;
            Color c;
            // Only keys that have a color are cached. For None or any other key without a color, p
            // stays null, null is returned and nothing is stored.
            if (!_brushes.TryGetValue(b, out p) && _colors.TryGetValue(b, out c))
            {
                p = new SolidBrushProvider(c);
                _brushes[b] = p;
            }
            return p;
        }

        public IBrushProvider Align(StyleBrush b, bool align)
        {
            Color c;
            // With align false or no color, this falls back to the cached solid provider.
            // Otherwise a new gradient provider is built on every call and is not cached.
            if (!align || !_colors.TryGetValue(b, out c))
                return GetBrush(b);
            return new GradientBrushProvider(c, ControlPaint.Light(c));
        }
    }
}
