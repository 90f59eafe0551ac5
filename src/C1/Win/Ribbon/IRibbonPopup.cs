/*
 * What the ribbon asks of its host form: painting, help and window commands.
 */
using System.Drawing;

namespace C1.Win.Ribbon
{
    internal interface IRibbonPopup
    {
        void PaintContent(Graphics g, int x, int y);
        void ShowHelp();
        void Minimize();
        void MaximizeRestore();
        void Close();
    }
}
