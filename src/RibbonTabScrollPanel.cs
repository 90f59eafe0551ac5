/*
 * Provides a horizontally scrolling strip that holds one ribbon tab's content between previous and
 * next scroll buttons drawn as arrow glyphs. The constructor installs a nested content panel and
 * keeps the buttons' image elements. ApplyStyleSet must then run to give buttons and arrows their
 * styles and sizes. UpdateStyle fills those named styles in at draw time, switching colors on hot
 * state. The nested panel reports accessibility data for the tab's contents, taking its name from
 * the owning tab.
 */
using C1.Framework;
using C1.Win.Ribbon;
using System.Collections;
using System.Windows.Forms;

internal class RibbonTabScrollPanel : ScrollableStackPanel
{
    private ImageElement nextArrowImage;
    private ImageElement prevArrowImage;
    private RowPanel contentPanel;
    private IRibbonItem ribbonItem;
    private XRibbonTab ribbonTab;
    /// <summary>
    /// True exactly when ContentElement points at contentPanel; starts true because the constructor
    /// attaches it.
    /// </summary>
    private bool contentAttached;

    internal RibbonTabScrollPanel(XRibbonTab owner)
    {
        this.contentAttached = true;
        this.RibbonTab = owner;
        this.ribbonItem = owner.RibbonItem;
        base.Orientation = Orientation.Horizontal;
        base.ForceScrollButtons = false;
        this.contentPanel = new RibbonTabScrollPanel.TabContentPanel(owner);
        base.ContentElement = this.contentPanel;
        // Button text is cleared so only the arrow images show; the image elements kept here are
        // styled and sized later by ApplyStyleSet.
        base.ButtonNext.Text = string.Empty;
        base.ButtonPrevious.Text = string.Empty;
        this.nextArrowImage = base.ButtonNext.GetImageElement(true);
        this.prevArrowImage = base.ButtonPrevious.GetImageElement(true);
    }

    /// <summary>
    /// Depends on ribbonItem and the arrow image elements from the constructor, so it must not run
    /// before construction finishes.
    /// </summary>
    internal void ApplyStyleSet(XStyleSet styleSet)
    {
        RibbonStyle ribbonStyle = styleSet.RibbonStyles;
        Style style = styleSet[XMenuStyles.StackScrollButton];
        base.ButtonPrevious.Style = style;
        base.ButtonNext.Style = style;
        // The constant is in logical units and is converted to device units through the ribbon
        // item.
        base.ButtonSize = this.ribbonItem.LogicalToDeviceUnits(ribbonStyle.ConstSet[StyleConst.StackScrollButtonHeight]);
        // Takes the panel's height at the moment of the call, so a later height change is not
        // picked up until this runs again.
        base.ButtonPrevious.Height = base.ButtonNext.Height = this.Height;
        this.prevArrowImage.Style = styleSet[XMenuStyles.StackScrollArrowHPrev];
        // The arrow element is the glyph size enlarged by the style's Inflate, so padding or
        // borders in the style add to the glyph size.
        this.prevArrowImage.Size = this.prevArrowImage.Style.Inflate(ribbonStyle.GlyphSet.GetSize(StyleGlyph.SmallArrowLeft));
        this.nextArrowImage.Style = styleSet[XMenuStyles.StackScrollArrowHNext];
        this.nextArrowImage.Size = this.nextArrowImage.Style.Inflate(ribbonStyle.GlyphSet.GetSize(StyleGlyph.SmallArrowRight));
    }

    /// <summary>
    /// Changes the scroller and the content panel together; contentPanel stays referenced even
    /// while detached from ContentElement.
    /// </summary>
    internal void SetVisible(bool visible)
    {
        base.Visible = visible;
        this.TabContent.Visible = visible;
    }

    public Element TabContent =>
        this.contentPanel;

    internal XRibbonTab RibbonTab
    {
        get =>
            this.ribbonTab;
        private set =>
            this.ribbonTab = value;
    }

    /// <summary>
    /// Acts only on a real change; detaching nulls ContentElement but keeps contentPanel, so
    /// reattaching brings back the same instance and its children.
    /// </summary>
    public bool ContentAttached
    {
        get => 
            this.contentAttached;
        set
        {
            if (this.contentAttached != value)
            {
                this.contentAttached = value;
                base.ContentElement = value ? this.contentPanel : null;
            }
        }
    }

