/*
 * Names of the ribbon's styles. Each name is the key of a style that XStyleSet registers, and
 * elements look their style up by this name, as XRibbonGroupButton does for GroupButton and
 * GroupCaption.
 */
namespace C1.Win.Ribbon
{
    internal static class XRibbonStyles
    {
        public const string ContextTabPlace = "ContextTabPlace";
        public const string Tab = "Tab";
        public const string TabArea = "TabArea";
        public const string TabContentArea = "TabContentArea";
        public const string TabHotText = "TabHotText";
        public const string TabImage = "TabImage";
        public const string TabSelectedText = "TabSelectedText";
        public const string TabText = "TabText";
        public const string Group = "Group";
        public const string GroupCaption = "GroupCaption";
        public const string Item = "Item";
        public const string GroupButton = "GroupButton";
        public const string DropDown = "DropDown";
        public const string KeyTip = "KeyTip";
    }
}
