/*
 * Public ribbon tab that forwards its text, key tip, tooltip, image and enabled state to an
 * internal XRibbonTab element, which it creates and owns. Its Groups collection is mirrored into
 * that element: every change rebuilds the element's group list and gives each group the tab's
 * current ribbon. The internal methods run when the element is checked, unchecked, hovered, left
 * or double-clicked. They raise the public events or update the ribbon area's selected tab.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;

namespace C1.Win.Ribbon
{
    public class RibbonTab : RibbonComponent
    {
        private bool _enabled = true;

        public RibbonTab()
        {
            XRibbonTab = new XRibbonTab(this);
            // The element must exist before this handler is attached, because OnGroupsChanged
            // writes to XRibbonTab.Groups.
            Groups.CollectionChanged += OnGroupsChanged;
        }

        public string Text
        {
            get { return XRibbonTab.Text; }
            set { XRibbonTab.Text = value; }
        }

        public string KeyTip
        {
            get { return XRibbonTab.KeyTip; }
            set { XRibbonTab.KeyTip = value; }
        }

        public string ToolTipText
        {
            get { return XRibbonTab.ToolTipText; }
            set { XRibbonTab.SetToolTip(value); }
        }

        public Image Image
        {
            // Only the first icon is exposed. Setting null leaves the element with no icons at
            // all.
            get { return XRibbonTab.Icons.FirstOrDefault(); }
            set
            {
                XRibbonTab.Icons.Clear();
                if (value != null)
                    XRibbonTab.Icons.Add(value);
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // _enabled is stored alongside the element's flag, so the getter returns the value
                // last set here.
                _enabled = value;
                XRibbonTab.Enabled = value;
            }
        }

        public ObservableCollection<RibbonGroup> Groups { get; } = new ObservableCollection<RibbonGroup>();

        public event EventHandler MouseHover;

        public event EventHandler MouseLeave;

        public event EventHandler DoubleClick;

        internal XRibbonTab XRibbonTab { get; }

        internal override C1Ribbon Ribbon
        {
            set
            {
                // Groups added before the tab joined a ribbon get the ribbon here. OnGroupsChanged
                // covers groups added afterwards.
                base.Ribbon = value;
                foreach (var group in Groups)
                    group.Ribbon = value;
            }
        }

        // A tab without visible groups has nothing to drop down, and does not become the selected tab.
        internal bool TabsOnly => !XRibbonTab.HasVisibleGroups;

        /// <summary>
        /// False when the tab is not on a ribbon.
        /// </summary>
        internal bool Minimizing => Ribbon != null && Ribbon.AreaRibbon.Minimizing;

        internal void OnTabDoubleClick()
        {
            DoubleClick?.Invoke(this, EventArgs.Empty);
        }

        internal void CheckedOriginalTab()
        {
            // Requires the tab to be on a ribbon, because Ribbon is used here without a null
            // check.
            var area = Ribbon.AreaRibbon;
            var previous = area.SelectedTab;
            // Unchecking the previous tab first keeps a single tab checked. This tab is skipped so
            // that selecting it again does not uncheck it.
            if (previous != null && previous != XRibbonTab)
                previous.Checked = false;
            area.SetSelectedTab(XRibbonTab);
            XRibbonTab.RefreshGroups();
            area.TabScroll.RequestScrollIntoView();
        }

        internal void UncheckedOriginalTab()
        {
            // Clears the selection only when this tab holds it, so a tab that already lost
            // selection to another tab leaves that tab selected.
            if (Ribbon.AreaRibbon.SelectedTab == XRibbonTab)
                Ribbon.AreaRibbon.SetSelectedTab(null);
        }

        internal void MouseHoverOnOriginalTab()
        {
            MouseHover?.Invoke(this, EventArgs.Empty);
        }

        internal void MouseLeaveOnOriginalTab()
        {
            MouseLeave?.Invoke(this, EventArgs.Empty);
        }

        private void OnGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds from scratch whatever the change action, so Add, Remove, Move and Reset all
            // leave the element's group order equal to Groups.
            XRibbonTab.Groups.Clear();
            foreach (var group in Groups)
            {
                group.Ribbon = Ribbon;
                XRibbonTab.Groups.Add(group.XRibbonGroup);
            }
        }
    }
}
