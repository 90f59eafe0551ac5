using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The element of a RibbonButton inside a group.
    internal class XRibbonButton : ButtonElement, IRibbonElement, IFloatiePlacement
    {
        internal XRibbonButton(RibbonButton item)
            : base(string.Empty, null)
        {
            RibbonItem = item;
        }

        public IRibbonItem RibbonItem { get; }

        internal string KeyTip { get; set; } = string.Empty;

        string IFloatiePlacement.GetKeyTipText()
        {
            return IsVisible ? (KeyTip.Length > 0 ? KeyTip : RibbonUtil.StripMnemonic(Text)) : string.Empty;
        }

        Point IFloatiePlacement.ComputePosition(Size popupSize, Rectangle bounds)
        {
            return new Point((bounds.Width - popupSize.Width) / 2 + bounds.X, bounds.Bottom - popupSize.Height / 2);
        }

        // An item's key tip clicks it and ends the key-tip mode.
        IKeyTipController IFloatiePlacement.GetKeyTipController()
        {
            PerformClick();
            return null;
        }
    }
}
