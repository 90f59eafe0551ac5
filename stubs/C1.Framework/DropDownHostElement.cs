// Stand-in for the C1.Framework element library: the root element of a drop-down popup.
namespace C1.Framework
{
    public class DropDownHostElement : PopupHostElement
    {
    }
}
