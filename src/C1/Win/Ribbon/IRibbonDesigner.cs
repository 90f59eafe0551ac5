using System.ComponentModel;

namespace C1.Win.Ribbon
{
    // The design-time service that the ribbon's designer offers through the control's Site.
    public interface IRibbonDesigner
    {
        void SelectComponent(Component component);
    }
}
