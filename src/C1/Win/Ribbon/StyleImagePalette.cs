/*
 * Image palette choices for styling; RibbonItem is the only value.
 */
namespace C1.Win.Ribbon
{
    internal enum StyleImagePalette
    {
        RibbonItem
    }
}
