/*
 * Drives the ribbon through its AccessibleObject tree the way a screen reader would. It checks the
 * names and roles of the top-level children, the tab list under the first child and the groups on
 * the selected tab's page. It then invokes default actions and checks how they change tab
 * selection, the minimized drop-down and the form's bounds.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class AccessibilityTests
{
    /// <summary>
    /// Assumes that every object it is given overrides GetChildCount, because the WinForms default
    /// of -1 would make Enumerable.Range throw.
    /// </summary>
    private static AccessibleObject[] Children(AccessibleObject parent) =>
        Enumerable.Range(0, parent.GetChildCount()).Select(parent.GetChild).ToArray();

    [Fact]
    public void A_screen_reader_lists_the_tabs_content_and_window_buttons_and_acts_on_them()
    {
        using (var ui = new Ui())
        {
            var top = Children(ui.Ribbon.AccessibilityObject);
            Assert.Equal(new[] { "Ribbon Tabs", "Home", "Help", "Minimize", "Maximize", "Close" }, top.Select(a => a.Name));
            Assert.Equal(AccessibleRole.PageTabList, top[0].Role);
            Assert.Equal(AccessibleRole.PropertyPage, top[1].Role);
            Assert.Equal(new[] { "Clipboard", "Font" }, Children(top[1]).Select(a => a.Name));
            Assert.Equal(AccessibleRole.PushButton, top[4].Role);

            var tabs = Children(top[0]);
            Assert.Equal(new[] { "Home", "Insert", "View", "Favourites", "Design", "Layout" }, tabs.Select(a => a.Name));
            Assert.All(tabs, t => Assert.Equal(AccessibleRole.PageTab, t.Role));
            Assert.True(tabs[0].State.HasFlag(AccessibleStates.Selected));
            Assert.Equal("Switch", tabs[1].DefaultAction);
            tabs[1].DoDefaultAction();
            Ui.Settle();
            Assert.True(ui.Tab("&Insert").XRibbonTab.Checked);
            Assert.True(tabs[1].State.HasFlag(AccessibleStates.Selected));
            // The tab's Parent must be the same tab-list object handed out earlier, not a new
            // wrapper.
            Assert.Same(top[0], tabs[1].Parent);

            // While minimized, the selected tab lists its drop-down content.
            ui.Ribbon.Minimized = true;
            tabs[1].DoDefaultAction();
            Ui.Settle();
            Assert.Contains("Picture", Children(tabs[1]).Select(a => a.Name));
            ui.Ribbon.CloseAllPopups();

            // In the order asserted above, top[4] is Maximize, so its default action must make the
            // form fill the screen's working area.
            top[4].DoDefaultAction();
            Assert.Equal(Screen.FromControl(ui.Form).WorkingArea, ui.Form.Bounds);
        }
    }
}
