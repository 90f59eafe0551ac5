/*
 * Element that holds one TextElement caption per visible group inside its GroupStyleSet child and
 * hides itself whenever that list is empty. SyncGroups rebuilds the captions, UpdateTabArea clears
 * them, and OnStyleChanged applies the ribbon's group style.
 */
using System.Collections.Generic;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The panel that shows the captions of a tab's visible groups when the ribbon syncs them.
    internal class TabGroupsPanel : XRibbonElement
    {
        internal TabGroupsPanel(IRibbonItem ribbonItem)
            : base(ribbonItem)
        {
            // The property initializer runs before the constructor body, so StyleSet already
            // exists when it is added as the only child.
            Children.Add(StyleSet);
            Visible = false;
        }

        internal GroupStyleSet StyleSet { get; } = new GroupStyleSet();

        internal int VisibleGroupItemsCount()
        {
            return StyleSet.Children.Count;
        }

        internal void UpdateTabArea()
        {
            StyleSet.Children.Clear();
            Visible = false;
        }

        internal void SyncGroups(List<XRibbonGroup> groups)
        {
            StyleSet.Children.Clear();
            foreach (var group in groups)
            {
                if (group.Visible)
                    StyleSet.Children.Add(new TextElement(group.Text));
            }
            // Example: three groups with one hidden give two captions and the panel shows; if
            // every group is hidden, no caption is added and the panel stays hidden.
            Visible = StyleSet.Children.Count > 0;
        }

        internal void OnStyleChanged(XStyleSet styles)
        {
            StyleSet.Style = styles[XRibbonStyles.Group];
        }
    }
}
