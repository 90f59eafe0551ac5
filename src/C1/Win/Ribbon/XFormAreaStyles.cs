/*
 * String names of the styles for window buttons and the area that holds them.
 */
namespace C1.Win.Ribbon
{
    internal static class XFormAreaStyles
    {
        public const string WindowButton = "WindowButton";
        public const string WindowButtonArea = "WindowButtonArea";
    }
}
