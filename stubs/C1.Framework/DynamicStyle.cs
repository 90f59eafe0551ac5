// Stand-in for the C1.Framework element library: a per-paint style copy that elements fill in.
namespace C1.Framework
{
    public class DynamicStyle : Style
    {
        public bool RightToLeft { get; set; }
    }
}
