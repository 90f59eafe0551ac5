/*
 * Hosts a ribbon as a control docked at the top, with public collections of tabs and contextual
 * tab groups, and hands layout to a RibbonLayoutState whose root element it draws. Any change to
 * either collection gives every tab and group this ribbon and calls UpdateState, which rebuilds,
 * restyles, reselects and resizes. A KeyTipMode filter stays registered for the control's
 * lifetime, and the hosting form's size, style and activation events keep the window buttons
 * current. Accessibility children and identity DPI conversions come through the nested accessible
 * object and the explicit interface members.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    public class C1Ribbon : ElementControl, IRibbonControl, IRibbonItem
    {
        /// <summary>
        /// True only while BuildTabs runs; items read it as IRibbonItem.Initializing.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// The form whose events are hooked, kept so that they can be unhooked when the parent
        /// changes.
        /// </summary>
        private Form _form;

        public C1Ribbon()
        {
            Dock = DockStyle.Top;
            // AreaRibbon must exist before the collection handlers and KeyTips, because both reach
            // it through UpdateState and key-tip entry.
            AreaRibbon = new RibbonLayoutState(this);
            RootElement = AreaRibbon.Root;
            Tabs.CollectionChanged += OnTabsChanged;
            ContextualTabGroups.CollectionChanged += OnTabsChanged;
            KeyTips = new KeyTipMode(this);
            // The filter sees messages for the whole application and stays until Dispose removes
            // it.
            Application.AddMessageFilter(KeyTips);
            UpdateState(true, true);
        }

        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();

        public ObservableCollection<RibbonContextualTabGroup> ContextualTabGroups { get; } = new ObservableCollection<RibbonContextualTabGroup>();

        public bool Minimized
        {
            get { return AreaRibbon.IsHidden; }
            set
            {
                // ChangeToMinimumSize toggles, so it runs only when the requested state differs;
                // setting the current value does nothing.
                if (value != AreaRibbon.IsHidden)
                    AreaRibbon.ChangeToMinimumSize();
            }
        }

        public bool AllowMinimize { get; set; } = true;

        public bool AllowContextMenu { get; set; } = true;

        // A tab with an image shows no caption.
        public bool IsDefaultSizeToText { get; set; } = true;

        public int MinImageHorizontalPadding { get; set; } = 12;

        internal RibbonLayoutState AreaRibbon { get; }

        internal KeyTipMode KeyTips { get; }

        internal bool ShouldRefreshGroups { get; set; }

        internal bool BlockTemporaryTransition { get; set; }

        internal List<XRibbonDropDownBase> OpenDropDowns { get; } = new List<XRibbonDropDownBase>();

        internal IRibbonPopup HostForm => FindForm() as IRibbonPopup;

        internal void CloseAllPopups()
        {
            // Iterates over a copy, so drop-downs can leave OpenDropDowns as they close without
            // breaking the loop.
            foreach (var dropDown in OpenDropDowns.ToArray())
                dropDown.IsDroppedDown = false;
            AreaRibbon.ContextMenu.Close();
        }

        internal void ResetShownTab()
        {
            foreach (var tab in AreaRibbon.AllTabs)
            {
                if (tab.DropDownElement != null)
                    tab.DropDownElement.IsDroppedDown = false;
            }
        }

        /// <summary>
        /// The order matters: the tab strip is rebuilt, then styles give every tab's group row its
        /// height, then a tab is reselected if the old one is gone, and last the height is
        /// recomputed. UpdateState(false, true) only restyles; (false, false) only invalidates and
        /// resizes.
        /// </summary>
        internal void UpdateState(bool rebuild, bool restyle = false)
        {
            if (rebuild)
            {
                _initializing = true;
                try
                {
                    AreaRibbon.BuildTabs();
                }
                finally
                {
                    _initializing = false;
                }
            }
            if (rebuild || restyle)
                AreaRibbon.ApplyStyles();
            if (rebuild)
                AreaRibbon.OnChangeTab();
            AreaRibbon.InvalidateView();
            AdjustMaximumSize();
        }

        internal void AdjustMaximumSize()
        {
            // The preferred height is the tab row plus the group row, so a minimized ribbon
            // shrinks to its tab row.
            Height = AreaRibbon.Root.GetPreferredSize().Height;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Any resize closes open drop-downs and the context menu unless
            // BlockTemporaryTransition is set.
            if (!BlockTemporaryTransition)
                CloseAllPopups();
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new RibbonAccessibleObject(this);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Unhooking the old form first keeps handlers from stacking when the ribbon moves;
            // when the ribbon is on no form, FindForm gives null and nothing is hooked.
            if (_form != null)
            {
                _form.Resize -= OnFormChanged;
                _form.StyleChanged -= OnFormChanged;
                _form.Activated -= OnFormChanged;
                _form.Deactivate -= OnFormChanged;
            }
            _form = FindForm();
            if (_form != null)
            {
                _form.Resize += OnFormChanged;
                _form.StyleChanged += OnFormChanged;
                _form.Activated += OnFormChanged;
                _form.Deactivate += OnFormChanged;
            }
            // Window buttons come or go with the form, and they can change the height of the tab
            // row.
            AreaRibbon.UpdateFormButtons();
            AdjustMaximumSize();
        }

        private void OnFormChanged(object sender, EventArgs e)
        {
            AreaRibbon.UpdateFormButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Application.RemoveMessageFilter(KeyTips);
            base.Dispose(disposing);
        }

        private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Stamps the ribbon on every tab and group, not only the added ones, so a reset or
            // move needs no separate case.
            foreach (var tab in Tabs)
                tab.Ribbon = this;
            foreach (var group in ContextualTabGroups)
                group.Ribbon = this;
            UpdateState(true, true);
        }

        // The ribbon's accessible children: the tab list, the selected tab's content, the window buttons.
        private class RibbonAccessibleObject : ControlAccessibleObject
        {
            private readonly C1Ribbon _ribbon;

            internal RibbonAccessibleObject(C1Ribbon ribbon)
                : base(ribbon)
            {
                _ribbon = ribbon;
            }

            /// <summary>
            /// Rebuilt on each call, so count and indexes follow minimizing, tab selection and
            /// button visibility; an index past the end throws from the list indexer.
            /// </summary>
            private List<IAccessibleRibbonItem> Items
            {
                get
                {
                    var area = _ribbon.AreaRibbon;
                    var items = new List<IAccessibleRibbonItem> { area.TabsPanel };
                    if (area.SelectedTab != null && !area.IsHidden)
                        items.Add((IAccessibleRibbonItem)area.SelectedTab.ContentElement);
                    if (area.FormButtons != null)
                        items.AddRange(area.FormButtons.Children.OfType<IAccessibleRibbonItem>().Where(b => b.Element.Visible));
                    return items;
                }
            }

            public override int GetChildCount()
            {
                return Items.Count;
            }

            public override AccessibleObject GetChild(int index)
            {
                return Items[index].AccessibilityObject;
            }
        }

        /// <summary>
        /// Null when the ribbon is not sited or when its site has no IRibbonDesigner.
        /// </summary>
        IRibbonDesigner IRibbonControl.ClientDesigner => Site?.GetService(typeof(IRibbonDesigner)) as IRibbonDesigner;

        void IRibbonControl.Update(bool rebuild, bool restyle)
        {
            UpdateState(rebuild, restyle);
        }

        RibbonStyle IRibbonControl.RibbonStyle => AreaRibbon.Style.RibbonStyles;

        bool IRibbonControl.DesignMode => DesignMode;

        IRibbonControl IRibbonItem.RibbonControl => this;

        bool IRibbonItem.Initializing => _initializing;

        // Mono has no per-monitor DPI: logical units are device units.
        Thickness IRibbonItem.LogicalToDeviceThickness(Thickness value) => value;

        int ISupportDpi.LogicalToDeviceUnits(int value) => value;

        Size ISupportDpi.LogicalToDeviceUnits(Size value) => value;

        Thickness ISupportDpi.LogicalToDeviceUnits(int left, int top, int right, int bottom) => new Thickness(left, top, right, bottom);
    }
}
