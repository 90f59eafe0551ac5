using System.ComponentModel;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The base of the components that a ribbon is made of.
    public abstract class RibbonComponent : Component, IRibbonItem
    {
        internal virtual C1Ribbon Ribbon { get; set; }

        IRibbonControl IRibbonItem.RibbonControl => Ribbon;

        string IRibbonItem.Name => Site?.Name;

        bool IRibbonItem.Initializing => Ribbon == null || ((IRibbonItem)Ribbon).Initializing;

        // Mono has no per-monitor DPI: logical units are device units.
        Thickness IRibbonItem.LogicalToDeviceThickness(Thickness value) => value;

        int ISupportDpi.LogicalToDeviceUnits(int value) => value;

        Size ISupportDpi.LogicalToDeviceUnits(Size value) => value;

        Thickness ISupportDpi.LogicalToDeviceUnits(int left, int top, int right, int bottom) => new Thickness(left, top, right, bottom);
    }
}
