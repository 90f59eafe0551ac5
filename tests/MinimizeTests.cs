/*
 * Covers the ribbon's minimized mode and how it responds to narrow widths. Double-clicking a tab
 * toggles minimizing, and a minimized tab shows its groups in a popup that closes on an outside
 * click or a button click. Shrinking the form steps the groups through wrapping and collapsing,
 * and widening undoes this. A narrow tab strip gets scroll buttons and scrolls a selected tab into
 * view. Popups are found through Application.OpenForms because closing one only hides it.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;
using Xunit;

public class MinimizeTests
{
    /// <summary>
    /// SingleOrDefault throws when more than one popup is open, so each call also asserts that at
    /// most one is open.
    /// </summary>
    private static PopupWindow OpenPopup() => Application.OpenForms.OfType<PopupWindow>().SingleOrDefault(p => p.IsOpen);

    [Fact]
    public void Double_clicking_a_tab_minimizes_then_restores_the_ribbon()
    {
        using (var ui = new Ui())
        {
            var home = ui.Tab("&Home").XRibbonTab;
            var fullHeight = ui.Ribbon.Height;
            Ui.DoubleClick(home);
            Assert.True(ui.Ribbon.Minimized);
            // When minimized, the ribbon shrinks to the tab strip's height and the tab's content
            // area is detached from the tree.
            Assert.Equal(ui.Ribbon.AreaRibbon.TabScroll.Bounds.Height, ui.Ribbon.Height);
            Assert.Null(home.ContentArea.Parent);

            Ui.DoubleClick(home);
            Assert.False(ui.Ribbon.Minimized);
            Assert.Equal(fullHeight, ui.Ribbon.Height);
            Assert.True(home.Checked);
            Assert.Equal(2, home.ContentElement.Children.OfType<XRibbonGroup>().Count());
        }
    }

    [Fact]
    public void While_minimized_a_tab_drops_its_groups_down_and_opens_again_after_closing()
    {
        using (var ui = new Ui())
        {
            ui.Ribbon.Minimized = true;
            var insert = ui.Tab("&Insert").XRibbonTab;
            Ui.Click(insert);
            Assert.True(insert.DropDownElement.IsDroppedDown);
            var popup = OpenPopup();
            // The popup's top must be at or below the tab strip's bottom edge, both measured in
            // screen coordinates.
            Assert.True(popup.Top >= ui.Ribbon.PointToScreen(ui.Ribbon.AreaRibbon.TabScroll.Bounds.Location).Y + ui.Ribbon.AreaRibbon.TabScroll.Bounds.Height);

            // A click outside closes it and leaves the tab unchecked, so the next click opens it again.
            var outside = Message.Create(ui.Form.Handle, 0x201, System.IntPtr.Zero, System.IntPtr.Zero);
            ((IMessageFilter)popup).PreFilterMessage(ref outside);
            Assert.Null(OpenPopup());
            Assert.False(insert.Checked);
            Ui.Click(insert);
            Assert.True(insert.DropDownElement.IsDroppedDown);

            // A button inside works, and its click closes the drop-down.
            var picture = ui.Tab("&Insert").Groups[0].Items[0].XRibbonButton;
            Ui.Click(picture);
            Assert.Equal("Picture clicked", ui.Status.Text);
            Assert.Null(OpenPopup());
            Assert.True(ui.Ribbon.Minimized);
        }
    }

    [Fact]
    public void Narrowing_wraps_then_collapses_the_last_groups_first_and_widening_restores_them()
    {
        using (var ui = new Ui())
        {
            var home = ui.Tab("&Home");
            var clipboard = home.Groups[0].XRibbonGroup;
            var font = home.Groups[1].XRibbonGroup;
            var seen = new System.Collections.Generic.List<string>();
            // Shrinks the form one pixel at a time and records a state only when it differs from
            // the previous one, so seen holds the distinct sizings in order. The Font group wraps
            // first, then Clipboard wraps, then Font collapses before Clipboard does.
            for (var width = 300; width >= 100; width--)
            {
                ui.Form.Width = width;
                Ui.Settle();
                var state = clipboard.Sizing + "/" + font.Sizing;
                if (seen.LastOrDefault() != state)
                    seen.Add(state);
            }
            Assert.Equal(new[] { "Normal/Normal", "Normal/Wrap", "Wrap/Wrap", "Wrap/Collapsed", "Collapsed/Collapsed" }, seen);

            // The groups' scroll buttons show arrows that point left and right.
            var area = home.XRibbonTab.ContentArea;
            Assert.True(area.ButtonNext.Visible);
            var prev = (Bitmap)area.ButtonPrevious.GetImageElement(false).RenderStyle.BackImage;
            var next = (Bitmap)area.ButtonNext.GetImageElement(false).RenderStyle.BackImage;
            // This compares alpha at x 0 and x 3 of row 0. The previous arrow is transparent on
            // the left and opaque on the right, and the next arrow is the reverse.
            Assert.Equal(new byte[] { 0, 255, 255, 0 }, new[] { prev.GetPixel(0, 0).A, prev.GetPixel(3, 0).A, next.GetPixel(0, 0).A, next.GetPixel(3, 0).A });

            // A collapsed group shows as a group button that opens the group in a popup.
            var button = home.XRibbonTab.ContentElement.Children.OfType<XRibbonGroupButton>().First();
            Ui.Click(button);
            Assert.True(button.IsDroppedDown);
            Ui.Click(home.Groups[0].Items[1].XRibbonButton);
            Assert.Equal("Cut clicked", ui.Status.Text);

            // Widening must return both groups to Normal and move Clipboard, which was just used
            // in the group button's popup, back under the tab's content element.
            ui.Form.Width = 700;
            Ui.Settle();
            Assert.Equal(GroupSizing.Normal, clipboard.Sizing);
            Assert.Equal(GroupSizing.Normal, font.Sizing);
            Assert.Same(home.XRibbonTab.ContentElement, clipboard.Parent);
        }
    }

    [Fact]
    public void A_narrow_tab_strip_scrolls_and_a_selected_tab_is_scrolled_into_view()
    {
        using (var ui = new Ui())
        {
            ui.Form.Width = 300;
            Ui.Settle();
            var scroll = ui.Ribbon.AreaRibbon.TabScroll;
            Assert.True(scroll.ButtonNext.Visible);
            Ui.Click(scroll.ButtonNext);
            Assert.True(scroll.ScrollablePanel.Offset > 0);

            var layout = ui.Tab("Layout").XRibbonTab;
            // RaiseClick selects Layout, the last tab, without scrolling the strip first. After
            // settling, the tab's bounds must lie wholly inside the panel's bounds.
            layout.RaiseClick();
            Ui.Settle();
            Assert.True(scroll.ScrollablePanel.Bounds.Contains(layout.Bounds));
        }
    }
}
