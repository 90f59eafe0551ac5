/*
 * Options for showing images as monochrome; MonochromeIfDisabled is the only value.
 */
namespace C1.Win.Ribbon
{
    internal enum ShowAsMonochrome
    {
        MonochromeIfDisabled
    }
}
