/*
 * A ribbon part that knows its ribbon and reports whether a rebuild is under way.
 */
using C1.Framework;

namespace C1.Win.Ribbon
{
    public interface IRibbonItem : ISupportDpi
    {
        IRibbonControl RibbonControl { get; }
        string Name { get; }
        bool Initializing { get; }
        Thickness LogicalToDeviceThickness(Thickness value);
    }
}
