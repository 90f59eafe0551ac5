/*
 * Tests for the window buttons drawn in the ribbon's tab row, checking their placement, images and
 * tooltips and their effect on the form's bounds and visibility.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using Xunit;

public class WindowButtonTests
{
    [Fact]
    public void Window_buttons_show_at_the_right_of_the_tab_row_and_act_on_the_form()
    {
        using (var ui = new Ui())
        {
            var buttons = ui.Ribbon.AreaRibbon.FormButtons;
            // The buttons sit flush with the ribbon's right client edge and are top-aligned with
            // the tab scroll row.
            Assert.Equal(ui.Ribbon.ClientSize.Width, buttons.Bounds.Right);
            Assert.Equal(ui.Ribbon.AreaRibbon.TabScroll.Bounds.Top, buttons.Bounds.Top);
            foreach (Element button in buttons.Children)
                Assert.NotNull(button.RenderStyle.BackImage);

            var max = buttons.MaximizeButton;
            Ui.Move(max);
            Assert.Same(max, ui.Ribbon.HotElement);
            Assert.Equal("Maximize", max.ToolTipText);
            var normal = ui.Form.Bounds;
            Ui.Click(max);
            // Maximizing fills the screen's working area rather than the full screen bounds.
            Assert.Equal(Screen.FromControl(ui.Form).WorkingArea, ui.Form.Bounds);
            Assert.Equal("Restore Down", max.ToolTipText);
            Ui.Click(max);
            // A second click must restore the exact bounds saved before maximizing.
            Assert.Equal(normal, ui.Form.Bounds);
            Assert.Equal("Maximize", max.ToolTipText);

            Ui.Click(buttons.HelpButton);
            Assert.Equal("Help requested", ui.Status.Text);
            Ui.Click(buttons.CloseButton);
            Assert.False(ui.Form.Visible);
        }
    }

    [Fact]
    public void A_button_whose_option_is_off_is_disabled_and_a_click_needs_the_release_over_the_same_button()
    {
        using (var ui = new Ui())
        {
            var buttons = ui.Ribbon.AreaRibbon.FormButtons;
            var normal = ui.Form.Bounds;
            // The button is pressed on Maximize but released over Close, so neither acts and the
            // form keeps its bounds and stays visible.
            Ui.Down(buttons.MaximizeButton);
            Ui.Move(buttons.CloseButton);
            Ui.Up(buttons.CloseButton);
            Assert.Equal(normal, ui.Form.Bounds);
            Assert.True(ui.Form.Visible);

            // Turning MaximizeBox off leaves the button shown but disabled. Settle runs layout
            // before the state is read.
            ui.Form.MaximizeBox = false;
            Ui.Settle();
            Assert.True(buttons.MaximizeButton.Visible);
            Assert.False(buttons.MaximizeButton.IsEnabled);
            Ui.Click(buttons.MaximizeButton);
            Assert.Equal(normal, ui.Form.Bounds);
        }
    }
}
