using C1.Framework;

namespace C1.Win.Ribbon
{
    // The caption of a tab.
    internal class TabTextElement : TextElement
    {
        internal TabTextElement(string text)
        {
            Text = text ?? string.Empty;
        }
    }
}
