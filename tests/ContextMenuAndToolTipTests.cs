/*
 * Tests the ribbon's right-click menu and its tab tooltips. A right-click on a tab or on empty
 * tab-strip space opens one ContextMenuStrip, and its first item toggles minimizing and shows the
 * current state as a check mark. AllowContextMenu turns the menu off. A tab whose caption is
 * hidden uses the caption as its tooltip unless the tab has its own.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.Ribbon;
using Xunit;

public class ContextMenuAndToolTipTests
{
    private static ContextMenuStrip Menu(Ui ui) => ui.Ribbon.AreaRibbon.ContextMenu.Menu;

    [Fact]
    public void Right_click_on_a_tab_or_the_tab_strip_opens_the_menu_whose_item_minimizes_and_restores()
    {
        using (var ui = new Ui())
        {
            Ui.Click(ui.Tab("&Insert").XRibbonTab, MouseButtons.Right);
            Assert.True(Menu(ui).Visible);
            // The same item object is read again after the menu reopens, so the test also depends
            // on the menu keeping its items instead of rebuilding them.
            var item = Menu(ui).Items[0];
            Assert.False(((ToolStripMenuItem)item).Checked);
            item.PerformClick();
            Assert.True(ui.Ribbon.Minimized);

            // Empty tab-strip space, right of the last tab.
            var last = ui.Tab("Layout").XRibbonTab;
            Ui.ClickAt(ui.Ribbon, new System.Drawing.Point(last.Bounds.Right + 20, last.Bounds.Top + 5), MouseButtons.Right);
            Assert.True(Menu(ui).Visible);
            Assert.True(((ToolStripMenuItem)item).Checked);
            item.PerformClick();
            Assert.False(ui.Ribbon.Minimized);
        }
    }

    [Fact]
    public void A_tab_whose_caption_is_hidden_shows_it_as_tooltip_unless_one_is_set()
    {
        using (var ui = new Ui())
        {
            var favourites = ui.Tab("Favourites");
            Ui.Move(favourites.XRibbonTab);
            Assert.Same(favourites.XRibbonTab, ui.Ribbon.HotElement);
            Assert.False(favourites.XRibbonTab.TextElement.Visible);
            Assert.Equal("Favourites", favourites.XRibbonTab.ToolTipText);
            Assert.Equal("", ui.Tab("&Home").XRibbonTab.ToolTipText);

            favourites.ToolTipText = "Starred";
            // The changed ToolTipText is pushed to the XRibbonTab by this UpdateState call before
            // it is read back.
            ui.Ribbon.UpdateState(false, true);
            Assert.Equal("Starred", favourites.XRibbonTab.ToolTipText);
        }
    }

    [Fact]
    public void Nothing_opens_when_the_context_menu_is_not_allowed()
    {
        using (var ui = new Ui())
        {
            ui.Ribbon.AllowContextMenu = false;
            Ui.Click(ui.Tab("&Insert").XRibbonTab, MouseButtons.Right);
            Assert.False(Menu(ui).Visible);
        }
    }
}
