/*
 * Tests key tips by handing synthetic key messages straight to the ribbon's KeyTips filter, not
 * through the message loop, and then counting the tip popups. Alt shows tab tips. A tab's letters
 * select that tab and show its item tips, and an item's letters click the item. Escape steps back,
 * and a key that matches nothing ends the mode. While minimized, a tab tip drops the tab's groups
 * down.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;
using Xunit;

public class KeyTipTests
{
    private static void Key(Ui ui, int msg, Keys key)
    {
        // The message is addressed to the form's handle and carries the key code in its wParam.
        var m = Message.Create(ui.Form.Handle, msg, (IntPtr)(int)key, IntPtr.Zero);
        ui.Ribbon.KeyTips.PreFilterMessage(ref m);
        Ui.Settle();
    }

    private static void Alt(Ui ui)
    {
        Key(ui, 0x104, Keys.Menu);
        Key(ui, 0x105, Keys.Menu);
    }

    private static void Type(Ui ui, string keys)
    {
        foreach (var c in keys)
            Key(ui, 0x100, c == '\u001b' ? Keys.Escape : (Keys)c);
    }

    /// <summary>
    /// Counts only open, shown popups that stay up on outside clicks, so a drop-down that closes on
    /// an outside click is not counted.
    /// </summary>
    private static int FloatieCount() => Application.OpenForms.OfType<PopupWindow>().Count(p => p.IsOpen && !p.CloseOnOutsideClick && p.Visible);

    [Fact]
    public void Alt_shows_tab_tips_then_a_tab_tip_shows_its_buttons_and_a_button_tip_clicks_it()
    {
        using (var ui = new Ui())
        {
            Alt(ui);
            Assert.True(ui.Ribbon.KeyTips.IsActive);
            Assert.Equal(6, FloatieCount());
            Type(ui, "N");
            Assert.True(ui.Tab("&Insert").XRibbonTab.Checked);
            Assert.Equal(2, FloatieCount());
            Type(ui, "\u001b\u001b");
            Assert.False(ui.Ribbon.KeyTips.IsActive);
            Assert.Equal(0, FloatieCount());

            Alt(ui);
            Type(ui, "HV");
            Assert.Equal("Paste clicked", ui.Status.Text);
            Assert.False(ui.Ribbon.KeyTips.IsActive);
            Assert.Equal(0, FloatieCount());
        }
    }

    [Fact]
    public void Tips_of_several_letters_narrow_down_and_a_key_that_fits_nothing_leaves()
    {
        using (var ui = new Ui())
        {
            Alt(ui);
            Type(ui, "J");
            Assert.Equal(2, FloatieCount());
            Type(ui, "L");
            Assert.True(ui.Tab("Layout").XRibbonTab.Checked);

            Alt(ui);
            Type(ui, "Q");
            Assert.False(ui.Ribbon.KeyTips.IsActive);
            Assert.Equal(0, FloatieCount());
        }
    }

    [Fact]
    public void While_minimized_a_tab_tip_drops_its_groups_down_and_shows_their_tips()
    {
        using (var ui = new Ui())
        {
            ui.Ribbon.Minimized = true;
            Alt(ui);
            Type(ui, "N");
            Assert.True(ui.Tab("&Insert").XRibbonTab.DropDownElement.IsDroppedDown);
            Assert.Equal(2, FloatieCount());
            Type(ui, "P");
            Assert.Equal("Picture clicked", ui.Status.Text);
            Assert.False(ui.Tab("&Insert").XRibbonTab.DropDownElement.IsDroppedDown);
        }
    }
}
