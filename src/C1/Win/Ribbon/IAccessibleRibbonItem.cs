/*
 * Lets a ribbon element stand in the accessibility tree; C1Ribbon's accessible object lists such
 * items, hands out their AccessibilityObject as its children and filters window buttons by
 * Element.Visible.
 */
using System.Collections;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    internal interface IAccessibleRibbonItem
    {
        Element Element { get; }
        AccessibleObject AccessibilityObject { get; }
        AccessibleRole AccessibilityRole { get; }
        string Name { get; }
        string AccessibleName { get; set; }
        AccessibleStates AccessibilityStates { get; }
        ArrayList Children { get; }
        string AccessibleDescription { get; }
        void ResetAccessibility();
        void ReleaseAccessibility();
    }
}
