/*
 * Colors a ribbon tab can take; each value except None has a matching TabGroup_ entry in
 * StyleBrush.
 */
namespace C1.Win.Ribbon
{
    public enum RibbonTabColor
    {
        None, Blue, Cyan, Green, Orange, Red, Violet, Yellow
    }
}
