/*
 * Lays out the ribbon's tab row. Child 0 is a RibbonPanel holding the ordinary tabs, and every
 * later child is a ContextTabGroupPanel for one contextual group. ApplyStyle pushes a style set
 * down to both kinds, and the accessibility Children list flattens them into one list of visible
 * tabs. A right press followed by a right release while the panel is hot opens the ribbon's
 * context menu, if the ribbon allows it.
 */
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using C1.Framework;
using C1.Win.Ribbon;

// Area for ribbon tabs
internal class RibbonTabsPanel : RowPanel, IAccessibleRibbonItem
{
    private C1Ribbon _ribbon;
    private TabAccessibleObject _acc;
    private RibbonPanel _tabs;
    /// <summary>
    /// Set by a right press and cleared by the next right release, so the menu opens only for a
    /// press and release pair on this panel.
    /// </summary>
    private bool _contextMenuArmed;

    internal RibbonTabsPanel(C1Ribbon ribbon)
    {
        _ribbon = ribbon;

        HitTestable = true;

        // The tab strip is added first, so it is always Children[0]; the loops below rely on this
        // and start the contextual groups at index 1.
        _tabs = new RibbonPanel();
        Children.Add(_tabs);
    }

    #region IAccessibleRibbonItem
    Element IAccessibleRibbonItem.Element
    {
        get
        {
            return this;
        }
    }

    AccessibleObject IAccessibleRibbonItem.AccessibilityObject
    {
        get
        {
            if (_acc == null)
            {
                _acc = new TabAccessibleObject(this);
            }
            return _acc;
        }
    }

    AccessibleRole IAccessibleRibbonItem.AccessibilityRole
    {
        get
        {
            return AccessibleRole.PageTabList;
        }
    }

    string IAccessibleRibbonItem.Name
    {
        get
        {
            return "Ribbon Tabs";
        }
    }

    string IAccessibleRibbonItem.AccessibleName
    {
        get
        {
            return string.Empty;
        }
        set
        {
        }
    }


    AccessibleStates IAccessibleRibbonItem.AccessibilityStates
    {
        get
        {
            return AccessibleStates.None;
        }
    }

    ArrayList IAccessibleRibbonItem.Children
    {
        get
        {
            ArrayList list = new ArrayList();
            // Visible ordinary tabs come first, then the visible tabs of each visible contextual
            // group in child order. A tab inside a hidden group is left out even when it is
            // visible itself.
            ElementList children = this.Children;
            foreach (object o in ((RibbonPanel)children[0]).Children)
            {
                XRibbonTab tab = (XRibbonTab)o;
                if (tab.Visible)
                {
                    list.Add(tab);
                }
            }
            // Starting at 1 skips the tab strip; each later child is cast to ContextTabGroupPanel.
            for (int i = 1; i < children.Count; i++)
            {
                ContextTabGroupPanel contextTab = (ContextTabGroupPanel)children[i];
                if (contextTab.Visible)
                {
                    foreach (object o in contextTab.Children)
                    {
                        XRibbonTab ct = (XRibbonTab) o;
                        if (ct.Visible)
                        {
                            list.Add(ct);
                        }
                    }
                }
            }
            return list;
        }
    }

    string IAccessibleRibbonItem.AccessibleDescription
    {
        get
        {
            return string.Empty;
        }
    }

    void IAccessibleRibbonItem.ResetAccessibility()
    {
    }

    void IAccessibleRibbonItem.ReleaseAccessibility()
    {

    }
    #endregion

    internal RibbonPanel TabStrip
    {
        get
        {
            return _tabs;
        }
    }

    internal void ApplyStyle(XStyleSet styles)
    {
        Style = styles[XRibbonStyles.TabArea];
        _tabs.Style = styles[XCommonStyles.SpreadContents];

        foreach (XRibbonTab t in _tabs.Children)
            t.ApplyStyles(styles, null);

        // The same index rule as the accessibility list: every child after the tab strip is
        // treated as a contextual group panel.
        for (int i = 1; i < Children.Count; i++)
            ((ContextTabGroupPanel)Children[i]).ApplyStyle(styles);
    }

    public override void OnMouseDown(MouseEventArgs mevent)
    {
        if (IsHot)
        {
            base.OnMouseDown(mevent);

            if (mevent.Button == MouseButtons.Right)
                ArmContextMenu(mevent);
        }
    }

    public override void OnMouseUp(MouseEventArgs mevent)
    {
        // A release while not hot only makes the panel hot again. It skips both the base handler
        // and the context menu, so the armed flag stays set.
        if (!IsHot)
        {
            IsHot = true;
            return;
        }

        base.OnMouseUp(mevent);

        if (mevent.Button == MouseButtons.Right)
            ShowContextMenuIfArmed(mevent);
    }

    internal void ArmContextMenu(MouseEventArgs e)
    {
        _contextMenuArmed = true;
    }

    internal void ShowContextMenuIfArmed(MouseEventArgs e)
    {
        // The flag is cleared before AllowContextMenu is checked, so a disallowed menu does not
        // stay armed for a later release.
        if (_contextMenuArmed)
        {
            _contextMenuArmed = false;

            if (_ribbon.AllowContextMenu)
            {
                // e.Location goes through the ribbon's PointToScreen, so it is taken as relative
                // to the ribbon.
                _ribbon.AreaRibbon.ContextMenu.Show(_ribbon, false, true, _ribbon.PointToScreen(e.Location), _ribbon);
            }
        }
    }
}
