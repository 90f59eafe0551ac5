/*
 * An element that KeyTipMode can label with a floatie and pick by typing.
 */
using System.Drawing;

namespace C1.Win.Ribbon
{
    internal interface IFloatiePlacement
    {
        string GetKeyTipText();
        Point ComputePosition(Size popupSize, Rectangle bounds);
        IKeyTipController GetKeyTipController();
    }
}
