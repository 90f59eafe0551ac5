/*
 * Lays out the ribbon area as a root element holding the scrolling tab row, optional window
 * buttons at its right and one group row below. The group row is the selected tab's content area,
 * an empty row when no tab is selected, or nothing while minimized, and SetGroupRow swaps it when
 * the selection or minimized state changes. C1Ribbon drives it in a fixed order: BuildTabs refills
 * the strip and contextual panels, ApplyStyles sizes every group row alike, and OnChangeTab
 * repairs the selection. During arrange, the selected tab's groups are wrapped, then collapsed,
 * from the right until they fit.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The ribbon area: the tab row above the selected tab's groups.
    internal class RibbonLayoutState
    {
        private readonly C1Ribbon _ribbon;
        private readonly AreaElement _root;
        /// <summary>
        /// Stands in for the group row when no tab is selected.
        /// </summary>
        private readonly EmptyRowPanel _emptyRow = new EmptyRowPanel();
        /// <summary>
        /// The element below the tab row: the selected tab's content area, the empty row, or null
        /// while minimized.
        /// </summary>
        private Element _groupRow;

        internal RibbonLayoutState(C1Ribbon ribbon)
        {
            _ribbon = ribbon;
            Style = new XStyleSet(RibbonStyle.Light);
            TabsPanel = new RibbonTabsPanel(ribbon);
            TabScroll = new TabStackScrollPanel(TabsPanel, ribbon);
            ContextMenu = new RibbonContextMenu();
            _root = new AreaElement(this);
            _root.Children.Add(TabScroll);
            // Starts with the tab row and the empty row; FormButtons joins later through
            // UpdateFormButtons.
            SetGroupRow();
        }

        internal Element Root => _root;

        internal XStyleSet Style { get; }

        internal RibbonTabsPanel TabsPanel { get; }

        internal TabStackScrollPanel TabScroll { get; }

        internal RibbonContextMenu ContextMenu { get; }

        internal FormButtonsElement FormButtons { get; private set; }

        internal XRibbonTab SelectedTab { get; private set; }

        internal bool IsHidden { get; private set; }

        internal bool Minimizing { get; private set; }

        // The groups of a tab are not mirrored into its TabGroupsPanel.
        internal bool IsSyncGroups => false;

        internal bool IsCaptionActive
        {
            get
            {
                var form = _ribbon.FindForm();
                return form != null && Form.ActiveForm == form;
            }
        }

        /// <summary>
        /// Ordinary tabs come first, then each contextual group's tabs in group order; key tips and
        /// the fallback selection follow this order.
        /// </summary>
        internal IEnumerable<XRibbonTab> AllTabs =>
            _ribbon.Tabs.Concat(_ribbon.ContextualTabGroups.SelectMany(g => g.Tabs)).Select(t => t.XRibbonTab);

        internal int GroupRowHeight
        {
            get
            {
                // Measures a new, styled, empty group on each call; ApplyStyles gives that height
                // to the empty row and every tab, so the group row has the same height for all
                // tabs.
                var probe = new XRibbonGroup(_ribbon);
                probe.OnStyleChanged(Style);
                return Style[XRibbonStyles.TabContentArea].Inflate(probe.GetPreferredSize()).Height;
            }
        }

        internal void BuildTabs()
        {
            var strip = TabsPanel.TabStrip;
            strip.Children.Clear();
            foreach (var tab in _ribbon.Tabs)
                strip.Children.Add(tab.XRibbonTab);

            // Keeps only the first child of TabsPanel and drops the contextual panels added last
            // time, so rebuilding never duplicates them.
            while (TabsPanel.Children.Count > 1)
                TabsPanel.Children.RemoveAt(1);
            foreach (var group in _ribbon.ContextualTabGroups)
            {
                var panel = group.XRibbonContextualTabGroup.Panel;
                panel.Children.Clear();
                foreach (var tab in group.Tabs)
                    panel.Children.Add(tab.XRibbonTab);
                TabsPanel.Children.Add(panel);
            }
        }

        internal void ApplyStyles()
        {
            var rowHeight = GroupRowHeight;
            _emptyRow.Height = rowHeight;
            _emptyRow.Style = Style[XRibbonStyles.TabContentArea];
            foreach (var tab in AllTabs)
                tab.ContentArea.Height = rowHeight;
            TabsPanel.ApplyStyle(Style);
            TabScroll.ApplyStyle(Style);
            _root.Style = Style[XRibbonStyles.TabArea];
            UpdateFormButtons();
        }

        // The window buttons show while the ribbon sits on a form that they can act on.
        internal void UpdateFormButtons()
        {
            var form = _ribbon.HostForm as RibbonForm;
            if (form == null)
            {
                _root.Children.Remove(FormButtons);
                FormButtons = null;
                return;
            }
            // Created once and kept while the host stays a RibbonForm.
            if (FormButtons == null)
            {
                FormButtons = new FormButtonsElement(_ribbon);
                _root.Children.Add(FormButtons);
            }
            // Example: ControlBox on, MinimizeBox off and MaximizeBox on give sizeBox true, so
            // both size slots get true while the minimize flag is false; with ControlBox off, the
            // help and size flags are all false.
            var sizeBox = form.ControlBox && (form.MinimizeBox || form.MaximizeBox);
            FormButtons.SetButtonStates(form.ControlBox && form.HelpButton, sizeBox, form.MinimizeBox, sizeBox, form.MaximizeBox, form.ControlBox, true);
            FormButtons.SetWindowState(form.RibbonWindowState);
            FormButtons.UpdateStyle(Style);
            InvalidateView();
        }

        internal void SetSelectedTab(XRibbonTab tab)
        {
            SelectedTab = tab;
            SetGroupRow();
        }

        // Selects the first enabled tab when the selected one is gone from the ribbon.
        internal void OnChangeTab()
        {
            // The selection survives a rebuild as long as the tab is still in some collection.
            if (SelectedTab != null && AllTabs.Contains(SelectedTab))
                return;
            SetSelectedTab(null);
            var first = AllTabs.FirstOrDefault(t => t.Enabled);
            if (first == null)
                return;
            // When minimized, the tab is selected without a click; otherwise its click is raised
            // instead of selecting it here.
            if (IsHidden)
                SetSelectedTab(first);
            else
                first.RaiseClick();
        }

        internal void InvalidateView()
        {
            _ribbon.InvalidateLayout();
            _ribbon.Invalidate();
        }

        // Minimizes the ribbon to its tab strip, or restores it when it is minimized.
        internal void ChangeToMinimumSize()
        {
            // Guards against reentry during a toggle; finally clears the flag even if a step
            // throws.
            if (Minimizing) return;
            Minimizing = true;
            try
            {
                _ribbon.CloseAllPopups();
                IsHidden = !IsHidden;
                var tab = SelectedTab;
                if (tab != null)
                {
                    // The selected tab shows as checked only while its group row is shown.
                    tab.Checked = !IsHidden;
                    tab.RefreshGroups();
                }
                SetGroupRow();
                _ribbon.AdjustMaximumSize();
                InvalidateView();
            }
            finally
            {
                Minimizing = false;
            }
        }

        private void SetGroupRow()
        {
            if (_groupRow != null)
                _root.Children.Remove(_groupRow);
            // The conditional binds loosest: minimized gives null, otherwise the selected tab's
            // content area or, failing that, the empty row.
            _groupRow = IsHidden ? null : SelectedTab?.ContentArea ?? (Element)_emptyRow;
            if (_groupRow != null)
                _root.Children.Add(_groupRow);
        }

        // Wraps, then collapses, the last groups of the tab until they fit the width.
        private void FitGroups(XRibbonTab tab, int width)
        {
            var groups = tab.Groups.Where(g => g.Visible).ToList();
            var sizing = groups.Select(g => GroupSizing.Normal).ToArray();
            var contentStyle = Style[XRibbonStyles.TabContentArea];
            width -= contentStyle.Padding.Horizontal + contentStyle.Border.Horizontal;
            // Example: 590 wide after padding and border, groups 250, 200 and 200. The wrap pass
            // sets the last group to Wrap and checks again; if the sum is now 590 or less it
            // stops, otherwise it moves left, and the collapse pass starts again from the right.
            // If the groups still overflow with all collapsed, they all stay collapsed.
            foreach (var step in new[] { GroupSizing.Wrap, GroupSizing.Collapsed })
            {
                for (var i = groups.Count - 1; i >= 0 && GroupsWidth(groups, sizing) > width; i--)
                    sizing[i] = step;
            }
            // Sizings and the refresh change only when the result differs, since this runs on
            // every arrange.
            if (groups.Select(g => g.Sizing).SequenceEqual(sizing))
                return;
            for (var i = 0; i < groups.Count; i++)
                groups[i].Sizing = sizing[i];
            tab.RefreshGroups();
        }

        private int GroupsWidth(List<XRibbonGroup> groups, GroupSizing[] sizing)
        {
            return groups.Select((g, i) => g.GetWidth(sizing[i], Style)).Sum();
        }

        private class AreaElement : Element
        {
            private readonly RibbonLayoutState _state;

            internal AreaElement(RibbonLayoutState state)
            {
                _state = state;
            }

            protected override Size MeasureContent()
            {
                var tabRow = _state.TabScroll.GetPreferredSize();
                var buttons = _state.FormButtons?.GetPreferredSize() ?? Size.Empty;
                // The window buttons sit beside the tabs, so their widths add and the taller one
                // sets the row height, with the group row stacked below. Example: tabs 500×30,
                // buttons 120×32 and groups 600×90 give 620×122.
                tabRow = new Size(tabRow.Width + buttons.Width, System.Math.Max(tabRow.Height, buttons.Height));
                var groupRow = _state._groupRow?.GetPreferredSize() ?? Size.Empty;
                return new Size(System.Math.Max(tabRow.Width, groupRow.Width), tabRow.Height + groupRow.Height);
            }

            protected override void ArrangeChildren(Rectangle content)
            {
                var tabHeight = _state.TabScroll.GetPreferredSize().Height;
                var buttonsWidth = 0;
                if (_state.FormButtons != null)
                {
                    var buttons = _state.FormButtons.GetPreferredSize();
                    buttonsWidth = buttons.Width;
                    tabHeight = System.Math.Max(tabHeight, buttons.Height);
                    // The buttons sit at the top right; the tab strip gets the rest of the width
                    // at the row's full height.
                    _state.FormButtons.Arrange(new Rectangle(content.Right - buttonsWidth, content.Top, buttonsWidth, buttons.Height));
                }
                _state.TabScroll.Arrange(new Rectangle(content.Left, content.Top, content.Width - buttonsWidth, tabHeight));
                var selected = _state.SelectedTab;
                if (selected != null)
                    _state.TabScroll.ScrollToPendingElement(selected);
                if (_state._groupRow == null)
                    return;
                // Groups are fitted to the full content width before arranging, and only for a
                // tab's content area, never for the empty row.
                if (selected != null && _state._groupRow == selected.ContentArea)
                    _state.FitGroups(selected, content.Width);
                _state._groupRow.Arrange(new Rectangle(content.Left, content.Top + tabHeight, content.Width, content.Height - tabHeight));
            }
        }
    }
}
