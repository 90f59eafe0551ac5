// Stand-in for the C1.Framework element library: a single-colour background.
using System.Drawing;

namespace C1.Framework
{
    public class SolidBrushProvider : IBrushProvider
    {
        private readonly Color color;

        public SolidBrushProvider(Color color)
        {
            this.color = color;
        }

        public Brush GetBrush(Rectangle bounds)
        {
            return new SolidBrush(color);
        }
    }
}
