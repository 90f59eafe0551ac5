// Stand-in for the C1.Framework element library: draws a path icon into a cached bitmap at a given colour and dpi.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace C1.Framework
{
    public class PathIconRenderer : IDisposable
    {
        private readonly C1PathIcon icon;
        private readonly int dpi;
        private Color color = Color.Black;
        private int deviceDpi;
        private bool rightToLeft;
        private Bitmap image;

        public PathIconRenderer(C1PathIcon icon, int dpi)
        {
            this.icon = icon;
            this.dpi = dpi;
            deviceDpi = dpi;
        }

        public Color Color
        {
            get { return color; }
            set
            {
                if (color != value)
                {
                    color = value;
                    DropImage();
                }
            }
        }

        public int DeviceDpi
        {
            get { return deviceDpi; }
            set
            {
                if (deviceDpi != value)
                {
                    deviceDpi = value;
                    DropImage();
                }
            }
        }

        public bool RightToLeft
        {
            get { return rightToLeft; }
            set
            {
                if (rightToLeft != value)
                {
                    rightToLeft = value;
                    DropImage();
                }
            }
        }

        public Image GetImage()
        {
            if (image == null && icon?.Path != null)
            {
                float scale = (float)deviceDpi / dpi;
                int w = Math.Max(1, (int)Math.Round(icon.Size.Width * scale));
                int h = Math.Max(1, (int)Math.Round(icon.Size.Height * scale));
                image = new Bitmap(w, h, PixelFormat.Format32bppArgb);
                using (var g = Graphics.FromImage(image))
                using (var path = (GraphicsPath)icon.Path.Clone())
                using (var matrix = new Matrix())
                using (var pen = new Pen(color, scale))
                {
                    if (rightToLeft)
                    {
                        matrix.Translate(w, 0);
                        matrix.Scale(-1, 1);
                    }
                    matrix.Scale(scale, scale);
                    path.Transform(matrix);
                    g.DrawPath(pen, path);
                }
            }
            return image;
        }

        public void Dispose()
        {
            DropImage();
        }

        private void DropImage()
        {
            image?.Dispose();
            image = null;
        }
    }
}
