using C1.Framework;

namespace C1.Win.Ribbon
{
    // The content that a drop-down shows in its popup.
    internal class XRibbonDropDownPane : Element
    {
        internal XRibbonDropDownPane(XRibbonDropDownBase owner)
        {
        }
    }
}
