// Stand-in for the C1.Framework element library: a vertical two-colour gradient background.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Framework
{
    public class GradientBrushProvider : IBrushProvider
    {
        private readonly Color top;
        private readonly Color bottom;

        public GradientBrushProvider(Color top, Color bottom)
        {
            this.top = top;
            this.bottom = bottom;
        }

        public Brush GetBrush(Rectangle bounds)
        {
            // A gradient over an empty rectangle throws, so the band is at least one pixel.
            var r = new Rectangle(bounds.X, bounds.Y, Math.Max(1, bounds.Width), Math.Max(1, bounds.Height));
            return new LinearGradientBrush(r, top, bottom, LinearGradientMode.Vertical);
        }
    }
}
