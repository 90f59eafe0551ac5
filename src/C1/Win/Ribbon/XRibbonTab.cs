/*
 * Represents one ribbon tab as a radio-button style element with an icon child and a caption
 * child. It also owns the tab's groups, the buttons that stand in for collapsed groups, and the
 * scroll panel that shows them. RefreshGroups rebuilds that content from _ribbonGroups and ends by
 * calling ApplyStyles. When the ribbon area is hidden, it moves everything into a
 * RibbonTabDropDown, and key tips, accessibility and GetElementAt then read the groups from that
 * drop-down's pane. Mouse handlers share _bFlagMouseDown and _bFlagDoubleClick: a left press while
 * hot selects the tab through OnClick, and a later double-click can minimize the ribbon.
 * UpdateStyle supplies the colors and fonts for the tab, its caption and its image, depending on
 * the checked, hot and enabled states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Hidden from editors; one instance exists per IRibbonItem that is passed to the constructor,
    /// and the rest of the ribbon reaches that item through RibbonItem.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class XRibbonTab : RadioButtonElement, IRibbonElement, IToolTipElement, IFloatiePlacement, IKeyTipController, IAccessibleRibbonItem
    {
        #region Fields

        /// <summary>
        /// Created on the first read of AccessibilityObject and reused afterwards.
        /// </summary>
        private TabAccessibleObject _accessibleObject;
        private TabTextElement _textElement;
        private RibbonTabColor _colorVariation;
        private TabGroupsPanel _groupsPanel;
        /// <summary>
        /// Set only by a left press while the tab is hot; OnDoubleClick does nothing unless it is
        /// set, and any new press clears it first.
        /// </summary>
        private bool _bFlagDoubleClick;
        /// <summary>
        /// Records that ApplyTextLayout copied the caption into ToolTipText, so that a later layout
        /// can clear it again without wiping a tooltip given through SetToolTip.
        /// </summary>
        private bool _bToolTipTextFromText;
        /// <summary>
        /// True between a left press and the left release or a lost capture; while it is set,
        /// OnMouseMove recomputes IsHot by hit testing.
        /// </summary>
        private bool _bFlagMouseDown;
        /// <summary>
        /// Stays hidden until ApplyImageStyle finds that the element shows a non-default image.
        /// </summary>
        private readonly IconElementWithStates _imageElement;
        private readonly RibbonTabScrollPanel _contentArea;
        /// <summary>
        /// Exists only after RefreshGroups ran while the ribbon area was hidden; the groups then
        /// live in its pane instead of ContentElement, until ClearDropDown disposes it.
        /// </summary>
        private RibbonTabDropDown _dropDown;
        /// <summary>
        /// Kept upper-case by the KeyTip setter; when it is empty, GetKeyTipText falls back to the
        /// caption.
        /// </summary>
        private string _keyTip = string.Empty;

        /// <summary>
        /// Full list of the tab's groups, collapsed ones included; RefreshGroups decides where each
        /// one is placed.
        /// </summary>
        private readonly List<XRibbonGroup> _ribbonGroups = new List<XRibbonGroup>();
        /// <summary>
        /// Buttons added during the last RefreshGroups for collapsed groups; ClearGroupButtons
        /// detaches their content and empties the list.
        /// </summary>
        private readonly List<XRibbonGroupButton> _groupButtons = new List<XRibbonGroupButton>();
        private readonly IconSet _iconSet = new IconSet();
        private bool _imageVisible = true;
        /// <summary>
        /// Checked by OnClick before it opens the drop-down of a newly selected tab.
        /// </summary>
        private bool _allowDropDown = true;

        #endregion
        #region Constructor and Destructor

        internal XRibbonTab(IRibbonItem ribbonItem)
        {
            RibbonItem = ribbonItem;

            ToolTipText = string.Empty;
            // The scroll panel gets this tab as its owner; its TabContent becomes ContentElement,
            // which is where groups are placed.
            _contentArea = new RibbonTabScrollPanel(this);
            _imageElement = new IconElementWithStates(RibbonItem);

            _imageElement.AllowImageScaling = true;
            _imageElement.Visible = false;

            _textElement = new TabTextElement(null);
            // The image must be added before the text so that it is painted first.
            Children.Add(_imageElement); // add image first to be painted first
            Children.Add(_textElement);

            // Built now but placed into the content only by RefreshGroups, and only when groups
            // are synced and the panel is visible.
            _groupsPanel = new TabGroupsPanel(RibbonItem);
            // Every add to or removal from the icon set triggers UpdateRibbonModel; ClearContent
            // removes this handler.
            _iconSet.CollectionChanged += OnIconSetChanged;
        }

        /// <summary>
        /// Tears the content down: it unsubscribes from the icon set, empties the panel, disposes
        /// the drop-down, detaches the group buttons and forgets the group list, so a later
        /// RefreshGroups has no groups to re-add.
        /// </summary>
        internal void ClearContent()
        {
            _iconSet.CollectionChanged -= OnIconSetChanged;
            ContentElement.Children.Clear();
            ClearDropDown();
            ClearGroupButtons();
            _ribbonGroups.Clear();
        }


        #endregion

        #region IFloatiePlacement, IKeyTipController

        string IFloatiePlacement.GetKeyTipText()
        {
            var description = string.Empty;
            if (IsVisible)
            {
                // An explicit KeyTip takes precedence; otherwise the caption
                // without its mnemonic marker is used. An invisible tab returns an empty string.
                description = _keyTip;
                if (description.Length == 0)
                    description = RibbonUtil.StripMnemonic(Text);
            }
            return description;
        }

        /// <summary>
        /// Centers the popup horizontally and puts its top three quarters of the way down the tab;
        /// for bounds (10,20,80,24) and popup 30x16, X = (80-30)/2+10 = 35 and Y = 24*3/4+20 = 38.
        /// </summary>
        Point IFloatiePlacement.ComputePosition(Size popupSize, Rectangle bounds)
        {
            return new Point((bounds.Width - popupSize.Width) / 2 + bounds.X, bounds.Height * 3 / 4 + bounds.Y);
        }

        /// <summary>
        /// Activating the key tip selects the tab first. DoEvents lets pending messages run, such
        /// as those from the click and any drop-down opening, before this tab is returned as the
        /// controller that registers its groups' key tips.
        /// </summary>
        IKeyTipController IFloatiePlacement.GetKeyTipController()
        {
            base.PerformClick();
            Application.DoEvents();
            return this;
        }

        /// <summary>
        /// Only the checked tab contributes. Invisible children are skipped, group buttons add
        /// themselves, groups add their own inner elements, and any other child, such as the groups
        /// panel, adds nothing.
        /// </summary>
        void IKeyTipController.RegisterKeyTips(List<IFloatiePlacement> hotTrackElement)
        {
            if (!Checked) return;

            var c1Ribbon = (C1Ribbon)RibbonItem.RibbonControl;
            var childElementList = ContentElement.Children;

            // A minimized ribbon shows the groups inside the drop-down's pane, so the key tips
            // must come from that list.
            if (c1Ribbon.Minimized && _dropDown != null)
            {
                childElementList = (_dropDown.Content as DropDownPane).ContentArea.Children;
            }

            for (var i = 0; i < childElementList.Count; i++)
            {
                var element = childElementList[i];
                if (!element.Visible) continue;

                if (element is XRibbonGroupButton)
                {
                    hotTrackElement.Add((IFloatiePlacement)element);
                }
                else
                {
                    if (element is XRibbonGroup grp)
                        grp.AddHotTrackElement(hotTrackElement);
                }
            }
        }

        /// <summary>
        /// Leaving key-tip mode closes this tab's drop-down if it has one.
        /// </summary>
        void IKeyTipController.ClearKeyTips()
        {
            if (_dropDown != null)
                _dropDown.IsDroppedDown = false;
        }

        #endregion

        #region Properties

        internal string KeyTip
        {
            get { return _keyTip; }
            // A null value is stored as an empty string, and any other value is upper-cased with
            // the current culture, so "h" becomes "H".
            set
            {
                _keyTip = value != null ?
                    value.ToUpper(System.Globalization.CultureInfo.CurrentCulture)
                    : string.Empty;
            }
        }

        Element IAccessibleRibbonItem.Element => this;

        AccessibleObject IAccessibleRibbonItem.AccessibilityObject
        {
            get { return _accessibleObject ?? (_accessibleObject = new TabAccessibleObject(this)); }
        }

        AccessibleRole IAccessibleRibbonItem.AccessibilityRole => AccessibleRole.PageTab;

        /// <summary>
        /// Uses the item's Name, and falls back to the caption without its mnemonic marker when
        /// that name is null or empty.
        /// </summary>
        string IAccessibleRibbonItem.Name
        {
            get
            {
                var name = RibbonItem.Name;
                if (string.IsNullOrEmpty(name))
                    name = RibbonUtil.StripMnemonic(Text);
                return name;
            }
        }

        /// <summary>
        /// Always reads as empty; assignments are ignored.
        /// </summary>
        string IAccessibleRibbonItem.AccessibleName { get => string.Empty; set { } }

        /// <summary>
        /// Selected mirrors Checked, and HasPopup is reported whenever the ribbon area is hidden,
        /// which is the state in which RefreshGroups puts the groups into a drop-down.
        /// </summary>
        AccessibleStates IAccessibleRibbonItem.AccessibilityStates
        {
            get
            {
                var state = default(AccessibleStates);
                if (Checked)
                    state |= AccessibleStates.Selected;
                if (((C1Ribbon)RibbonItem.RibbonControl).AreaRibbon.IsHidden)
                    state |= AccessibleStates.HasPopup;
                return state;

            }
        }

        /// <summary>
        /// Exposes the drop-down's elements only for the checked tab of a hidden ribbon area, and
        /// returns null otherwise. It relies on RefreshGroups having created _dropDown in that
        /// state.
        /// </summary>
        ArrayList IAccessibleRibbonItem.Children
        {
            get
            {
                if (Checked && ((C1Ribbon)RibbonItem.RibbonControl).AreaRibbon.IsHidden)
                    return _dropDown.Content.GetSelfAndAllChildren();
                return null;
            }
        }

        string IAccessibleRibbonItem.AccessibleDescription => "Switch";

        /// <summary>
        /// Reset selects the tab by running the same path as a mouse click.
        /// </summary>
        void IAccessibleRibbonItem.ResetAccessibility()
        {
            RaiseClick();
        }

        void IAccessibleRibbonItem.ReleaseAccessibility() { }

        #endregion

        internal IconElementWithStates IconElement => _imageElement;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public TextElement TextElement => _textElement;

        internal List<XRibbonGroup> Groups => _ribbonGroups;

        internal List<XRibbonGroupButton> GroupButtons => _groupButtons;

        internal IconSet Icons => _iconSet;

        private void OnIconSetChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateRibbonModel();
        }

        internal GroupStyleSet GroupStyleSet => _groupsPanel.StyleSet;

        public IRibbonItem RibbonItem { get; }

        internal RibbonTab RibbonTabItem => (RibbonTab)RibbonItem;

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        internal bool ImageVisible
        {
            get { return _imageVisible; }
            set { _imageVisible = value; }
        }

        internal RibbonTabColor TabColor
        {
            get { return _colorVariation; }
            // Acts only on a real change, and then asks the ribbon, if it is attached, to update
            // its state.
            set { if (_colorVariation != value) { _colorVariation = value; ((C1Ribbon)RibbonItem.RibbonControl)?.UpdateState(false); } }
        }

        internal string Text
        {
            get { return _textElement.Text; }
            // Null is stored as empty. A changed caption triggers a ribbon update and then a new
            // caption measurement, and only while the tab is visible and attached to a ribbon.
            set
            {
                if (value == null) value = string.Empty;
                if (_textElement.Text != value)
                {
                    _textElement.Text = value;
                    var ribbonControl = RibbonItem.RibbonControl;
                    if (ribbonControl != null && IsVisible)
                    {
                        ribbonControl.Update(false, true);
                        UpdateCaptionSize();
                    }
                }
            }
        }

        internal Element ContentElement => ContentArea.TabContent;

        internal RibbonTabScrollPanel ContentArea => _contentArea;

        internal bool IsInDesignMode()
        {
            var ribbonControl = RibbonItem.RibbonControl;
            return ribbonControl != null && ribbonControl.DesignMode;
        }

        internal RibbonTabDropDown DropDownElement
        {
            get { return _dropDown; }
            private set { _dropDown = value; }
        }

        internal RibbonStyle ActiveRibbonStyle
        {
            get
            {
                return RibbonItem.RibbonControl?.RibbonStyle;
            }
        }

        internal bool AllowDropDown
        {
            get { return _allowDropDown; }
            set { _allowDropDown = value; }
        }

        /// <summary>
        /// Counts only the visible group items that the groups panel holds.
        /// </summary>
        internal int GetGroupsLayoutCount()
        {
            return _groupsPanel.VisibleGroupItemsCount();
        }

        /// <summary>
        /// Takes the first child out of each button's content and then empties the list;
        /// RefreshGroups calls this before it assigns groups to the buttons again.
        /// </summary>
        internal void ClearGroupButtons()
        {
            foreach (var groupButton in GroupButtons)
            {
                groupButton.Content.Children.RemoveAt(0);
            }
            GroupButtons.Clear();
        }

        /// <summary>
        /// Empties the pane's children before disposing the drop-down, then clears the reference so
        /// that later code sees no drop-down.
        /// </summary>
        internal void ClearDropDown()
        {
            if (_dropDown != null)
            {
                (_dropDown.Content as DropDownPane).ContentArea.Children.Clear();
                _dropDown.Dispose();
                _dropDown = null;
            }
        }

        /// <summary>
        /// Skipped while the item is initializing; otherwise it invalidates the ribbon area,
        /// reports a tab change and updates the ribbon state.
        /// </summary>
        internal void NotifyRibbonChanged()
        {
            if (!RibbonItem.Initializing)
            {
                var c1Ribbon = (C1Ribbon)RibbonItem.RibbonControl;
                c1Ribbon.AreaRibbon.InvalidateView();
                c1Ribbon.AreaRibbon.OnChangeTab();
                c1Ribbon.UpdateState(true, true);
            }
        }

        /// <summary>
        /// Indexes the visible list of groups: if the first content child is the drop-down, the
        /// index applies to the drop-down pane's children instead.
        /// </summary>
        internal Element GetElementAt(int index)
        {
            var childElementList = ContentElement.Children;
            if (childElementList.Count > 0 && childElementList[0] is RibbonTabDropDown)
            {
                childElementList = (_dropDown.Content as DropDownPane).ContentArea.Children;
            }

            return childElementList[index];
        }

        internal bool HasVisibleGroups
        {
            get
            {
                return _ribbonGroups.Find(x => x.Visible) != null;
            }
        }

        /// <summary>
        /// FindLast returns null when no group is visible.
        /// </summary>
        internal XRibbonGroup LastVisibleGroup
        {
            get
            {
                return _ribbonGroups.FindLast(x => x.Visible);
            }
        }

        internal bool IsPanelVisible => _groupsPanel.Visible;

        /// <summary>
        /// Call to remove the internal collections of RibbonGroups to force the RibbonTab to recreate its groups.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RefreshGroups()
        {
            // The groups panel refreshes its own area before the content is rebuilt.
            _groupsPanel.UpdateTabArea();

            var ribbon = (C1Ribbon)RibbonItem.RibbonControl;
            // Raised for the duration of the rebuild and lowered after the styles are applied.
            ribbon.ShouldRefreshGroups = true;
            ContentElement.Children.Clear(); // remove all groups from panel
            ClearDropDown();
            ClearGroupButtons();

            var groups = ContentElement.Children;
            var areaRibbon = ribbon.AreaRibbon;

            // re-add the groups if tab is in mini style
            if (areaRibbon.IsHidden)
            {
                // In a hidden ribbon area the content holds only the drop-down, and the loop below
                // fills the drop-down's pane instead.
                _dropDown = new RibbonTabDropDown(RibbonItem);
                groups.Add(_dropDown);
                groups = (_dropDown.Content as DropDownPane).ContentArea.Children;
            }

            // readd all the groups
            for (var i = 0; i < _ribbonGroups.Count; i++)
            {
                var group = _ribbonGroups[i];
                // Wrap-sized groups are updated before they are placed.
                if (group.Sizing == GroupSizing.Wrap)
                {
                    group.UpdateGroup();
                }

                // Non-collapsed groups are added as they are; a collapsed group is shown through a
                // button. The button is created the first time the group collapses and reused by
                // later refreshes.
                if (group.Sizing != GroupSizing.Collapsed)
                {
                    groups.Add(group);
                }
                else
                {
                    // add the group button
                    var groupButton = group.GroupButton;
                    if (groupButton == null)
                    {
                        groupButton = new XRibbonGroupButton(RibbonItem);
                        group.GroupButton = groupButton;
                    }
                    groupButton.SetContent(group);
                    GroupButtons.Add(groupButton);
                    groups.Add(groupButton);
                }
            }

            // sync all the groups
            if (areaRibbon.IsSyncGroups)
            {
                // The groups panel is synced with the group list, and appended after all the
                // groups only when it is visible.
                _groupsPanel.SyncGroups(_ribbonGroups);
                if (_groupsPanel.Visible)
                {
                    groups.Add(_groupsPanel);
                }
            }

            // Styles are applied to the list that was actually filled, which is the pane's list
            // when the area is hidden.
            ApplyStyles(areaRibbon.Style, groups);
            ribbon.ShouldRefreshGroups = false;
        }

        internal void SetToolTip(string str)
        {
            // Marks the tooltip as explicit, so ApplyTextLayout neither clears it nor, when it is
            // non-empty, overwrites it with the caption.
            _bToolTipTextFromText = false;
            if (str == null) str = string.Empty;
            ToolTipText = str;
        }

        /// <summary>
        /// The fore color starts as transparent and takes the palette color only when that color
        /// has a nonzero alpha. The icon is then taken from the icon set for the normal state, and
        /// the image is shown only when the element is not on its default image.
        /// </summary>
        internal void ApplyImageStyle(RibbonStyle ribbonStyle, StyleImagePalette colorId = StyleImagePalette.RibbonItem)
        {
            var fg = Color.Transparent;
            _imageElement.Style.ForeColor = fg;
            if (ribbonStyle != null)
            {
                fg = ribbonStyle.GetForeColor(colorId);
            }

            if (fg.A != 0)
            {
                _imageElement.Style.ForeColor = fg;
            }

            _imageElement.ShowAsMonochrome = ShowAsMonochrome.MonochromeIfDisabled;
            _imageElement.SetIcon(IconVisualState.Normal, _iconSet);
            _imageElement.Visible = !_imageElement.IsDefaultImage;
        }

        /// <summary>
        /// Enforces a horizontal padding of at least twice 4 logical units. It splits that padding
        /// with the smaller half on the left and keeps 2 on top and bottom. If 4 logical units map
        /// to 4 device units, a request of 5 becomes 8 (4 and 4), and 11 stays as 11 (5 and 6).
        /// </summary>
        internal void ApplyPadding(int minImageHorizontalPadding)
        {
            var tabStyle = Style;
            if (tabStyle != null)
            {
                if (minImageHorizontalPadding < RibbonItem.LogicalToDeviceUnits(4) << 1)
                {
                    minImageHorizontalPadding = RibbonItem.LogicalToDeviceUnits(4) << 1;
                }
                var padding = new Thickness(minImageHorizontalPadding >> 1, 2, minImageHorizontalPadding - (minImageHorizontalPadding >> 1), 2);
                tabStyle.Padding = padding;
                // A style without an owner also gets the same padding in its hot, pressed and
                // hot-pressed states.
                if (tabStyle.Owner == null)
                {
                    tabStyle.Hot.Padding = padding;
                    tabStyle.Pressed.Padding = padding;
                    tabStyle.HotPressed.Padding = padding;
                }
            }
        }

        /// <summary>
        /// Shows the caption when it is non-empty and either the ribbon is not in default
        /// size-to-text mode or the tab has no real image. With isDefault true and a custom icon,
        /// the text is hidden and only the icon remains.
        /// </summary>
        internal void ApplyTextLayout(int minImageHorizontalPadding, bool isDefault)
        {
            var visible = (_textElement.Text.Length > 0 && (!isDefault || _imageElement.IsDefaultImage));
            _textElement.Visible = visible;

            // When the caption is hidden, its text becomes the tooltip outside design mode, unless
            // an explicit tooltip exists. In every other case, a tooltip copied earlier is cleared
            // and an explicit one is left alone.
            if (!visible && _textElement.Text.Length > 0
                && (_bToolTipTextFromText || ToolTipText.Length == 0)
                && !IsInDesignMode())
            {
                ToolTipText = _textElement.Text;
                _bToolTipTextFromText = true;
            }
            else
            {
                if (_bToolTipTextFromText)
                {
                    _bToolTipTextFromText = false;
                    ToolTipText = string.Empty;
                }
            }

            var tabStyle = Style;
            if (tabStyle != null)
            {
                // A visible caption uses the given minimum padding with 2 logical units; an
                // icon-only tab uses a fixed 6 and 2 logical units scaled to the device.
                var padding = (visible) ? new Thickness(minImageHorizontalPadding, RibbonItem.LogicalToDeviceUnits(2)) : RibbonItem.LogicalToDeviceThickness(new Thickness(6, 2));
                tabStyle.Padding = padding;
                if (tabStyle.Owner == null)
                {
                    tabStyle.Hot.Padding = padding;
                    tabStyle.Pressed.Padding = padding;
                    tabStyle.HotPressed.Padding = padding;
                }
            }
        }


        /// <summary>
        /// Fills the dynamic style named by ds.Name for the tab, its caption or its image, and
        /// returns false for any other name so that the name is left unhandled. Parent being a
        /// ContextTabGroupPanel marks the tab as part of a contextual group, whose color variation
        /// picks the colors.
        /// </summary>
        protected override bool UpdateStyle(DynamicStyle ds, Element te)
        {
            var ssRibbon = (XStyleSet)ds.Owner;
            var rStyle = ssRibbon.RibbonStyles;
            var styleColorSet = rStyle.ColorSet;
            var grp = Parent as ContextTabGroupPanel;

            switch (ds.Name)
            {
                case XRibbonStyles.Tab:
                    {
                        // A checked tab gets a border line of TabLineHeight; a hot unchecked tab
                        // gets the thinner or thicker TabLineHotHeight line and the hot border
                        // color instead.
                        if (CheckState == CheckState.Checked)
                        {
                            ds.Border = RibbonItem.LogicalToDeviceUnits(0, 0, 0, rStyle.ConstSet[StyleConst.TabLineHeight]);
                            if (grp != null)
                            {
                                // Color variations that are not listed here leave the border brush
                                // as it was.
                                switch (grp.TabGroup.ColorVariation)
                                {
                                    case RibbonTabColor.Blue:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Blue); break;
                                    case RibbonTabColor.Cyan:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Cyan); break;
                                    case RibbonTabColor.Green:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Green); break;
                                    case RibbonTabColor.Orange:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Orange); break;
                                    case RibbonTabColor.Red:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Red); break;
                                    case RibbonTabColor.Violet:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Violet); break;
                                    case RibbonTabColor.Yellow:
                                        ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabGroupLine_Yellow); break;
                                }
                            }
                            else
                            {
                                ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabCaptionBorder);
                            }
                        }
                        else if (IsHot)
                        {
                            ds.Border = RibbonItem.LogicalToDeviceUnits(0, 0, 0, rStyle.ConstSet[StyleConst.TabLineHotHeight]);
                            ds.BorderBrush = styleColorSet.GetBrush(StyleColor.TabCaptionHotBorder);
                        }
                        // Back color
                        StyleColor backColor = IsHot ? StyleColor.TabSelection_Hot : StyleColor.TabSelection;
                        // A background brush is set only when the color set defines a non-empty
                        // selection color for the current hot state.
                        if (styleColorSet[backColor] != Color.Empty)
                        {
                            ds.BackBrushProvider = styleColorSet.GetBrushProvider(backColor);
                        }
                        return true;
                    }
                case XRibbonStyles.TabText:
                    {
                        // The disabled color wins when either the element or the RibbonTab item is
                        // disabled, and in that case no font is assigned.
                        if (IsEnabled == false || RibbonTabItem.Enabled == false)
                        {
                            ds.ForeColor = styleColorSet[StyleColor.DisabledTabText];
                        }
                        else
                        {
                            if (grp != null)
                            {
                                switch (grp.TabGroup.ColorVariation)
                                {
                                    case RibbonTabColor.Blue:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotBlueGroupTabText : StyleColor.BlueGroupTabText]; break;
                                    case RibbonTabColor.Cyan:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotCyanGroupTabText : StyleColor.CyanGroupTabText]; break;
                                    case RibbonTabColor.Green:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotGreenGroupTabText : StyleColor.GreenGroupTabText]; break;
                                    case RibbonTabColor.Orange:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotOrangeGroupTabText : StyleColor.OrangeGroupTabText]; break;
                                    case RibbonTabColor.Red:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotRedGroupTabText : StyleColor.RedGroupTabText]; break;
                                    case RibbonTabColor.Violet:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotVioletGroupTabText : StyleColor.VioletGroupTabText]; break;
                                    case RibbonTabColor.Yellow:
                                        ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotYellowGroupTabText : StyleColor.YellowGroupTabText]; break;

                                }
                            }
                            else
                            {

                                // A checked tab uses the selected colors. A hot unchecked tab uses
                                // HotTabText, and when that color is empty it falls back to
                                // HotSelectedTabText. Any other tab uses TabText.
                                bool bUseDefaultText = (CheckState == CheckState.Checked);
                                if (!bUseDefaultText)
                                {
                                    if (IsHot)
                                    {
                                        var hotColor = styleColorSet[StyleColor.HotTabText];
                                        if (hotColor != Color.Empty)
                                        {
                                            ds.ForeColor = hotColor;
                                        }
                                        else
                                        {
                                            bUseDefaultText = true;
                                        }
                                    }
                                    else
                                    {
                                        ds.ForeColor = styleColorSet[StyleColor.TabText];
                                    }
                                }
                                if (bUseDefaultText)
                                {
                                    ds.ForeColor = styleColorSet[IsHot ? StyleColor.HotSelectedTabText : StyleColor.SelectedTabText];
                                }
                            }
                            // Fonts are written to the target element te, not to ds: the selected
                            // font when checked, the hot font when hot, and the normal font
                            // otherwise.
                            if (CheckState == CheckState.Checked)
                            {
                                te.Style.Font = ssRibbon[XRibbonStyles.TabSelectedText].Font;
                            }
                            else
                            {
                                if (IsHot)
                                {
                                    te.Style.Font = ssRibbon[XRibbonStyles.TabHotText].Font;
                                }
                                else
                                {
                                    te.Style.Font = ssRibbon[XRibbonStyles.TabText].Font;
                                }
                            }
                        }

                        return true;
                    }
                case XRibbonStyles.TabImage:
                    ds.ForeColor = styleColorSet[StyleColor.Text];
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Measures the caption in the normal, hot and selected fonts and keeps whichever
        /// measurement is wider or taller than the one kept so far. With normal 40x15, hot 42x15
        /// and selected 41x16, hot replaces normal, then selected replaces hot because it is
        /// taller, and 41x16 is inflated by the selected style.
        /// </summary>
        private void UpdateCaptionSize()
        {
            var style = ((C1Ribbon)RibbonItem.RibbonControl).AreaRibbon.Style;
            var tabTextStyle = style[XRibbonStyles.TabText];
            var sizeTabText = TextRenderer.MeasureText(Text, tabTextStyle.Font);

            var hotTabTextStyle = style[XRibbonStyles.TabHotText];
            var sizeHotTabText = TextRenderer.MeasureText(Text, hotTabTextStyle.Font);

            var selectedTabTextStyle = style[XRibbonStyles.TabSelectedText];
            var sizeSelectedTabText = TextRenderer.MeasureText(Text, selectedTabTextStyle.Font);

            if ((sizeHotTabText.Width > sizeTabText.Width || sizeHotTabText.Height > sizeTabText.Height))
            {
                tabTextStyle = hotTabTextStyle;
                sizeTabText = sizeHotTabText;
            }

            if ((sizeSelectedTabText.Width > sizeTabText.Width || sizeSelectedTabText.Height > sizeTabText.Height))
            {
                tabTextStyle = selectedTabTextStyle;
                sizeTabText = sizeSelectedTabText;
            }

            sizeTabText = tabTextStyle.Inflate(sizeTabText);
            _textElement.Width = sizeTabText.Width;
            _textElement.Height = sizeTabText.Height;
        }

        /// <summary>
        /// Re-styles the tab for a style set: image, height, tab and caption styles, caption size,
        /// and the content area. For a checked tab it also re-styles the groups.
        /// </summary>
        internal void ApplyStyles(XStyleSet ssRibbon, ElementList groups)
        {
            ApplyImageStyle(ssRibbon.RibbonStyles);

            Height = RibbonItem.LogicalToDeviceUnits(ssRibbon.RibbonStyles.ConstSet[StyleConst.TabAreaHeight]);

            // The tab gets its own clone before ApplyTextLayout writes padding into Style.
            Style = ssRibbon[XRibbonStyles.Tab].Clone();
            var c1Ribbon = (C1Ribbon)RibbonItem.RibbonControl;
            // Text layout is applied only while the tab sits in a RibbonPanel.
            if (Parent is RibbonPanel)
            {
                ApplyTextLayout(c1Ribbon.MinImageHorizontalPadding, c1Ribbon.IsDefaultSizeToText);
            }

            _imageElement.Style = ssRibbon[XRibbonStyles.TabImage];
            _imageElement.Size = _imageElement.Style.Inflate(RibbonItem.LogicalToDeviceUnits(RibbonConst.Ribbon_SmallImageSize));
            _imageElement.EnsureChildImageSize(_imageElement.Size);

            // The caption height is reset here, and UpdateCaptionSize assigns the measured size
            // right after.
            _textElement.Height = -1;
            _textElement.Style = ssRibbon[XRibbonStyles.TabText].Clone();

            UpdateCaptionSize();

            // update group area's style
            ContentElement.Style = ssRibbon[XRibbonStyles.TabContentArea];
            if (_contentArea.Visible)
            {
                _contentArea.ApplyStyleSet(ssRibbon);
            }

            if (Checked)
            {
                // get the child list
                if (groups == null && _dropDown == null)
                {
                    groups = ContentElement.Children;
                }

                // change the style of each group
                if (groups != null)
                {
                    foreach (Element group in groups)
                    {
                        if (group is XRibbonGroup xRibbonGroup)
                        {
                            xRibbonGroup.OnStyleChanged(ssRibbon);
                        }
                        else if (group is XRibbonGroupButton xRibbonGroupButton)
                        {
                            xRibbonGroupButton.OnStyleChanged(ssRibbon);
                        }
                        else
                        {
                            // Groups, group buttons and the groups panel each re-style themselves,
                            // and other elements such as the drop-down are left as they are.
                            if (group is TabGroupsPanel ribbonTabArea)
                            {
                                ribbonTabArea.OnStyleChanged(ssRibbon);
                            }
                        }
                    }
                }
            }
        }

        #region Events

        private void UpdateRibbonModel()
        {
            var ribbonControl = RibbonItem.RibbonControl;
            if (ribbonControl != null)
            {
                // Visible tabs request the fuller two-argument update; hidden tabs request only
                // the first form.
                if (IsVisible)
                {
                    ribbonControl.Update(true, true);
                }
                else
                {
                    ribbonControl.Update(true);
                }
            }
        }

        internal void RaiseClick()
        {
            OnClick();
        }

        /// <summary>
        /// Selecting an already checked tab does nothing. Otherwise the base click checks the tab,
        /// and when the ribbon is not initializing the designer selection, the popups and the shown
        /// tab are updated in that order before the groups are refreshed.
        /// </summary>
        protected override void OnClick()
        {
            if (!Checked)
            {
                base.OnClick();
                var c1Ribbon = (C1Ribbon)RibbonItem.RibbonControl;
                if (!((IRibbonItem)c1Ribbon).Initializing)
                {
                    var designer = ((IRibbonControl)c1Ribbon).ClientDesigner;
                    if (designer != null)
                    {
                        // select tab
                        designer.SelectComponent((Component)RibbonItem);
                    }

                    c1Ribbon.CloseAllPopups();
                    c1Ribbon.ResetShownTab();

                    // select the current tab
                    UpdateRibbonTabGroups();
                    // Stops here if the tab did not end up checked.
                    if (!Checked) return;

                    // toggle menu button, when this is collapsed
                    if (_dropDown != null && _allowDropDown)
                    {
                        _dropDown.IsDroppedDown = true;
                    }

                    // force area to update graphics buffer.
                    ContentElement.SetDirty();
                    // Temporary transitions are blocked only while the ribbon is minimized, and
                    // the finally block lifts the block even if AdjustMaximumSize throws.
                    c1Ribbon.BlockTemporaryTransition = c1Ribbon.Minimized;
                    try
                    {
                        c1Ribbon.AdjustMaximumSize();
                    }
                    finally
                    {
                        c1Ribbon.BlockTemporaryTransition = false;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only after a left press on the hot tab and while the tab is not already minimizing.
        /// It raises the tab's double-click, then closes any drop-down and shrinks the ribbon to
        /// its minimum size when minimizing is allowed. The base handler runs in every case.
        /// </summary>
        public override void OnDoubleClick(EventArgs e)
        {
            if (_bFlagDoubleClick)
            {
                var ctrRibbonTab = (RibbonTab)RibbonItem;
                if (!ctrRibbonTab.Minimizing)
                {
                    ctrRibbonTab.OnTabDoubleClick();
                    if (ctrRibbonTab.Ribbon.AllowMinimize)
                    {
                        if (_dropDown != null)
                        {
                            _dropDown.IsDroppedDown = false;
                        }

                        ctrRibbonTab.Ribbon.AreaRibbon.ChangeToMinimumSize();
                    }
                }
            }

            base.OnDoubleClick(e);
        }
        #endregion

        #region implement interface
        /// <summary>
        /// In design mode, any point inside the bounds minus the margins hits the tab itself and
        /// never one of its children; outside design mode the base hit test applies.
        /// </summary>
        public override Element HitTest(Point pt)
        {
            if (!IsInDesignMode()) return base.HitTest(pt);
            if (!(Visible && Bounds.Contains(pt))) return null;

            var innerBounds = RenderStyle.MarginsRtl.Deflate(Bounds);
            if (!innerBounds.Contains(pt)) return null;

            return this;
        }

        #endregion

        #region Mouse Event

        protected override void OnStateChanged(ElementFlags oldFlags)
        {
            base.OnStateChanged(oldFlags);
            // Equality binds tighter than XOR, so this compares the current IsHot with the old
            // hover flag and fires only when hotness changed, in either direction.
            if (IsHot ^ (oldFlags & ElementFlags.Hover) == ElementFlags.Hover)
            {
                UpdateRibbonTabHot();
            }
        }

        /// <summary>
        /// Presses on a tab that is not hot are ignored. A left press selects the tab at once and
        /// arms the double-click, and a right press arms the context menu that OnMouseUp may show.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e)
        {
            _bFlagDoubleClick = false;
            if (IsHot)
            {
                base.OnMouseDown(e);
                if (e.Button == MouseButtons.Left)
                {
                    _bFlagDoubleClick = true;
                    _bFlagMouseDown = true;
                    OnClick();
                    return;
                }

                if (e.Button == MouseButtons.Right)
                {
                    var control = RibbonItem.RibbonControl as C1Ribbon;
                    if (control != null)
                    {
                        control.AreaRibbon.TabsPanel.ArmContextMenu(e);
                    }
                }
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_bFlagMouseDown)
            {
                // While the left button is held, hotness follows whether the pointer is still over
                // the tab.
                IsHot = RibbonUtil.CheckHitTest(this);
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            // If the tab is not hot at release, it becomes hot outside design mode. In design mode
            // a left release clicks the tab instead, because OnMouseDown ignored the press.
            if (!IsHot)
            {
                if (!IsInDesignMode())
                {
                    IsHot = true;
                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        OnClick();
                    }
                }
            }
            else
            {
                // A right release on the hot tab shows the context menu only if OnMouseDown armed
                // it.
                if (e.Button == MouseButtons.Right)
                {
                    var control = RibbonItem.RibbonControl as C1Ribbon;
                    if (control != null)
                    {
                        control.AreaRibbon.TabsPanel.ShowContextMenuIfArmed(e);
                    }
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                _bFlagMouseDown = false;
            }
        }

        public override void OnMouseLostCapture(MouseEventArgs e)
        {
            _bFlagMouseDown = false;
        }

        /// <summary>
        /// When exactly one of hot and pressed is true, the path is narrowed to the caption width,
        /// plus the image width when icons exist, and centered. Width 100, text 50 and image 20
        /// give w=30, so X moves by 15 and the width becomes 70.
        /// </summary>
        protected override GraphicsPath GetBorderPath(Style style, Rectangle bounds, Thickness border)
        {
            if ((IsHot && !IsPressed) || (!IsHot && IsPressed))
            {
                var w = bounds.Width - _textElement.Width;
                w -= Icons.Any() ? _imageElement.Width : 0;
                if (w > 0)
                {
                    bounds.Location = new Point(bounds.Location.X + (w >> 1), bounds.Location.Y);
                    bounds.Width -= w;
                }
            }

            // The outer rectangle and the border-deflated inner one form a ring under the default
            // alternate fill mode; the inner one is added only when it keeps a positive size.
            var path = new GraphicsPath();
            path.AddRectangle(bounds);
            bounds = border.Deflate(bounds);
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                path.AddRectangle(bounds);
            }

            return path;
        }

        /// <summary>
        /// Tells the RibbonTab item whether this element is now checked; nothing happens when the
        /// item is not a RibbonTab.
        /// </summary>
        internal void UpdateRibbonTabGroups()
        {
            var ribbonTab = RibbonItem as RibbonTab;
            if (ribbonTab != null)
            {
                if (Checked)
                {
                    ribbonTab.CheckedOriginalTab();
                }
                else
                {
                    ribbonTab.UncheckedOriginalTab();
                }
            }
        }

        /// <summary>
        /// Forwards hover entry and exit to the RibbonTab item; OnStateChanged calls it only when
        /// hotness actually changed.
        /// </summary>
        internal void UpdateRibbonTabHot()
        {
            var ribbonTab = RibbonItem as RibbonTab;
            if (ribbonTab != null)
            {
                if (IsHot)
                {
                    ribbonTab.MouseHoverOnOriginalTab();
                }
                else
                {
                    ribbonTab.MouseLeaveOnOriginalTab();
                }
            }
        }

        #endregion
    }
}
