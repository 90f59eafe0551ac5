// Stand-in for the C1.Framework element library: an icon given as a path in a logical box at 96 dpi.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Framework
{
    public class C1PathIcon
    {
        public C1PathIcon(GraphicsPath path, Size size)
        {
            Path = path;
            Size = size;
        }

        public GraphicsPath Path { get; }

        public Size Size { get; }
    }
}
