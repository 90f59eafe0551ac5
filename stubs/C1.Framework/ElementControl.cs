// Stand-in for the C1.Framework element library: the control that hosts, lays out, paints and routes mouse input to an element tree.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class ElementControl : Control
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Timer toolTipTimer = new Timer();
        private Element root;
        private bool layoutNeeded = true;

        public ElementControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            SetStyle(ControlStyles.Selectable, false);
            toolTipTimer.Interval = toolTip.InitialDelay;
            toolTipTimer.Tick += ShowToolTip;
        }

        protected Element RootElement
        {
            get { return root; }
            set
            {
                if (root != null)
                {
                    root.host = null;
                }
                root = value;
                if (root != null)
                {
                    root.host = this;
                }
                HotElement = null;
                CapturedElement = null;
                InvalidateLayout();
                Invalidate();
            }
        }

        public Point LastMouseLocation { get; private set; }

        public Element HotElement { get; private set; }

        public Element CapturedElement { get; private set; }

        public void InvalidateLayout()
        {
            layoutNeeded = true;
        }

        public void PerformElementLayout()
        {
            layoutNeeded = false;
            root?.Arrange(ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (layoutNeeded)
            {
                PerformElementLayout();
            }
            e.Graphics.Clear(BackColor);
            root?.Render(e.Graphics, e.ClipRectangle);
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InvalidateLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            InvalidateLayout();
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            LastMouseLocation = e.Location;
            if (CapturedElement != null)
            {
                CapturedElement.OnMouseMove(e);
                return;
            }
            var hit = ElementAt(e.Location);
            SetHot(hit);
            hit?.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            LastMouseLocation = e.Location;
            var hit = ElementAt(e.Location);
            SetHot(hit);
            HideToolTip();
            CapturedElement = hit;
            if (hit != null)
            {
                Capture = true;
                hit.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            LastMouseLocation = e.Location;
            var target = CapturedElement ?? ElementAt(e.Location);
            CapturedElement = null;
            Capture = false;
            target?.OnMouseUp(e);
            SetHot(ElementAt(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Mono sends a leave when its tooltip window appears, with the pointer still inside.
            if (CapturedElement == null && HotElement != null && !ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                HotElement.IsHot = false;
                HotElement = null;
                HideToolTip();
            }
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            // Our own releases clear CapturedElement first, so only a capture taken away from us gets here.
            if (CapturedElement != null && !Capture)
            {
                var lost = CapturedElement;
                CapturedElement = null;
                lost.OnMouseLostCapture(new MouseEventArgs(MouseButtons.None, 0, LastMouseLocation.X, LastMouseLocation.Y, 0));
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            ElementAt(LastMouseLocation)?.OnDoubleClick(e);
        }

        internal void ReleaseElementCapture()
        {
            var lost = CapturedElement;
            CapturedElement = null;
            lost?.OnMouseLostCapture(new MouseEventArgs(MouseButtons.None, 0, LastMouseLocation.X, LastMouseLocation.Y, 0));
            Capture = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTipTimer.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private Element ElementAt(Point pt)
        {
            if (layoutNeeded)
            {
                PerformElementLayout();
            }
            return root?.HitTest(pt);
        }

        private void SetHot(Element hit)
        {
            if (hit == HotElement)
            {
                return;
            }
            if (HotElement != null)
            {
                HotElement.IsHot = false;
            }
            HotElement = hit;
            if (hit != null && hit.IsEnabled)
            {
                hit.IsHot = true;
            }
            HideToolTip();
            if (!string.IsNullOrEmpty(hit?.ToolTipText))
            {
                toolTipTimer.Start();
            }
        }

        // Shown by hand because Mono's ToolTip misses a tool set while the mouse is already inside the control.
        private void ShowToolTip(object sender, EventArgs e)
        {
            toolTipTimer.Stop();
            var text = HotElement?.ToolTipText;
            if (!string.IsNullOrEmpty(text))
            {
                toolTip.Show(text, this, LastMouseLocation.X, LastMouseLocation.Y + 20, toolTip.AutoPopDelay);
            }
        }

        private void HideToolTip()
        {
            toolTipTimer.Stop();
            toolTip.Hide(this);
        }
    }
}
