/*
 * Lets items reach their ribbon: its designer, a refresh, the theme and design mode.
 */
using C1.Framework;

namespace C1.Win.Ribbon
{
    public interface IRibbonControl : ISupportDpi
    {
        IRibbonDesigner ClientDesigner { get; }
        void Update(bool rebuild, bool restyle = false);
        RibbonStyle RibbonStyle { get; }
        bool DesignMode { get; }
    }
}
