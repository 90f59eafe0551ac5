/*
 * Group sizes that FitGroups steps through, from Normal to Collapsed, as space runs short.
 */
namespace C1.Win.Ribbon
{
    public enum GroupSizing
    {
        Normal, Wrap, Collapsed
    }
}
