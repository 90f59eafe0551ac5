using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

// Internal drop-down element for ribbon tabs
internal class RibbonTabDropDown : XRibbonDropDownBase
{
    internal RibbonTabDropDown(IRibbonItem ri)
      : base(ri)
    {
        // Created in the constructor instead of Initialize.
        _panel = CreateTabPanel();
    }

    protected override void Initialize()
    {
        base.Initialize();

        // Groups in the drop-down are laid out side by side, as on the ribbon.
        _litePanel.Orientation = Orientation.Horizontal;

        Children.Add(_tabTextPane);
    }

    public override bool IsDraggable
    {
        get
        {
            return false;
        }
    }

    internal override bool IsAppMenu
    {
        get { return false; }
    }

    public override bool DropDownIsEmpty
    {
        get
        {
            // Always reported as non-empty, so the drop-down is never treated as empty.
            return false;
        }
    }

    internal override XRibbonDropDownPane CreateDropDownPane()
    {
        return new DropDownPane(this);
    }

    internal override GroupStyleSet CreateTabPanel()
    {
        return new DropDownPanelElement(this);
    }

    internal override void Closing()
    {
        base.Closing();

        //When DropDown is closing, need to reset hot state without calling update
        //because style will get reset soon by LeavingMenu, and style paints will change
        //with the use of icons, while we want them to remain hot
        ElementList list = _litePanel.Children;
        for (int i = 0; i < list.Count; i++)
        {
            Element e = list[i];
            // Only groups have their hot state cleared; other children keep theirs.
            if (e is XRibbonGroup)
            {
                e.IsHot = false;
            }
        }
    }

    internal override void PerformDelayedScroll()
    {
        base.PerformDelayedScroll();

        //selected tab may change when switching drop-down, need to update top level item as well
        RibbonTab t = (RibbonTab)RibbonItem;
        // In tabs-only mode the selected tab of the ribbon area is left as it is.
        if (!t.TabsOnly)
        {
            RibbonLayoutState tabs = t.Ribbon.AreaRibbon;
            tabs.SetSelectedTab(t.XRibbonTab);
            // The tab is only marked checked while the ribbon area is not hidden.
            if (!tabs.IsHidden)
            {
                t.XRibbonTab.Checked = true;
            }
        }
    }
}
