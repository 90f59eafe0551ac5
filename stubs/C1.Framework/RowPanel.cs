// Stand-in for the C1.Framework element library: a panel that lays its children out in a row.
namespace C1.Framework
{
    public class RowPanel : Element
    {
    }
}
