// Stand-in for the C1.Framework element library: an image centred in its bounds.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class ImageElement : Element
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    SetDirty();
                }
            }
        }

        protected override Size MeasureContent()
        {
            return image?.Size ?? Style?.BackImage?.Size ?? Size.Empty;
        }

        protected override void RenderContent(Graphics g, Style rs)
        {
            if (image == null)
            {
                return;
            }
            var c = rs.Padding.Deflate(rs.Border.Deflate(rs.MarginsRtl.Deflate(Bounds)));
            int x = c.X + (c.Width - image.Width) / 2;
            int y = c.Y + (c.Height - image.Height) / 2;
            if (IsEnabled)
            {
                g.DrawImage(image, new Rectangle(x, y, image.Width, image.Height));
            }
            else
            {
                ControlPaint.DrawImageDisabled(g, image, x, y, Color.Transparent);
            }
        }
    }
}
