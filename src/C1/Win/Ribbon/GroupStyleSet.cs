using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // A panel that holds ribbon groups side by side, or one below the other.
    internal class GroupStyleSet : RowPanel
    {
        internal Orientation Orientation { get; set; } = Orientation.Horizontal;

        protected override Size MeasureContent()
        {
            if (Orientation == Orientation.Horizontal)
                return base.MeasureContent();
            var size = Size.Empty;
            foreach (Element child in Children)
            {
                if (!child.Visible) continue;
                var s = child.GetPreferredSize();
                size = new Size(System.Math.Max(size.Width, s.Width), size.Height + s.Height);
            }
            return size;
        }

        protected override void ArrangeChildren(Rectangle content)
        {
            if (Orientation == Orientation.Horizontal)
            {
                base.ArrangeChildren(content);
                return;
            }
            var y = content.Top;
            foreach (Element child in Children)
            {
                if (!child.Visible) continue;
                var h = child.GetPreferredSize().Height;
                child.Arrange(new Rectangle(content.Left, y, content.Width, h));
                y += h;
            }
        }
    }
}
