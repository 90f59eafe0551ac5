/*
 * A marker interface that declares no members.
 */
namespace C1.Win.Ribbon
{
    internal interface IRibbonElement
    {
    }
}
