// Stand-in for the C1.Framework element library: a single line of text.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public class TextElement : Element
    {
        private string text = "";

        public TextElement()
        {
        }

        public TextElement(string text)
        {
            Text = text;
        }

        public string Text
        {
            get { return text; }
            set
            {
                value = value ?? "";
                if (text != value)
                {
                    text = value;
                    SetDirty();
                }
            }
        }

        protected override Size MeasureContent()
        {
            var font = Style?.Font ?? Control.DefaultFont;
            return text.Length == 0 ? new Size(0, font.Height) : TextRenderer.MeasureText(text, font);
        }

        protected override void RenderContent(Graphics g, Style rs)
        {
            if (text.Length == 0)
            {
                return;
            }
            var color = !IsEnabled ? SystemColors.GrayText : rs.ForeColor.IsEmpty ? SystemColors.ControlText : rs.ForeColor;
            var r = rs.Padding.Deflate(rs.Border.Deflate(rs.MarginsRtl.Deflate(Bounds)));
            TextRenderer.DrawText(g, text, rs.Font ?? Control.DefaultFont, r, color, GetFlags(rs.TextAlign));
        }

        private static TextFormatFlags GetFlags(ContentAlignment align)
        {
            // ContentAlignment has one bit per cell: 0x007 is the top row, 0x700 the bottom one, 0x111 the left column, 0x444 the right one.
            int a = (int)align;
            var flags = TextFormatFlags.SingleLine | TextFormatFlags.HidePrefix;
            flags |= (a & 0x007) != 0 ? TextFormatFlags.Top : (a & 0x700) != 0 ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            flags |= (a & 0x111) != 0 ? TextFormatFlags.Left : (a & 0x444) != 0 ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter;
            return flags;
        }
    }
}
