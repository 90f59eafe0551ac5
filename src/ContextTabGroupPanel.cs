/*
 * Holds the tabs of one contextual tab group as a single row and colors that row from the group's
 * settings. ApplyStyle assigns the ContextTabPlace style to the panel and forwards the style set
 * to each child tab. The UpdateStyle override then fills that style with a one-sided border and a
 * background brush picked from the group's ColorVariation.
 */
using C1.Framework;
using C1.Win.Ribbon;

// Class which represents a single related-tab-group below main groups
internal class ContextTabGroupPanel: RowPanel
{
    /// <summary>
    /// The contextual group whose color and brush alignment drive the background; it is set once in
    /// the constructor and only read afterwards.
    /// </summary>
    private XRibbonContextualTabGroup _tabGroup;

    internal ContextTabGroupPanel(XRibbonContextualTabGroup tabGroup)
    {
        _tabGroup = tabGroup;
    }

    internal XRibbonContextualTabGroup TabGroup
    {
        get { return _tabGroup; }
    }

    protected override bool UpdateStyle(DynamicStyle s, Element e)
    {
        var rs = ((XStyleSet)s.Owner).RibbonStyles;
        // Only the ContextTabPlace style is filled here; returning false for any other name leaves
        // that style untouched.
        if (s.Name == XRibbonStyles.ContextTabPlace)
        {
            // The border width comes from the TabGroupTopLineHeight constant.
            s.Border = new Thickness(0, 0, 0, rs.ConstSet[StyleConst.TabGroupTopLineHeight]);

            StyleBrush sb = StyleBrush.None;
            // A color with no case below keeps StyleBrush.None.
            switch (_tabGroup.ColorVariation)
            {
                case RibbonTabColor.Blue: sb = StyleBrush.TabGroup_Blue; break;
                case RibbonTabColor.Cyan: sb = StyleBrush.TabGroup_Cyan; break;
                case RibbonTabColor.Green: sb = StyleBrush.TabGroup_Green; break;
                case RibbonTabColor.Orange: sb = StyleBrush.TabGroup_Orange; break;
                case RibbonTabColor.Red: sb = StyleBrush.TabGroup_Red; break;
                case RibbonTabColor.Violet: sb = StyleBrush.TabGroup_Violet; break;
                case RibbonTabColor.Yellow: sb = StyleBrush.TabGroup_Yellow; break;
            }
            s.BackBrushProvider = rs.BrushSet.Align(sb, _tabGroup.DoAlignBrushes(rs));

            return true;
        }

        return false;
    }

    internal void ApplyStyle(XStyleSet styles)
    {
        Style = styles[XRibbonStyles.ContextTabPlace];

        // Each child is cast to XRibbonTab, so the panel is expected to hold tabs only.
        foreach (XRibbonTab t in this.Children)
            t.ApplyStyles(styles, null);
    }
}
