using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    // A form that hosts a ribbon: the ribbon's window buttons act on it.
    public class RibbonForm : Form, IRibbonPopup
    {
        private Rectangle? _restoreBounds;

        // Under Mono, WindowState does not follow a maximize, so the ribbon's maximize button sizes the form itself.
        internal FormWindowState RibbonWindowState => _restoreBounds != null ? FormWindowState.Maximized : WindowState;

        // A disabled ribbon leaves its window buttons to the form, which paints them greyed.
        void IRibbonPopup.PaintContent(Graphics g, int x, int y)
        {
            var ribbon = Controls.OfType<C1Ribbon>().FirstOrDefault();
            var buttons = ribbon?.AreaRibbon.FormButtons;
            if (buttons == null) return;
            foreach (var button in new[] { buttons.HelpButton, buttons.MinimizeButton, buttons.MaximizeButton, buttons.CloseButton })
            {
                if (button.Visible)
                    ControlPaint.DrawCaptionButton(g, button.Bounds, CaptionButtonOf(button, buttons), ButtonState.Inactive | ButtonState.Flat);
            }
        }

        private CaptionButton CaptionButtonOf(object button, FormButtonsElement buttons)
        {
            if (button == buttons.HelpButton) return CaptionButton.Help;
            if (button == buttons.MinimizeButton) return CaptionButton.Minimize;
            if (button == buttons.CloseButton) return CaptionButton.Close;
            return RibbonWindowState == FormWindowState.Maximized ? CaptionButton.Restore : CaptionButton.Maximize;
        }

        void IRibbonPopup.ShowHelp()
        {
            OnHelpButtonClicked(new CancelEventArgs());
        }

        void IRibbonPopup.Minimize()
        {
            WindowState = FormWindowState.Minimized;
        }

        void IRibbonPopup.MaximizeRestore()
        {
            if (_restoreBounds == null)
            {
                _restoreBounds = Bounds;
                Bounds = Screen.FromControl(this).WorkingArea;
            }
            else
            {
                var bounds = _restoreBounds.Value;
                _restoreBounds = null;
                Bounds = bounds;
            }
        }

        void IRibbonPopup.Close()
        {
            Close();
        }
    }
}
