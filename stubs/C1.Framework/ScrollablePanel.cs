// Stand-in for the C1.Framework element library: a clipped viewport that shows part of its content.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class ScrollablePanel : Element
    {
        private Element content;
        private int offset;

        public Element Content
        {
            get { return content; }
            set
            {
                if (content != value)
                {
                    if (content != null)
                    {
                        Children.Remove(content);
                    }
                    content = value;
                    if (value != null)
                    {
                        Children.Add(value);
                    }
                }
            }
        }

        public int Offset
        {
            get { return offset; }
            set
            {
                if (offset != value)
                {
                    offset = value;
                    SetDirty();
                }
            }
        }

        public Orientation Orientation { get; set; }

        public void ScrollIntoView(Element e)
        {
            Arrange(Bounds);
            int start = e.Bounds.Left - Bounds.Left;
            int end = start + e.Bounds.Width;
            int view = Bounds.Width;
            if (start < 0)
            {
                offset += start;
            }
            else if (end > view)
            {
                offset += Math.Min(start, end - view);
            }
            Arrange(Bounds);
            SetDirty();
        }

        public void ScrollBy(int delta)
        {
            offset += delta;
            Arrange(Bounds);
            SetDirty();
        }

        protected override void ArrangeChildren(Rectangle view)
        {
            if (content == null)
            {
                offset = 0;
                return;
            }
            var ps = content.GetPreferredSize();
            // The content takes at least the viewport's width and fills its height.
            offset = Math.Max(0, Math.Min(offset, ps.Width - view.Width));
            content.Arrange(new Rectangle(view.X - offset, view.Y, Math.Max(ps.Width, view.Width), view.Height));
        }

        public override void Render(Graphics g, Rectangle clip)
        {
            if (!Visible || !Bounds.IntersectsWith(clip))
            {
                return;
            }
            var state = g.Save();
            g.IntersectClip(Bounds);
            base.Render(g, Rectangle.Intersect(clip, Bounds));
            g.Restore(state);
        }
    }
}
