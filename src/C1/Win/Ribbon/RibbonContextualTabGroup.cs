/*
 * Wraps an XRibbonContextualTabGroup and owns its tabs. Setting the ribbon passes it on to every
 * tab, a change to the tabs restamps them and rebuilds the ribbon, and a colour change only
 * restyles; while the group has no ribbon, these refreshes are skipped.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace C1.Win.Ribbon
{
    // Tabs that show after the ordinary ones, on a band of their colour.
    public class RibbonContextualTabGroup : RibbonComponent
    {

        public RibbonContextualTabGroup()
        {
            XRibbonContextualTabGroup = new XRibbonContextualTabGroup(this);
            Tabs.CollectionChanged += OnTabsChanged;
        }

        public RibbonTabColor Color
        {
            get { return XRibbonContextualTabGroup.ColorVariation; }
            set
            {
                XRibbonContextualTabGroup.ColorVariation = value;
                // Colour changes need no rebuild, only a restyle.
                Ribbon?.UpdateState(false, true);
            }
        }

        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();

        internal XRibbonContextualTabGroup XRibbonContextualTabGroup { get; }

        internal override C1Ribbon Ribbon
        {
            set
            {
                base.Ribbon = value;
                foreach (var tab in Tabs)
                    tab.Ribbon = value;
            }
        }

        private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var tab in Tabs)
                tab.Ribbon = Ribbon;
            Ribbon?.UpdateState(true, true);
        }
    }
}
