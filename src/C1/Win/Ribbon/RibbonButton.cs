/*
 * Wraps an XRibbonButton: Text and KeyTip pass through to it, a null key tip is stored as empty,
 * which gets no floatie, and element clicks close the ribbon's popups before Click is raised with
 * this wrapper as sender.
 */
using System;

namespace C1.Win.Ribbon
{
    public class RibbonButton : RibbonComponent
    {
        public RibbonButton()
        {
            XRibbonButton = new XRibbonButton();
            XRibbonButton.Click += OnElementClick;
        }

        public string Text
        {
            get { return XRibbonButton.Text; }
            set { XRibbonButton.Text = value; }
        }

        public string KeyTip
        {
            get { return XRibbonButton.KeyTip; }
            set { XRibbonButton.KeyTip = value ?? string.Empty; }
        }

        public event EventHandler Click;

        internal XRibbonButton XRibbonButton { get; }

        private void OnElementClick(object sender, EventArgs e)
        {
            // A click inside a drop-down closes it.
            Ribbon?.CloseAllPopups();
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
