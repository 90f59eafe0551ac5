using C1.Framework;

namespace C1.Win.Ribbon
{
    internal static class RibbonUtil
    {
        // Removes the '&' that marks a mnemonic; "&&" stands for one '&'.
        internal static string StripMnemonic(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return text.Replace("&&", "\0").Replace("&", string.Empty).Replace("\0", "&");
        }

        // True when the last mouse position seen by the element's host lies over the element.
        internal static bool CheckHitTest(Element element)
        {
            var host = element.Host;
            return host != null && element.IsVisible && element.Bounds.Contains(host.LastMouseLocation);
        }
    }
}
