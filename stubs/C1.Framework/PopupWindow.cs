// Stand-in for the C1.Framework element library: a borderless window that shows an element tree next to an element and closes on an outside click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class PopupWindow : Form, IMessageFilter
    {
        private readonly PopupHostElement root;
        private bool filterAdded;

        public PopupWindow(PopupHostElement root)
        {
            this.root = root;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            KeyPreview = true;
            HostControl = new PopupControl(root) { Dock = DockStyle.Fill };
            Controls.Add(HostControl);
        }

        public event EventHandler PopupClosed;

        public ElementControl HostControl { get; }

        public bool IsOpen { get; private set; }

        public bool CloseOnOutsideClick { get; set; } = true;

        protected override bool ShowWithoutActivation => true;

        // WS_POPUP and WS_EX_TOOLWINDOW: a window manager then leaves the popup's size alone.
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.Style |= unchecked((int)0x80000000);
                cp.ExStyle |= 0x80;
                return cp;
            }
        }

        public void ShowAt(Element anchor, bool below)
        {
            var host = anchor.Host;
            var r = anchor.Bounds;
            var location = host.PointToScreen(below ? new Point(r.Left, r.Bottom) : new Point(r.Right, r.Top));
            Bounds = new Rectangle(location, root.GetPreferredSize());
            IsOpen = true;
            // The filter stays registered until disposal: removing it while the message loop runs the filters is unsafe on Mono.
            if (!filterAdded)
            {
                filterAdded = true;
                Application.AddMessageFilter(this);
            }
            if (!Visible)
            {
                Show(host.FindForm());
            }
            HostControl.Invalidate();
        }

        public void ClosePopup()
        {
            if (!IsOpen)
            {
                return;
            }
            IsOpen = false;
            Hide();
            PopupClosed?.Invoke(this, EventArgs.Empty);
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x201:
                case 0x204:
                case 0x207:
                case 0xA1:
                case 0xA4:
                    var target = Control.FromHandle(m.HWnd);
                    if (IsOpen && CloseOnOutsideClick && target != this && !Contains(target))
                    {
                        ClosePopup();
                    }
                    break;
            }
            return false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                ClosePopup();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            ClosePopup();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && filterAdded)
            {
                filterAdded = false;
                Application.RemoveMessageFilter(this);
            }
            base.Dispose(disposing);
        }

        private class PopupControl : ElementControl
        {
            public PopupControl(Element root)
            {
                RootElement = root;
            }
        }
    }
}
