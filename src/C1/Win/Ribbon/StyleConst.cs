/*
 * Keys for the fixed layout sizes returned by StyleConstSet, in logical units that XRibbonGroup
 * scales to device units.
 */
namespace C1.Win.Ribbon
{
    internal enum StyleConst
    {
        FormButtonHeight,
        FormButtonOffsetY,
        FormButtonWidth,
        FormTitleHeight,
        StackScrollButtonHeight,
        TabAreaHeight,
        TabGroupTopLineHeight,
        TabLineHeight,
        TabLineHotHeight,
        GroupCaptionHeight,
        ItemHeight
    }
}
