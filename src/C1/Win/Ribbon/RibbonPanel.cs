using C1.Framework;

namespace C1.Win.Ribbon
{
    // The row of ordinary tabs in the tab strip.
    internal class RibbonPanel : RowPanel
    {
    }
}
