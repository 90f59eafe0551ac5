// Stand-in for the C1.Framework element library: border, padding and margin widths of the four sides.
using System;
using System.Drawing;

namespace C1.Framework
{
    public struct Thickness
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public Thickness(int horizontal, int vertical)
            : this(horizontal, vertical, horizontal, vertical)
        {
        }

        public static explicit operator Thickness(int all)
        {
            return new Thickness(all, all, all, all);
        }

        public int Horizontal => Left + Right;

        public int Vertical => Top + Bottom;

        public bool IsEmpty => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;

        public Rectangle Deflate(Rectangle r)
        {
            return new Rectangle(r.X + Left, r.Y + Top, Math.Max(0, r.Width - Horizontal), Math.Max(0, r.Height - Vertical));
        }
    }
}
