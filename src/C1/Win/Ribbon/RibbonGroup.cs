/*
 * Wraps an XRibbonGroup and owns its buttons. Setting the ribbon passes it to every button, and
 * every change to Items restamps all buttons with the group's ribbon and hands the element the
 * whole current button list.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace C1.Win.Ribbon
{
    public class RibbonGroup : RibbonComponent
    {

        public RibbonGroup()
        {
            XRibbonGroup = new XRibbonGroup(this);
            Items.CollectionChanged += OnItemsChanged;
        }

        public string Text
        {
            get { return XRibbonGroup.Text; }
            set { XRibbonGroup.Text = value; }
        }

        public string KeyTip
        {
            get { return XRibbonGroup.KeyTip; }
            set { XRibbonGroup.KeyTip = value ?? string.Empty; }
        }

        public ObservableCollection<RibbonButton> Items { get; } = new ObservableCollection<RibbonButton>();

        internal XRibbonGroup XRibbonGroup { get; }

        internal override C1Ribbon Ribbon
        {
            set
            {
                base.Ribbon = value;
                foreach (var item in Items)
                    item.Ribbon = value;
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in Items)
                item.Ribbon = Ribbon;
            // The element always gets the full list in collection order, not just the change.
            XRibbonGroup.SetItems(Items.Select(i => i.XRibbonButton));
        }
    }
}
