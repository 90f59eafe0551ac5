/*
 * Xunit tests that open the sample form through Ui and drive it with synthetic mouse input. They
 * check the ribbon's element tree, the layout and painting of tabs and groups, and the events that
 * tabs and buttons raise. Each test builds its own Ui in a using block, so every open form is
 * disposed before the next test starts.
 */
using System;
using System.Drawing;
using System.Linq;
using C1.Framework;
using C1.Win.Ribbon;
using Xunit;

public class RibbonTests
{
    [Fact]
    public void Shows_tab_strip_with_the_first_tab_selected_and_its_groups_below()
    {
        using (var ui = new Ui())
        {
            var home = ui.Tab("&Home").XRibbonTab;
            Assert.True(home.Checked);
            // Only the selected tab's content area hangs under the ribbon root; the next test
            // shows that an unselected tab's area has no parent.
            Assert.Same(ui.Ribbon.AreaRibbon.Root, home.ContentArea.Parent);
            var groups = home.ContentElement.Children.OfType<XRibbonGroup>().ToList();
            Assert.Equal(new[] { "Clipboard", "Font" }, groups.Select(g => g.Text));
            // Every group must lie below the tab strip rather than overlap it, and must have a
            // non-zero width once layout has run.
            Assert.All(groups, g => Assert.True(g.Bounds.Top >= home.Bounds.Bottom && g.Bounds.Width > 0));
            var paste = groups[0].Items.First();
            // Items are expected to be laid out inside their own group, so Paste's bounds must
            // fall within Clipboard's bounds.
            Assert.True(groups[0].Bounds.Contains(paste.Bounds));

            // Contextual tabs come after the ordinary ones, on their colour band.
            var design = ui.Tab("Design").XRibbonTab;
            // Design is a contextual tab, so it must start at or after the right edge of
            // Favourites.
            Assert.True(design.Bounds.Left >= ui.Tab("Favourites").XRibbonTab.Bounds.Right);
            using (var bitmap = Ui.Paint(ui.Ribbon))
            {
                // The pixel two points in from the tab's top-left corner lies inside the band and
                // off its edge. Red must beat green by more than 20, so a grey or neutral fill
                // fails the check.
                var band = bitmap.GetPixel(design.Bounds.Left + 2, design.Bounds.Top + 2);
                Assert.True(band.R > band.G + 20, "red band: " + band);
            }
        }
    }

    [Fact]
    public void Clicking_a_tab_selects_it_and_shows_its_groups()
    {
        using (var ui = new Ui())
        {
            var home = ui.Tab("&Home").XRibbonTab;
            var insert = ui.Tab("&Insert").XRibbonTab;
            Ui.Click(insert);
            Assert.True(insert.Checked);
            Assert.False(home.Checked);
            Assert.Same(ui.Ribbon.AreaRibbon.Root, insert.ContentArea.Parent);
            Assert.Null(home.ContentArea.Parent);
            Assert.Equal("Illustrations", insert.ContentElement.Children.OfType<XRibbonGroup>().Single().Text);

            // RefreshGroups rebuilds the shown groups after they change.
            ui.Tab("&Insert").Groups.Add(new RibbonGroup { Text = "Media" });
            insert.RefreshGroups();
            // The new group is expected after the existing one, in the order the groups were added
            // to the model.
            Assert.Equal(new[] { "Illustrations", "Media" }, insert.ContentElement.Children.OfType<XRibbonGroup>().Select(g => g.Text));
        }
    }

    [Fact]
    public void Clicking_a_button_raises_its_click()
    {
        using (var ui = new Ui())
        {
            // The button element is reached through the model: the first item of Home's first
            // group.
            var paste = ui.Tab("&Home").Groups[0].Items[0].XRibbonButton;
            Ui.Click(paste);
            // The click is seen through the status label's text, since the test subscribes to
            // nothing itself.
            Assert.Equal("Paste clicked", ui.Status.Text);
        }
    }

    [Fact]
    public void The_tab_under_the_pointer_draws_hot_and_tells_its_tab()
    {
        using (var ui = new Ui())
        {
            var view = ui.Tab("&View");
            // Both handlers append to one string, so the assertion checks that each event fired
            // exactly once and in hover-then-leave order.
            string events = "";
            view.MouseHover += (s, e) => events += "hover ";
            view.MouseLeave += (s, e) => events += "leave";
            Ui.Move(view.XRibbonTab);
            Assert.True(view.XRibbonTab.IsHot);
            // Moving onto another tab is the only thing that ends the hover here; no separate
            // leave message is sent.
            Ui.Move(ui.Tab("&Home").XRibbonTab);
            Assert.False(view.XRibbonTab.IsHot);
            Assert.Equal("hover leave", events);
        }
    }

    [Fact]
    public void A_tab_with_an_empty_caption_still_lays_out()
    {
        using (var ui = new Ui())
        {
            var empty = new RibbonTab();
            ui.Ribbon.Tabs.Add(empty);
            // Settle lays out the new tab so its element has bounds before they are read.
            Ui.Settle();
            // The tab must keep a positive width even though its caption is empty.
            Assert.True(empty.XRibbonTab.Bounds.Width > 0);
            Ui.Click(empty.XRibbonTab);
            Assert.True(empty.XRibbonTab.Checked);
        }
    }
}
