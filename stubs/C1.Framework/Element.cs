// Stand-in for the C1.Framework element library: base element with layout, painting and state.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Framework
{
    [Flags]
    public enum ElementFlags
    {
        Hover = 1,
        Pressed = 2
    }

    public class Element
    {
        private static readonly Style EmptyStyle = new Style();

        private int width = -1;
        private int height = -1;
        private bool visible = true;
        private bool enabled = true;
        private Style style;
        private ElementFlags flags;
        internal ElementControl host;

        public Element()
        {
            Children = new ElementList(this);
        }

        public ElementList Children { get; }

        public Element Parent { get; internal set; }

        public Rectangle Bounds { get; set; }

        public int Width
        {
            get { return width; }
            set { Change(ref width, value); }
        }

        public int Height
        {
            get { return height; }
            set { Change(ref height, value); }
        }

        public Size Size
        {
            get { return new Size(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set { Change(ref visible, value); }
        }

        public bool IsVisible => visible && (Parent == null || Parent.IsVisible);

        public Style Style
        {
            get { return style; }
            set { Change(ref style, value); }
        }

        public Style RenderStyle
        {
            get
            {
                var s = style ?? EmptyStyle;
                if (IsPressed && IsHot && s.HasHotPressed)
                {
                    s = s.HotPressed;
                }
                else if (IsPressed && s.HasPressed)
                {
                    s = s.Pressed;
                }
                else if (IsHot && s.HasHot)
                {
                    s = s.Hot;
                }
                if (!s.IsDynamic)
                {
                    return s;
                }
                var ds = new DynamicStyle();
                ds.CopyFrom(s);
                ds.Owner = s.Source;
                ds.RightToLeft = RightToLeft;
                for (var e = this; e != null; e = e.Parent)
                {
                    if (e.CallUpdateStyle(ds, this))
                    {
                        break;
                    }
                }
                return ds;
            }
        }

        public bool IsHot
        {
            get { return (flags & ElementFlags.Hover) != 0; }
            set { SetFlag(ElementFlags.Hover, value); }
        }

        public bool IsPressed
        {
            get { return (flags & ElementFlags.Pressed) != 0; }
            set { SetFlag(ElementFlags.Pressed, value); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { Change(ref enabled, value); }
        }

        public bool IsEnabled => enabled && (Parent == null || Parent.IsEnabled);

        public bool RightToLeft
        {
            get
            {
                var h = Host;
                return h != null && h.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
            }
        }

        public bool HitTestable { get; set; }

        public string ToolTipText { get; set; } = "";

        public virtual bool IsDraggable => false;

        public ElementControl Host
        {
            get
            {
                var e = this;
                while (e.Parent != null)
                {
                    e = e.Parent;
                }
                return e.host;
            }
        }

        public virtual Element HitTest(Point pt)
        {
            if (!Visible || !Bounds.Contains(pt))
            {
                return null;
            }
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                var hit = Children[i].HitTest(pt);
                if (hit != null)
                {
                    return hit;
                }
            }
            return HitTestable ? this : null;
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseLostCapture(MouseEventArgs e)
        {
        }

        public virtual void OnDoubleClick(EventArgs e)
        {
        }

        protected virtual void OnStateChanged(ElementFlags oldFlags)
        {
        }

        protected virtual bool UpdateStyle(DynamicStyle ds, Element e)
        {
            return false;
        }

        internal bool CallUpdateStyle(DynamicStyle ds, Element e)
        {
            return UpdateStyle(ds, e);
        }

        public virtual void Render(Graphics g, Rectangle clip)
        {
            if (!Visible || !Bounds.IntersectsWith(clip))
            {
                return;
            }
            var rs = RenderStyle;
            var r = rs.MarginsRtl.Deflate(Bounds);
            if (rs.BackBrushProvider != null && r.Width > 0 && r.Height > 0)
            {
                using (var b = rs.BackBrushProvider.GetBrush(r))
                {
                    g.FillRectangle(b, r);
                }
            }
            if (rs.BorderBrush != null && !rs.Border.IsEmpty)
            {
                using (var p = GetBorderPath(rs, r, rs.Border))
                {
                    FillPath(g, rs.BorderBrush, p);
                }
            }
            var img = rs.BackImage;
            if (img != null)
            {
                var c = rs.Padding.Deflate(rs.Border.Deflate(r));
                g.DrawImage(img, new Rectangle(c.X + (c.Width - img.Width) / 2, c.Y + (c.Height - img.Height) / 2, img.Width, img.Height));
            }
            RenderContent(g, rs);
            RenderChildren(g, clip);
        }

        public virtual void RenderChildren(Graphics g, Rectangle clip)
        {
            foreach (Element child in Children)
            {
                if (child.Visible)
                {
                    child.Render(g, clip);
                }
            }
        }

        protected virtual GraphicsPath GetBorderPath(Style style, Rectangle bounds, Thickness border)
        {
            var path = new GraphicsPath(FillMode.Alternate);
            path.AddRectangle(bounds);
            var inner = border.Deflate(bounds);
            if (inner.Width > 0 && inner.Height > 0)
            {
                path.AddRectangle(inner);
            }
            return path;
        }

        protected virtual void RenderContent(Graphics g, Style rs)
        {
        }

        public void SetDirty()
        {
            var h = Host;
            if (h != null)
            {
                h.InvalidateLayout();
                h.Invalidate();
            }
        }

        public Element GetParentOfType(Type t)
        {
            for (var p = Parent; p != null; p = p.Parent)
            {
                if (t.IsInstanceOfType(p))
                {
                    return p;
                }
            }
            return null;
        }

        public ArrayList GetSelfAndAllChildren()
        {
            var list = new ArrayList { this };
            foreach (Element child in Children)
            {
                list.AddRange(child.GetSelfAndAllChildren());
            }
            return list;
        }

        /// <summary>
        /// Always 96 in this stub, whatever the display; the library's Element takes the DPI from
        /// the device it is shown on.
        /// </summary>
        public int GetDeviceDPI()
        {
            return 96;
        }

        public virtual Size GetPreferredSize()
        {
            var size = width != -1 && height != -1 ? Size.Empty : MeasureContent();
            size = style?.Inflate(size) ?? size;
            if (width != -1)
            {
                size.Width = width;
            }
            if (height != -1)
            {
                size.Height = height;
            }
            return size;
        }

        protected virtual Size MeasureContent()
        {
            var size = Size.Empty;
            foreach (Element child in Children)
            {
                if (child.Visible)
                {
                    var ps = child.GetPreferredSize();
                    size.Width += ps.Width;
                    size.Height = Math.Max(size.Height, ps.Height);
                }
            }
            return size;
        }

        public virtual void Arrange(Rectangle bounds)
        {
            Bounds = bounds;
            ArrangeChildren(style == null ? bounds : style.Padding.Deflate(style.Border.Deflate(bounds)));
        }

        protected virtual void ArrangeChildren(Rectangle content)
        {
            int x = content.X;
            foreach (Element child in Children)
            {
                if (!child.Visible)
                {
                    continue;
                }
                var ps = child.GetPreferredSize();
                bool fill = child.Height == -1 && (child is RowPanel || child is ScrollableStackPanel);
                int h = fill ? content.Height : ps.Height;
                child.Arrange(new Rectangle(x, content.Y + (content.Height - h) / 2, ps.Width, h));
                x += ps.Width;
            }
        }

        // libgdiplus also outlines every figure of a filled path, so a ring of rectangles is filled as a region.
        private static void FillPath(Graphics g, Brush brush, GraphicsPath path)
        {
            if (path.PointCount == 0)
            {
                return;
            }
            var pts = path.PathPoints;
            using (var region = new Region())
            using (var it = new GraphicsPathIterator(path))
            {
                region.MakeEmpty();
                int start, end;
                bool closed;
                while (it.NextSubpath(out start, out end, out closed) > 0)
                {
                    if (end - start != 3 || pts[start].Y != pts[start + 1].Y || pts[start + 1].X != pts[start + 2].X
                        || pts[start + 2].Y != pts[start + 3].Y || pts[start + 3].X != pts[start].X)
                    {
                        g.FillPath(brush, path);
                        return;
                    }
                    var a = pts[start];
                    var b = pts[start + 2];
                    region.Xor(RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)));
                }
                g.FillRegion(brush, region);
            }
        }

        private void Change<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                SetDirty();
            }
        }

        private void SetFlag(ElementFlags flag, bool on)
        {
            var old = flags;
            flags = on ? old | flag : old & ~flag;
            if (flags != old)
            {
                OnStateChanged(old);
                SetDirty();
            }
        }
    }
}
