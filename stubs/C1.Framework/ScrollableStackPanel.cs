// Stand-in for the C1.Framework element library: a scrollable strip with previous/next scroll buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class ScrollableStackPanel : Element
    {
        private bool forceScrollButtons;
        private int buttonSize = 16;

        public ScrollableStackPanel()
        {
            ScrollablePanel = new ScrollablePanel();
            ButtonPrevious = new ButtonElement("<", null);
            ButtonNext = new ButtonElement(">", null);
            ButtonPrevious.Click += (s, e) => Step(-1);
            ButtonNext.Click += (s, e) => Step(1);
            Children.Add(ButtonPrevious);
            Children.Add(ScrollablePanel);
            Children.Add(ButtonNext);
        }

        public Orientation Orientation
        {
            get { return ScrollablePanel.Orientation; }
            set
            {
                ScrollablePanel.Orientation = value;
                SetDirty();
            }
        }

        public bool ForceScrollButtons
        {
            get { return forceScrollButtons; }
            set
            {
                forceScrollButtons = value;
                SetDirty();
            }
        }

        public Element ContentElement
        {
            get { return ScrollablePanel.Content; }
            set { ScrollablePanel.Content = value; }
        }

        public ButtonElement ButtonPrevious { get; }

        public ButtonElement ButtonNext { get; }

        public int ButtonSize
        {
            get { return buttonSize; }
            set
            {
                if (buttonSize != value)
                {
                    buttonSize = value;
                    SetDirty();
                }
            }
        }

        public ScrollablePanel ScrollablePanel { get; }

        protected override Size MeasureContent()
        {
            return ContentElement?.GetPreferredSize() ?? Size.Empty;
        }

        protected override void ArrangeChildren(Rectangle r)
        {
            int length = ContentElement?.GetPreferredSize().Width ?? 0;
            int avail = r.Width;
            bool buttons = forceScrollButtons || length > avail;
            int bs = buttons ? Math.Min(buttonSize, avail / 2) : 0;
            ButtonPrevious.Visible = ButtonNext.Visible = buttons;
            ButtonPrevious.Arrange(new Rectangle(r.X, r.Y, bs, r.Height));
            ButtonNext.Arrange(new Rectangle(r.Right - bs, r.Y, bs, r.Height));
            ScrollablePanel.Arrange(new Rectangle(r.X + bs, r.Y, r.Width - 2 * bs, r.Height));
            ButtonPrevious.Enabled = ScrollablePanel.Offset > 0;
            ButtonNext.Enabled = ScrollablePanel.Offset < length - (avail - 2 * bs);
        }

        private void Step(int direction)
        {
            ScrollablePanel.ScrollBy(direction * Math.Max(1, ScrollablePanel.Bounds.Width * 3 / 4));
        }
    }
}
