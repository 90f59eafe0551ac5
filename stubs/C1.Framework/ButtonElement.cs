// Stand-in for the C1.Framework element library: a clickable button with text and, on demand, an image.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class ButtonElement : Element
    {
        public ButtonElement()
        {
            HitTestable = true;
        }

        /// <summary>
        /// The image argument is ignored in this stub, so a button built this way shows text only.
        /// In the library, this constructor also shows the given image.
        /// </summary>
        public ButtonElement(string text, Image image)
            : this()
        {
            if (text != null)
            {
                Children.Add(new TextElement(text));
            }
        }

        public event EventHandler Click;

        public string Text
        {
            get { return GetTextElement()?.Text; }
            set
            {
                var te = GetTextElement();
                if (te == null)
                {
                    te = new TextElement();
                    Children.Add(te);
                }
                te.Text = value;
            }
        }

        public ImageElement GetImageElement(bool create)
        {
            foreach (Element e in Children)
            {
                if (e is ImageElement ie)
                {
                    return ie;
                }
            }
            if (!create)
            {
                return null;
            }
            var created = new ImageElement();
            Children.Insert(0, created);
            return created;
        }

        public TextElement GetTextElement()
        {
            foreach (Element e in Children)
            {
                if (e is TextElement te)
                {
                    return te;
                }
            }
            return null;
        }

        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        public void PerformClick()
        {
            if (IsEnabled)
            {
                OnClick();
            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsEnabled)
            {
                IsPressed = true;
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsPressed)
            {
                IsPressed = false;
                if (Bounds.Contains(e.Location))
                {
                    OnClick();
                }
            }
        }

        public override void OnMouseLostCapture(MouseEventArgs e)
        {
            IsPressed = false;
        }

        protected override void ArrangeChildren(Rectangle content)
        {
            // A button centres its row of image and text horizontally.
            int extra = content.Width - MeasureContent().Width;
            if (extra > 0)
            {
                content = new Rectangle(content.X + extra / 2, content.Y, content.Width - extra, content.Height);
            }
            base.ArrangeChildren(content);
        }
    }
}