    /// <summary>
    /// Returns true only for the three scroll style names and false for null or any other name. For
    /// example, a StackScrollArrowHPrev request while ButtonPrevious is hot yields the left arrow
    /// glyph in the ScrollArrowHot color.
    /// </summary>
    protected override bool UpdateStyle(DynamicStyle dynStyle, Element e)
    {
        RibbonStyle ribbonStyle = ((XStyleSet) dynStyle.Owner).RibbonStyles;
        StyleColorSet colorSet = ribbonStyle.ColorSet;
        string name = dynStyle.Name;
        if (name != null)
        {
            if (name != XMenuStyles.StackScrollButton)
            {
                if (name == XMenuStyles.StackScrollArrowHPrev)
                {
                    // The arrow color follows the owning button's hot state rather than e's.
                    dynStyle.BackImage = ribbonStyle.GlyphSet.GetColored(StyleGlyph.SmallArrowLeft, colorSet[base.ButtonPrevious.IsHot ? StyleColor.ScrollArrowHot : StyleColor.ScrollArrow], false);
                    return true;
                }
                if (name == XMenuStyles.StackScrollArrowHNext)
                {
                    dynStyle.BackImage = ribbonStyle.GlyphSet.GetColored(StyleGlyph.SmallArrowRight, colorSet[base.ButtonNext.IsHot ? StyleColor.ScrollArrowHot : StyleColor.ScrollArrow], false);
                    return true;
                }
            }
            else
            {
                // Both states get a one-logical-unit border; only the hot state also gets a
                // background brush.
                dynStyle.Border = (Thickness) this.ribbonItem.LogicalToDeviceUnits(1);
                if (e.IsHot)
                {
                    dynStyle.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxHotBorder);
                    dynStyle.BackBrushProvider = ribbonStyle.BrushSet.GetBrush(StyleBrush.Hot);
                }
                else
                {
                    dynStyle.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxBorder);
                }
                return true;
            }
        }
        return false;
    }

    private class TabContentPanel : RowPanel, IAccessibleRibbonItem
    {
        private TabAccessibleObject accessibleObject;
        private XRibbonTab tab;

        public TabContentPanel(XRibbonTab owner)
        {
            this.tab = owner;
        }

        Element IAccessibleRibbonItem.Element =>
            this;

        AccessibleObject IAccessibleRibbonItem.AccessibilityObject
        {
            get
            {
                // Created on first request and reused afterwards.
                if (this.accessibleObject == null)
                {
                    this.accessibleObject = new TabAccessibleObject(this);
                }
                return this.accessibleObject;
            }
        }

        AccessibleRole IAccessibleRibbonItem.AccessibilityRole =>
            AccessibleRole.PropertyPage;

        /// <summary>
        /// Uses the owning tab's accessible name, so the panel and tab report the same name.
        /// </summary>
        string IAccessibleRibbonItem.Name =>
            ((IAccessibleRibbonItem) this.tab).Name;

        /// <summary>
        /// The getter always returns an empty string and the setter discards its value.
        /// </summary>
        string IAccessibleRibbonItem.AccessibleName
        {
            get => 
                string.Empty;
            set
            {
            }
        }

        AccessibleStates IAccessibleRibbonItem.AccessibilityStates =>
            AccessibleStates.None;

        ArrayList IAccessibleRibbonItem.Children
        {
            get
            {
                // Builds a new list on each call, holding only visible children in their Children
                // order.
                ArrayList list = new ArrayList();
                foreach (Element element in this.Children)
                {
                    if (element.Visible)
                    {
                        list.Add(element);
                    }
                }
                return list;
            }
        }

        string IAccessibleRibbonItem.AccessibleDescription =>
            string.Empty;

        /// <summary>
        /// Nothing is cached besides accessibleObject, and neither this method nor
        /// ReleaseAccessibility clears it.
        /// </summary>
        void IAccessibleRibbonItem.ResetAccessibility()
        {
        }

        void IAccessibleRibbonItem.ReleaseAccessibility()
        {
        }
    }
}
