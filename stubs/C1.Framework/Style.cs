// Stand-in for the C1.Framework element library: the look of an element and of its hot and pressed states.
using System.Drawing;

namespace C1.Framework
{
    public class Style
    {
        private Style hot;
        private Style pressed;
        private Style hotPressed;

        public string Name { get; set; }

        public StyleSet Owner { get; internal set; }

        internal StyleSet Source { get; set; }

        public bool IsDynamic { get; set; }

        public Font Font { get; set; }

        public Color ForeColor { get; set; } = Color.Empty;

        public Image BackImage { get; set; }

        public IBrushProvider BackBrushProvider { get; set; }

        public Brush BorderBrush { get; set; }

        public Thickness Border { get; set; }

        public Thickness Padding { get; set; }

        public Thickness MarginsRtl { get; set; }

        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleCenter;

        public Style Hot => hot ?? (hot = Clone());

        public Style Pressed => pressed ?? (pressed = Clone());

        public Style HotPressed => hotPressed ?? (hotPressed = Clone());

        internal bool HasHot => hot != null;

        internal bool HasPressed => pressed != null;

        internal bool HasHotPressed => hotPressed != null;

        public Style Clone()
        {
            var c = new Style();
            c.CopyFrom(this);
            c.hot = hot?.Clone();
            c.pressed = pressed?.Clone();
            c.hotPressed = hotPressed?.Clone();
            return c;
        }

        public Size Inflate(Size s)
        {
            return new Size(s.Width + Padding.Horizontal + Border.Horizontal, s.Height + Padding.Vertical + Border.Vertical);
        }

        internal void CopyFrom(Style other)
        {
            Name = other.Name;
            Source = other.Source;
            IsDynamic = other.IsDynamic;
            Font = other.Font;
            ForeColor = other.ForeColor;
            BackImage = other.BackImage;
            BackBrushProvider = other.BackBrushProvider;
            BorderBrush = other.BorderBrush;
            Border = other.Border;
            Padding = other.Padding;
            MarginsRtl = other.MarginsRtl;
            TextAlign = other.TextAlign;
        }
    }
}
