namespace C1.Win.Ribbon
{
    // The pane of a tab's drop-down: its content area holds the tab's groups.
    internal class DropDownPane : XRibbonDropDownPane
    {
        internal DropDownPane(XRibbonDropDownBase owner)
            : base(owner)
        {
            Children.Add(ContentArea);
        }

        internal GroupStyleSet ContentArea { get; } = new GroupStyleSet();
    }
}
