/*
 * Builds the ribbon's named styles from a RibbonStyle's colours and brushes and registers each one
 * in the set. The names come from XRibbonStyles and from the menu, form-area and common style
 * classes. Two local helpers do the work: New creates and adds a style, and Button gives a style
 * the shared hot and pressed look of clickable items. After construction, styles are looked up by
 * name.
 */
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    internal class XStyleSet : StyleSet
    {
        public XStyleSet(RibbonStyle rs)
        {
            RibbonStyles = rs;
            // One font object is shared by every style that is given a font, so all that ribbon
            // text uses Segoe UI at 9 points.
            var font = new Font("Segoe UI", 9f);
            var colors = rs.ColorSet;
            // A uniform 1-pixel thickness, reused below for borders and padding.
            var one = (Thickness)1;

            // Styles created without a font keep a null Font.
            Style New(string name, bool dynamic = false, Font f = null)
            {
                var s = new Style { Name = name, IsDynamic = dynamic, Font = f };
                Add(s);
                return s;
            }

            // Hot gets the hot brush, and Pressed and HotPressed share the pressed brush. All
            // three get the same 1-pixel border in the hot button-border colour.
            void Button(Style s, Thickness padding)
            {
                s.Padding = padding;
                s.ForeColor = colors[StyleColor.Text];
                s.Hot.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.Hot);
                s.Hot.Border = one;
                s.Hot.BorderBrush = colors.GetBrush(StyleColor.ButtonBoxHotBorder);
                s.Pressed.BackBrushProvider = s.HotPressed.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.Pressed);
                s.Pressed.Border = s.HotPressed.Border = one;
                s.Pressed.BorderBrush = s.HotPressed.BorderBrush = colors.GetBrush(StyleColor.ButtonBoxHotBorder);
            }

            // These eight styles are the only ones created with the dynamic flag set.
            New(XRibbonStyles.Tab, true);
            New(XRibbonStyles.TabText, true, font).ForeColor = colors[StyleColor.TabText];
            New(XRibbonStyles.TabImage, true);
            New(XRibbonStyles.ContextTabPlace, true);
            New(XMenuStyles.StackScrollButton, true);
            New(XMenuStyles.StackScrollArrowHPrev, true);
            New(XMenuStyles.StackScrollArrowHNext, true);
            New(XFormAreaStyles.WindowButton, true);

            New(XRibbonStyles.TabArea).BackBrushProvider = colors.GetBrushProvider(StyleColor.RibbonBack);
            New(XCommonStyles.SpreadContents);
            var style = New(XRibbonStyles.TabContentArea);
            style.BackBrushProvider = colors.GetBrushProvider(StyleColor.RibbonBack);
            // Only the bottom edge gets a border line.
            style.Border = new Thickness(0, 0, 0, 1);
            style.BorderBrush = colors.GetBrush(StyleColor.GroupBorder);
            style.Padding = (Thickness)2;
            New(XRibbonStyles.TabHotText, false, font);
            New(XRibbonStyles.TabSelectedText, false, font);
            style = New(XRibbonStyles.Group);
            // The line is on the right edge only, so each group is followed by a single divider.
            style.Border = new Thickness(0, 0, 1, 0);
            style.BorderBrush = colors.GetBrush(StyleColor.GroupBorder);
            style.Padding = new Thickness(3, 2, 3, 0);
            style = New(XRibbonStyles.GroupCaption, false, font);
            style.ForeColor = colors[StyleColor.GroupCaptionText];
            style.TextAlign = ContentAlignment.BottomCenter;
            // Items and group buttons share the Button look and differ only in horizontal padding,
            // 4 pixels against 6.
            Button(New(XRibbonStyles.Item, false, font), new Thickness(4, 2, 4, 2));
            Button(New(XRibbonStyles.GroupButton, false, font), new Thickness(6, 2, 6, 2));
            style = New(XRibbonStyles.DropDown);
            style.BackBrushProvider = colors.GetBrushProvider(StyleColor.RibbonBack);
            style.Border = one;
            style.BorderBrush = colors.GetBrush(StyleColor.GroupBorder);
            style.Padding = one;
            style = New(XRibbonStyles.KeyTip, false, font);
            style.BackBrushProvider = colors.GetBrushProvider(StyleColor.KeyTipBack);
            style.Border = one;
            style.BorderBrush = colors.GetBrush(StyleColor.KeyTipBorder);
            style.Padding = new Thickness(3, 0, 3, 0);
            style.ForeColor = colors[StyleColor.Text];
            New(XFormAreaStyles.WindowButtonArea);
        }

        public RibbonStyle RibbonStyles { get; }
    }
}
