/*
 * Holds the 16 by 16 pixel size for small ribbon images.
 */
using System.Drawing;

namespace C1.Win.Ribbon
{
    internal static class RibbonConst
    {
        internal static readonly Size Ribbon_SmallImageSize = new Size(16, 16);
    }
}
