// Stand-in for the C1.Framework element library: scaling of logical units to device units.
using System.Drawing;

namespace C1.Framework
{
    public interface ISupportDpi
    {
        int LogicalToDeviceUnits(int value);

        Size LogicalToDeviceUnits(Size size);

        Thickness LogicalToDeviceUnits(int left, int top, int right, int bottom);
    }
}
