/*
 * Base element that carries the IRibbonItem it belongs to, fixed at construction, plus an empty
 * UpdateStyle hook for subclasses.
 */
using C1.Framework;

namespace C1.Win.Ribbon
{
    internal class XRibbonElement : Element, IRibbonElement
    {
        internal XRibbonElement(IRibbonItem ribbonItem)
        {
            RibbonItem = ribbonItem;
        }

        public IRibbonItem RibbonItem { get; }

        internal virtual void UpdateStyle(XStyleSet styles)
        {
        }
    }
}
