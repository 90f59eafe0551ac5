// Stand-in for the C1.Framework element library: source of background brushes.
using System.Drawing;

namespace C1.Framework
{
    public interface IBrushProvider
    {
        // The caller disposes the returned brush.
        Brush GetBrush(Rectangle bounds);
    }
}
