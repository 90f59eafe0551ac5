using System.Collections.ObjectModel;
using System.Drawing;

namespace C1.Win.Ribbon
{
    // The images of a ribbon item; the first one is shown.
    internal class IconSet : ObservableCollection<Image>
    {
    }
}
