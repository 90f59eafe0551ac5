/*
 * String names of the styles for stack scroll buttons and their previous and next horizontal
 * arrows.
 */
namespace C1.Win.Ribbon
{
    internal static class XMenuStyles
    {
        public const string StackScrollArrowHNext = "StackScrollArrowHNext";
        public const string StackScrollArrowHPrev = "StackScrollArrowHPrev";
        public const string StackScrollButton = "StackScrollButton";
    }
}
