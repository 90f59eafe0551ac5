using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // A panel that holds ribbon groups side by side.
    internal class GroupStyleSet : RowPanel
    {
        internal Orientation Orientation { get; set; } = Orientation.Horizontal;
    }
}
