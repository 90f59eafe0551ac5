/*
 * Adapts an IAccessibleRibbonItem to the WinForms AccessibleObject model. Each property reads
 * through to the item at the time of the call. Parent walks up the element tree to the nearest
 * accessible ancestor, and the child members list only the accessible children.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // The accessible object of a ribbon element that implements IAccessibleRibbonItem.
    internal class TabAccessibleObject : AccessibleObject
    {
        private readonly IAccessibleRibbonItem _item;

        internal TabAccessibleObject(IAccessibleRibbonItem item)
        {
            _item = item;
        }

        public override string Name
        {
            // Falls back to the item's Name when AccessibleName is null or empty. XRibbonButton
            // and XRibbonGroup ignore the write, so their Name stays the stripped text or the
            // caption.
            get { return string.IsNullOrEmpty(_item.AccessibleName) ? _item.Name : _item.AccessibleName; }
            set { _item.AccessibleName = value; }
        }

        public override AccessibleRole Role => _item.AccessibilityRole;

        public override AccessibleStates State
        {
            get
            {
                var state = _item.AccessibilityStates;
                // Invisibility is added here from the element, so items need to report only their
                // own states.
                if (!_item.Element.IsVisible)
                    state |= AccessibleStates.Invisible;
                return state;
            }
        }

        public override string DefaultAction => _item.AccessibleDescription;

        public override void DoDefaultAction()
        {
            // For XRibbonButton this performs a click, which matches its "Press" DefaultAction;
            // for XRibbonGroup it does nothing.
            _item.ResetAccessibility();
        }

        public override Rectangle Bounds
        {
            get
            {
                var host = _item.Element.Host;
                // The element's bounds are converted through its host to screen coordinates. With
                // no host there is nothing to map, and Empty is returned.
                return host == null ? Rectangle.Empty : host.RectangleToScreen(_item.Element.Bounds);
            }
        }

        public override AccessibleObject Parent
        {
            get
            {
                // Skips ancestors that are not IAccessibleRibbonItem and returns the first one
                // that is. At the top it falls back to the host's accessible object, or to null
                // when there is no host.
                for (var e = _item.Element.Parent; e != null; e = e.Parent)
                {
                    if (e is IAccessibleRibbonItem item)
                        return item.AccessibilityObject;
                }
                return _item.Element.Host?.AccessibilityObject;
            }
        }

        private IAccessibleRibbonItem[] Children
        {
            get
            {
                // A null child list counts as empty, and entries that are not
                // IAccessibleRibbonItem are dropped, so indexes count accessible children only.
                var children = _item.Children ?? new ArrayList();
                return children.OfType<IAccessibleRibbonItem>().ToArray();
            }
        }

        public override int GetChildCount()
        {
            return Children.Length;
        }

        public override AccessibleObject GetChild(int index)
        {
            // The list is rebuilt on every call, so GetChild reflects the item's children at that
            // moment; an out-of-range index returns null.
            var children = Children;
            return index >= 0 && index < children.Length ? children[index].AccessibilityObject : null;
        }
    }
}
