/*
 * Returns fixed sizes for StyleConst keys from a switch and holds no state, so every instance
 * gives the same values.
 */
namespace C1.Win.Ribbon
{
    internal class StyleConstSet
    {
        public int this[StyleConst c]
        {
            get
            {
                // A key with no case yields 0, so a new StyleConst value needs a case here, or any
                // size built from it collapses to zero.
                switch (c)
                {
                    case StyleConst.TabAreaHeight: return 24;
                    case StyleConst.TabLineHeight: return 2;
                    case StyleConst.TabLineHotHeight: return 1;
                    case StyleConst.TabGroupTopLineHeight: return 3;
                    case StyleConst.StackScrollButtonHeight: return 14;
                    // FormTitleHeight matches TabAreaHeight, and ItemHeight 22 equals the default
                    // that XRibbonGroup uses before its first style change.
                    case StyleConst.FormTitleHeight: return 24;
                    case StyleConst.FormButtonWidth: return 34;
                    case StyleConst.FormButtonHeight: return 22;
                    case StyleConst.FormButtonOffsetY: return 1;
                    case StyleConst.GroupCaptionHeight: return 18;
                    case StyleConst.ItemHeight: return 22;
                    default: return 0;
                }
            }
        }
    }
}
