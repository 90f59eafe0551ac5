using System.Drawing;
using System.Linq;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The image of a ribbon item, taken from its icon set.
    internal class IconElementWithStates : ImageElement
    {
        internal IconElementWithStates(IRibbonItem ribbonItem)
        {
            Style = new Style();
        }

        internal bool AllowImageScaling { get; set; }

        internal ShowAsMonochrome ShowAsMonochrome { get; set; }

        // True while the icon set gives no image.
        internal bool IsDefaultImage => Image == null;

        internal void SetIcon(IconVisualState state, IconSet icons)
        {
            Image = icons.FirstOrDefault();
        }

        internal void EnsureChildImageSize(Size size)
        {
            var image = Image;
            if (image == null || !AllowImageScaling || image.Size == size)
                return;
            // A larger or smaller image is scaled to the content size of the element.
            var content = Style != null ? new Size(size.Width - Style.Padding.Horizontal - Style.Border.Horizontal,
                size.Height - Style.Padding.Vertical - Style.Border.Vertical) : size;
            if (content.Width > 0 && content.Height > 0 && image.Size != content)
                Image = new Bitmap(image, content);
        }
    }
}
