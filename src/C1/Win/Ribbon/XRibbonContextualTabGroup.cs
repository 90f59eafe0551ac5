using System.Linq;

namespace C1.Win.Ribbon
{
    // The tab strip part of a contextual tab group: its colour and its panel of tabs.
    internal class XRibbonContextualTabGroup
    {
        private readonly RibbonContextualTabGroup _owner;

        internal XRibbonContextualTabGroup(RibbonContextualTabGroup owner)
        {
            _owner = owner;
            Panel = new ContextTabGroupPanel(this);
        }

        internal RibbonTabColor ColorVariation { get; set; }

        internal ContextTabGroupPanel Panel { get; }

        // The colour band is drawn as a gradient while one of the group's tabs is selected.
        internal bool DoAlignBrushes(RibbonStyle rs)
        {
            return _owner.Tabs.Any(t => t.XRibbonTab.Checked);
        }
    }
}
