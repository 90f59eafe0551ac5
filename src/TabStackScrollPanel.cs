/*
 * Wraps a RibbonTabsPanel in a horizontal scrolling stack with previous and next arrow buttons.
 * ApplyStyle assigns styles and device-scaled sizes to the buttons and their arrow images.
 * UpdateStyle fills those styles with borders, brushes and arrow glyphs colored by hot state.
 * Scrolling to an element takes two calls: RequestScrollIntoView sets a flag, and
 * ScrollToPendingElement scrolls once only if the flag is set.
 */
using C1.Framework;
using C1.Win.Ribbon;
using System.Windows.Forms;

internal class TabStackScrollPanel: ScrollableStackPanel
{
    /// <summary>
    /// Used to convert logical sizes to device units.
    /// </summary>
    private readonly IRibbonControl _item;
    private ImageElement _nextArrow;
    private ImageElement _prevArrow;
    /// <summary>
    /// Pending scroll request, set by RequestScrollIntoView and consumed by ScrollToPendingElement.
    /// </summary>
    private bool _doScroll;

    public TabStackScrollPanel(RibbonTabsPanel content, IRibbonControl item)
    {
        _item = item;
        Orientation = Orientation.Horizontal;
        ForceScrollButtons = false;
        ContentElement = content;

        // The buttons carry no text; their arrows are image elements that ApplyStyle styles.
        ButtonNext.Text = string.Empty;
        ButtonPrevious.Text = string.Empty;

        _nextArrow = ButtonNext.GetImageElement(true);
        _prevArrow = ButtonPrevious.GetImageElement(true);
    }

    protected override bool UpdateStyle(DynamicStyle s, Element e)
    {
        bool changed = false;

        var rsStyles = ((XStyleSet)s.Owner).RibbonStyles;
        var rsColors = rsStyles.ColorSet;
        switch (s.Name)
        {
            case XMenuStyles.StackScrollButton:
                s.Border = (Thickness) _item.LogicalToDeviceUnits(1);
                // Only a hot button gets a back brush. The non-hot branch sets just the border
                // brush.
                if (e.IsHot)
                {
                    s.BorderBrush = rsColors.GetBrush(StyleColor.ButtonBoxHotBorder);
                    s.BackBrushProvider = rsStyles.BrushSet.GetBrush(StyleBrush.Hot);
                }
                else
                {
                    s.BorderBrush = rsColors.GetBrush(StyleColor.ButtonBoxBorder);
                }
                changed = true;
                break;
            case XMenuStyles.StackScrollArrowHPrev:
                // The arrow color follows the owning button's hot state, not the arrow element's
                // own, and the glyph is never mirrored for right-to-left.
                s.BackImage = rsStyles.GlyphSet.GetColored(StyleGlyph.SmallArrowLeft, rsColors[ButtonPrevious.IsHot ? StyleColor.ArrowButtonHot : StyleColor.ArrowButton], false);
                changed = true;
                break;
            case XMenuStyles.StackScrollArrowHNext:
                s.BackImage = rsStyles.GlyphSet.GetColored(StyleGlyph.SmallArrowRight, rsColors[ButtonNext.IsHot ? StyleColor.ArrowButtonHot : StyleColor.ArrowButton], false);
                changed = true;
                break;
        }

        return changed;
    }

    internal void ApplyStyle(XStyleSet styles)
    {
        var rs = styles.RibbonStyles;
        var style = styles[XMenuStyles.StackScrollButton];

        ButtonPrevious.Style = style;
        ButtonNext.Style = style;

        // ButtonSize comes from StackScrollButtonHeight, while the buttons' Height comes from
        // TabAreaHeight, so the buttons span the full tab row.
        ButtonSize = _item.LogicalToDeviceUnits(rs.ConstSet[StyleConst.StackScrollButtonHeight]);
        ButtonPrevious.Height = ButtonNext.Height = _item.LogicalToDeviceUnits(rs.ConstSet[StyleConst.TabAreaHeight]);

        _prevArrow.Style = styles[XMenuStyles.StackScrollArrowHPrev];
        // The arrow's size is the glyph size inflated by the arrow style.
        _prevArrow.Size = _prevArrow.Style.Inflate(rs.GlyphSet.GetSize(StyleGlyph.SmallArrowLeft));

        _nextArrow.Style = styles[XMenuStyles.StackScrollArrowHNext];
        _nextArrow.Size = _nextArrow.Style.Inflate(rs.GlyphSet.GetSize(StyleGlyph.SmallArrowRight));
    }

    internal void RequestScrollIntoView()
    {
        _doScroll = true;
    }

    internal void ScrollToPendingElement(Element e)
    {
        if (_doScroll)
        {
            // The flag is cleared before scrolling, so each request scrolls at most once, and
            // calls without a request do nothing.
            _doScroll = false;

            ScrollablePanel.ScrollIntoView(e);
        }
    }
}
