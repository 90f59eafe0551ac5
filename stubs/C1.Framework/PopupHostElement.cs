// Stand-in for the C1.Framework element library: the root element of a popup window, stacking its children in a column.
using System;
using System.Drawing;

namespace C1.Framework
{
    public class PopupHostElement : Element
    {
        protected override Size MeasureContent()
        {
            var size = Size.Empty;
            foreach (Element child in Children)
            {
                if (child.Visible)
                {
                    var ps = child.GetPreferredSize();
                    size.Width = Math.Max(size.Width, ps.Width);
                    size.Height += ps.Height;
                }
            }
            return size;
        }

        protected override void ArrangeChildren(Rectangle content)
        {
            int y = content.Y;
            foreach (Element child in Children)
            {
                if (child.Visible)
                {
                    int h = child.GetPreferredSize().Height;
                    child.Arrange(new Rectangle(content.X, y, content.Width, h));
                    y += h;
                }
            }
        }
    }
}
