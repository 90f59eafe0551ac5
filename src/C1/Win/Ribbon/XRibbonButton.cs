/*
 * Button element placed in a ribbon group that also acts as its own accessibility item and key-tip
 * target. Its accessibility members report a push button whose default action clicks it. Its
 * floatie members supply the key-tip text and a key-tip position centered under the button, and
 * they click the button when its key tip is chosen.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The element of a RibbonButton inside a group.
    internal class XRibbonButton : ButtonElement, IRibbonElement, IFloatiePlacement, IAccessibleRibbonItem
    {
        private TabAccessibleObject _accessibleObject;

        internal XRibbonButton()
            : base(string.Empty, null)
        {
        }

        internal string KeyTip { get; set; } = string.Empty;

        Element IAccessibleRibbonItem.Element => this;

        /// <summary>
        /// Created on the first request and reused afterwards, so clients always get the same
        /// accessible object for the button.
        /// </summary>
        AccessibleObject IAccessibleRibbonItem.AccessibilityObject => _accessibleObject ?? (_accessibleObject = new TabAccessibleObject(this));

        AccessibleRole IAccessibleRibbonItem.AccessibilityRole => AccessibleRole.PushButton;

        string IAccessibleRibbonItem.Name => RibbonUtil.StripMnemonic(Text);

        string IAccessibleRibbonItem.AccessibleName { get => string.Empty; set { } }

        AccessibleStates IAccessibleRibbonItem.AccessibilityStates => IsEnabled ? AccessibleStates.None : AccessibleStates.Unavailable;

        ArrayList IAccessibleRibbonItem.Children => null;

        string IAccessibleRibbonItem.AccessibleDescription => "Press";

        void IAccessibleRibbonItem.ResetAccessibility()
        {
            PerformClick();
        }

        void IAccessibleRibbonItem.ReleaseAccessibility() { }

        string IFloatiePlacement.GetKeyTipText()
        {
            // A hidden button gives an empty key tip. Otherwise an explicit KeyTip wins, and if
            // there is none the text with its mnemonic stripped is used.
            return IsVisible ? (KeyTip.Length > 0 ? KeyTip : RibbonUtil.StripMnemonic(Text)) : string.Empty;
        }

        Point IFloatiePlacement.ComputePosition(Size popupSize, Rectangle bounds)
        {
            // Example: bounds at X 100, width 60 and bottom 80 with a 20 by 16 popup give (120,
            // 72). The popup is centered horizontally and straddles the bottom edge.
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
