/*
 * Keys for the fills a StyleBrushSet supplies: hot and pressed states, form and app-menu buttons,
 * and one tab-group fill per tab color. None has no color entry, so GetBrush returns null for it.
 */
namespace C1.Win.Ribbon
{
    internal enum StyleBrush
    {
        None,
        Hot,
        Pressed,
        FormAppMenuHotButton,
        FormAppMenuPressedButton,
        FormHotButton,
        FormHotButtonColorized,
        FormHotCloseButton,
        FormHotCloseButtonColorized,
        FormPressedButton,
        FormPressedCloseButton,
        TabGroup_Blue,
        TabGroup_Cyan,
        TabGroup_Green,
        TabGroup_Orange,
        TabGroup_Red,
        TabGroup_Violet,
        TabGroup_Yellow
    }
}
