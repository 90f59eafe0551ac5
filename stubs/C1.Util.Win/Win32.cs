// Stand-in for the C1.Util.Win native helpers: mouse capture release without user32.
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Util.Win
{
    public static class Win32
    {
        /// <summary>
        /// Always returns true and reaches only ElementControl hosts in open forms, whereas
        /// user32's ReleaseCapture frees the mouse from whichever window of the thread holds it and
        /// returns false on failure.
        /// </summary>
        public static bool ReleaseCapture()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
            {
                Release(form);
            }
            return true;
        }

        private static void Release(Control c)
        {
            var host = c as ElementControl;
            if (host != null && (host.Capture || host.CapturedElement != null))
            {
                host.ReleaseElementCapture();
            }
            foreach (Control child in c.Controls)
            {
                Release(child);
            }
        }
    }
}
