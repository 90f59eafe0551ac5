namespace C1.Win.Ribbon
{
    // The group panel of a tab's drop-down.
    internal class DropDownPanelElement : GroupStyleSet
    {
        internal DropDownPanelElement(XRibbonDropDownBase owner)
        {
        }
    }
}
