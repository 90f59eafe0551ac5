/*
 * Icon visual states; only Normal is defined.
 */
namespace C1.Win.Ribbon
{
    internal enum IconVisualState
    {
        Normal
    }
}
