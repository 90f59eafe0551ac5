/*
 * Holds the style name SpreadContents as a string key.
 */
namespace C1.Win.Ribbon
{
    internal static class XCommonStyles
    {
        public const string SpreadContents = "SpreadContents";
    }
}
