/*
 * Draws and runs the help, minimize, maximize/restore and close buttons for a form that hosts the
 * ribbon. The constructor adds four FormButtonElement children in a fixed order, and the
 * HelpButton to CloseButton properties read them back by index. The host reports which buttons to
 * show and allow through SetButtonStates, and the window state through SetWindowState.
 * UpdateStyle(XStyleSet) then sizes, enables, shows or hides each button and sets its tooltip. The
 * per-element UpdateStyle override picks the glyph, its color and the back brush from the button
 * kind, its pressed or hot state, the window state and whether it sits inside an app menu or
 * drop-down host. Clicks release mouse capture, clear the button's pressed and hot flags and
 * forward the action to the host form.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel.Design;
using C1.Framework;
using C1.Util.Win;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

// Internal element that represents ribbon's buttons used for window state change
internal class FormButtonsElement : XRibbonElement
{
    // Button of the Form mode
    private class FormButtonElement : ButtonElement, IAccessibleRibbonItem, IDisposable
    {
        /// <summary>
        /// Marks which of the four window buttons this is; the outer UpdateStyle switches on it to
        /// choose the glyph and which availability flag applies.
        /// </summary>
        internal FormButtonStyle ButtonStyle;
        /// <summary>
        /// Created on first access of AccessibilityObject and reused afterwards.
        /// </summary>
        private TabAccessibleObject _acc;
        /// <summary>
        /// Set only by a left press while the button is enabled and hot, and it means a click can
        /// complete on release. It is cleared on any left release and on capture loss.
        /// </summary>
        private bool _bMouseDown;
        private C1PathIcon _icon;
        private PathIconRenderer _iconRenderer;
        /// <summary>
        /// Glyph the current icon and renderer were built from; UpdateIcon rebuilds them only when
        /// asked for a different glyph.
        /// </summary>
        private StyleGlyph _previousGlyph;
        private bool _disposed;

        /// <summary>
        /// Both base arguments are null; the image shown comes from the style's BackImage, which
        /// the outer class sets.
        /// </summary>
        internal FormButtonElement(FormButtonStyle bs)
            : base(null, null)
        {
            ButtonStyle = bs;
        }

        #region IAccessibleRibbonItem

        Element IAccessibleRibbonItem.Element
        {
            get
            {
                return this;
            }
        }

        AccessibleObject IAccessibleRibbonItem.AccessibilityObject
        {
            get
            {
                if (_acc == null)
                {
                    _acc = new TabAccessibleObject(this);
                }
                return _acc;
            }
        }

        AccessibleRole IAccessibleRibbonItem.AccessibilityRole
        {
            get
            {
                return AccessibleRole.PushButton;
            }
        }

        string IAccessibleRibbonItem.Name
        {
            get
            {
                return ButtonStyle.ToString();
            }
        }

        string IAccessibleRibbonItem.AccessibleName
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        AccessibleStates IAccessibleRibbonItem.AccessibilityStates
        {
            get
            {
                AccessibleStates ret = AccessibleStates.None;
                // The only state ever reported is Unavailable, when the button is disabled;
                // otherwise None.
                if (!IsEnabled)
                {
                    ret |= AccessibleStates.Unavailable;
                }
                return ret;
            }
        }

        ArrayList IAccessibleRibbonItem.Children
        {
            get
            {
                return null;
            }
        }

        string IAccessibleRibbonItem.AccessibleDescription
        {
            get
            {
                return "Click";
            }
        }


        void IAccessibleRibbonItem.ResetAccessibility()
        {
            OnClick();
        }

        void IAccessibleRibbonItem.ReleaseAccessibility()
        {
        }
        #endregion IAccessibleRibbonItem

        public override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            // While a left press is active, hot and pressed both follow whether the pointer is
            // still over the button, so dragging off shows it released and dragging back shows it
            // pressed again.
            if (_bMouseDown)
            {
                IsHot = IsPressed = RibbonUtil.CheckHitTest(this);
            }
        }

        public override void OnMouseDown(MouseEventArgs mevent)
        {
            // Presses are ignored unless the button is enabled and hot. In that case the base
            // handler runs for any mouse button, but only a left press arms a click.
            if (IsEnabled && IsHot)
            {
                if (mevent.Button == MouseButtons.Left)
                {
                    _bMouseDown = true;
                }
                base.OnMouseDown(mevent);
            }
        }

        public override void OnMouseUp(MouseEventArgs mevent)
        {
            if (IsEnabled && IsPressed)
            {
                if (mevent.Button == MouseButtons.Left)
                {
                    // A click fires only when the press began on this button and the pointer is
                    // still over it on release; pressing and then dragging off before releasing
                    // gives no click.
                    if (_bMouseDown && RibbonUtil.CheckHitTest(this))
                        OnClick();
                }
            }

            // Cleared on every left release, even when the button was disabled or not pressed, so
            // a stale press cannot complete a later click.
            if (mevent.Button == MouseButtons.Left)
            {
                _bMouseDown = false;
            }
        }

        public override void OnMouseLostCapture(MouseEventArgs mevent)
        {
            // Losing capture cancels any pending click.
            _bMouseDown = false;
        }

        public void UpdateIcon(StyleGlyph glyph, RibbonStyle rs, Color color)
        {
            // The icon is rebuilt only when the glyph changes. Color, DPI and direction are still
            // applied on every call, because the caller passes a new color for each hot, pressed
            // or resting state.
            if (_previousGlyph != glyph)
            {
                _previousGlyph = glyph;
                _icon = (C1PathIcon)rs.GlyphSet.CreateIcon(glyph);

                // The old renderer is disposed before its replacement is made.
                if (_iconRenderer != null)
                    _iconRenderer.Dispose();
                _iconRenderer = new PathIconRenderer(_icon, 96);
            }

            _iconRenderer.Color = color;
            // The device DPI is reapplied on each call, so the rendered image follows the
            // element's current DPI.
            _iconRenderer.DeviceDpi = GetDeviceDPI();
            _iconRenderer.RightToLeft = this.RightToLeft;
        }

        public Image GetImage()
        {
            // Returns null until UpdateIcon has created a renderer.
            return _iconRenderer?.GetImage();
        }

        #region IDisposable implementation

        /// <summary>
        /// Releases the unmanaged and managed resources used by the button.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged and managed resources used by the button and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged 
        /// resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // After the first call, later calls return at once.
            if (_disposed)
                return;

            if (disposing)
            {
                // dispose managed resources

                if (_iconRenderer != null)
                    _iconRenderer.Dispose();
                // Resetting the remembered glyph makes a later UpdateIcon with any glyph other
                // than None build a new renderer.
                _previousGlyph = StyleGlyph.None;
            }
            _disposed = true;
        }

        #endregion IDisposable implementation
    }

    // FIELDS

    private bool _minimized;
    /// <summary>
    /// True when the last SetWindowState reported Maximized. It switches the maximize slot to the
    /// restore-down glyph and the RestoreDown tooltip.
    /// </summary>
    private bool _maximized;
    /// <summary>
    /// The three _go flags say whether each action is available. They become the buttons' Enabled
    /// state, and when one is false the resting glyph uses the disabled color.
    /// </summary>
    private bool _goMinimize;
    private bool _goRestore;
    private bool _goClose;
    /// <summary>
    /// The _has flags decide whether each button is shown at all. RenderChildren also checks them:
    /// when all four are false and the ribbon is disabled, nothing is painted.
    /// </summary>
    private bool _hasHelpBmp;
    private bool _hasMinBmp;
    private bool _hasMaxBmp;
    private bool _hasCloseBmp;
    private bool _buttonHelp;
    private bool _buttonMinimize;
    private bool _buttonMaximizeRestore;
    private bool _buttonClose;

    /// <summary>
    /// The order of the Add calls matters, because HelpButton, MinimizeButton, MaximizeButton and
    /// CloseButton read Children[0] through Children[3].
    /// </summary>
    internal FormButtonsElement(IRibbonItem ri)
      : base(ri)
    {
        ButtonElement button = new FormButtonElement(FormButtonStyle.Help);
        // Help and close get fixed tooltips here. Minimize and maximize get theirs in UpdateStyle
        // because the text depends on the window state.
        button.ToolTipText = Strings.WindowButtons.Help;
        button.Click += HelpClick;
        this.Children.Add(button);

        button = new FormButtonElement(FormButtonStyle.Minimize);
        button.Click += MinimizeClick;
        this.Children.Add(button);

        button = new FormButtonElement(FormButtonStyle.Maximize);
        button.Click += MaximizeRestoreClick;
        this.Children.Add(button);

        button = new FormButtonElement(FormButtonStyle.Close);
        button.ToolTipText = Strings.WindowButtons.Close;
        button.Click += CloseClick;
        this.Children.Add(button);
    }

    //-----------END OF CONSTRUCTOR----------------
    // PROPERTIES

    public override bool IsDraggable
    {
        get
        {
            return false;
        }
    }

    internal ButtonElement HelpButton
    {
        get
        {
            // Index 0 is the help button added first in the constructor; this relies on the
            // children never being reordered.
            return (ButtonElement)Children[0];
        }
    }

    internal ButtonElement MinimizeButton
    {
        get
        {
            return (ButtonElement)Children[1];
        }
    }

    internal ButtonElement MaximizeButton
    {
        get
        {
            return (ButtonElement)Children[2];
        }
    }

    internal ButtonElement CloseButton
    {
        get
        {
            return (ButtonElement)Children[3];
        }
    }

    //---------------END OF PROPERTIES-------------

    // INTERNAL METHODS

    internal void SetButtonStates(bool help, bool min, bool minOption, bool max, bool maxOption, bool close, bool closeOption)
    {
        // The new flags only take visible effect on the next UpdateStyle(XStyleSet) and style
        // refresh; this method triggers neither.
        _hasHelpBmp = help;
        _hasMinBmp = min;
        _hasMaxBmp = max;
        _hasCloseBmp = close;

        // The parameters pair up as shown: minOption feeds _goMinimize, maxOption feeds _goRestore
        // and closeOption feeds _goClose.
        _goMinimize = minOption;
        _goRestore = maxOption;
        _goClose = closeOption;
    }

    internal void SetWindowState(FormWindowState state)
    {
        // Normal clears both flags, and at most one of them can be true.
        _minimized = state == FormWindowState.Minimized;
        _maximized = state == FormWindowState.Maximized;
    }

    public override void RenderChildren(Graphics g, Rectangle clipRect)
    {
        C1Ribbon rib = (C1Ribbon)this.RibbonItem.RibbonControl;
        // With the ribbon enabled, the buttons paint normally. Otherwise, if any button is to be
        // shown, the host form paints its own content at the ribbon's Left and Top in place of the
        // buttons.
        if (rib.Enabled)
        {
            base.RenderChildren(g, clipRect);
            return;
        }
        if (_hasHelpBmp || _hasMaxBmp || _hasMinBmp || _hasCloseBmp)
        {
            IRibbonPopup rp = rib.HostForm;
            if (rp != null)
            {
                rp.PaintContent(g, rib.Left, rib.Top);
            }
        }
    }

    // Overrides of the base 
    protected override bool UpdateStyle(DynamicStyle inStyle, Element e)
    {
        // Every path returns true, so each style passed here is treated as filled.
        var rs = ((XStyleSet)inStyle.Owner).RibbonStyles;
        var rsColors = rs.ColorSet;
        var gl = StyleGlyph.None;
        // exists starts as true and the help case keeps it, so help is always treated as
        // available. The other three take their availability flag.
        bool exists = true;
        var fb = e as FormButtonElement;
        switch (fb.ButtonStyle)
        {
            case FormButtonStyle.Help:
                gl = StyleGlyph.HelpButton;
                break;
            case FormButtonStyle.Close:
                gl = StyleGlyph.CloseButton;
                exists = _goClose;
                break;
            case FormButtonStyle.Minimize:
                // While minimized, the minimize slot shows the restore glyph; after
                // SetWindowState(Minimized), for example, gl becomes RestoreDownButton.
                gl = _minimized ? StyleGlyph.RestoreDownButton : StyleGlyph.MinimizeButton;
                exists = _goMinimize;
                break;
            case FormButtonStyle.Maximize:
                gl = _maximized ? StyleGlyph.RestoreDownButton : StyleGlyph.MaximizeButton;
                exists = _goRestore;
                break;
        }
        Color color;
        // Pressed wins over hot, and hot over resting. Inside an app menu or drop-down host, the
        // non-close buttons use the app-menu colors and brushes, while close uses the same pressed
        // colors in both places.
        if (e.IsPressed)
        {
            if (_inAppMenu || _inQAT)
            {
                if (fb.ButtonStyle == FormButtonStyle.Close)
                {
                    color = rsColors[StyleColor.FormPressedCloseButton];
                    inStyle.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.FormPressedCloseButton);
                }
                else
                {
                    color = rsColors[StyleColor.FormAppMenuPressedGlyph];
                    inStyle.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.FormAppMenuPressedButton);
                }
            }
            else if (fb.ButtonStyle == FormButtonStyle.Close)
            {
                color = rsColors[StyleColor.FormPressedCloseButton];
                inStyle.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.FormPressedCloseButton);
            }
            else
            {
                color = rsColors[StyleColor.FormPressedGlyph];
                inStyle.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.FormPressedButton);
            }
        }
        else if (e.IsHot)
        {
            if (_inAppMenu || _inQAT)
            {
                if (fb.ButtonStyle == FormButtonStyle.Close)
                {
                    // The colorized variants are used only while the ribbon style reports
                    // Colorized.
                    color = rsColors[_colorizedRibbon ? StyleColor.FormHotCloseButtonColorized : StyleColor.FormHotCloseButton];
                    inStyle.BackBrushProvider = rs.BrushSet.GetBrush(_colorizedRibbon ? StyleBrush.FormHotCloseButtonColorized : StyleBrush.FormHotCloseButton);
                }
                else
                {
                    color = rsColors[StyleColor.FormAppMenuHotGlyph];
                    inStyle.BackBrushProvider = rs.BrushSet.GetBrush(StyleBrush.FormAppMenuHotButton);
                }
            }
            else if (fb.ButtonStyle == FormButtonStyle.Close)
            {
                color = rsColors[_colorizedRibbon ? StyleColor.FormHotCloseButtonColorized : StyleColor.FormHotCloseButton];
                inStyle.BackBrushProvider = rs.BrushSet.GetBrush(_colorizedRibbon ? StyleBrush.FormHotCloseButtonColorized : StyleBrush.FormHotCloseButton);
            }
            else
            {
                color = rsColors[_colorizedRibbon ? StyleColor.FormHotGlyphColorized : StyleColor.FormHotGlyph];
                inStyle.BackBrushProvider = rs.BrushSet.GetBrush(_colorizedRibbon ? StyleBrush.FormHotButtonColorized : StyleBrush.FormHotButton);
            }
        }
        else
        {
            // A resting button sets only the glyph color, not the back brush. The color follows
            // whether the caption is active, or is the disabled color when the action is
            // unavailable; _goClose false, for example, gives FormDisabledGlyph for close.
            RibbonLayoutState area = ((C1Ribbon)this.RibbonItem.RibbonControl).AreaRibbon;
            if (_inAppMenu || _inQAT)
            {
                color = rsColors[ exists ? (area.IsCaptionActive ? StyleColor.FormActiveAppMenuGlyph : StyleColor.FormInactiveAppMenuGlyph) : StyleColor.FormDisabledAppMenuGlyph];
            }
            else
            {
                color = rsColors[ exists ? (area.IsCaptionActive ? StyleColor.FormActiveGlyph : StyleColor.FormInactiveGlyph) : StyleColor.FormDisabledGlyph];
            }
        }
        // The glyph set's ready-colored image is used first. Only when it returns null does the
        // button render a path icon through its own renderer, in the same color.
        inStyle.BackImage = rs.GlyphSet.GetColored(gl, color, inStyle.RightToLeft);
        if (inStyle.BackImage == null)
        {
            fb.UpdateIcon(gl, rs, color);
            var bm = fb.GetImage();
            if (bm != null)
            {
                inStyle.BackImage = bm;
            }
        }

        // The FormButtonOffsetY constant, scaled to device units, goes into the border's second
        // component. It matches the extra height UpdateStyle(XStyleSet) adds to every button.
        inStyle.Border = this.RibbonItem.LogicalToDeviceUnits(0, rs.ConstSet[StyleConst.FormButtonOffsetY], 0, 0);
        return true;
    }

    internal override void UpdateStyle(XStyleSet styles)
    {
        this.FreeFormModeImages();

        var rs = styles.RibbonStyles;

        // The area height is FormTitleHeight in device units.
        this.Height = RibbonItem.LogicalToDeviceUnits(rs.ConstSet[StyleConst.FormTitleHeight]);
        this.Style = styles[XFormAreaStyles.WindowButtonArea];

        // Each button fits also some vertical margin
        Size sz = RibbonItem.LogicalToDeviceUnits(new Size(rs.ConstSet[StyleConst.FormButtonWidth], rs.ConstSet[StyleConst.FormButtonOffsetY] + rs.ConstSet[StyleConst.FormButtonHeight]));

        // All shown buttons share sz: FormButtonWidth wide and FormButtonOffsetY plus
        // FormButtonHeight tall, scaled together, so the offset border fits inside each button.
        ButtonElement be = this.HelpButton;
        if (!_hasHelpBmp)
        {
            // A hidden button keeps its old size and style; these are reassigned only when it is
            // shown again.
            be.Visible = false;
        }
        else
        {
            be.Size = sz;
            be.Style = styles[XFormAreaStyles.WindowButton];
            be.Visible = true;
        }

        be = this.MinimizeButton;
        if (!_hasMinBmp)
        {
            be.Visible = false;
        }
        else
        {
            // Availability becomes Enabled, so an unavailable button is still shown but takes no
            // presses, since OnMouseDown ignores disabled buttons.
            be.Enabled = _goMinimize;
            be.Size = sz;
            be.Style = styles[XFormAreaStyles.WindowButton];
            be.Visible = true;

            // The tooltip reads RestoreUp while the window is minimized.
            if (!_minimized)
                be.ToolTipText = Strings.WindowButtons.Minimize;
            else
                be.ToolTipText = Strings.WindowButtons.RestoreUp;
        }

        be = this.MaximizeButton;
        if (!_hasMaxBmp)
        {
            be.Visible = false;
        }
        else
        {
            be.Enabled = _goRestore;
            be.Size = sz;
            be.Style = styles[XFormAreaStyles.WindowButton];
            be.Visible = true;

            // The tooltip reads RestoreDown while the window is maximized.
            if (!_maximized)
                be.ToolTipText = Strings.WindowButtons.Maximize;
            else
                be.ToolTipText = Strings.WindowButtons.RestoreDown;
        }

        be = this.CloseButton;
        if (!_hasCloseBmp)
        {
            be.Visible = false;
        }
        else
        {
            be.Enabled = _goClose;
            be.Size = sz;
            be.Style = styles[XFormAreaStyles.WindowButton];
            be.Visible = true;
        }
    }

    void FreeFormModeImages()
    {
        // For each button whose flag is set, this clears the flag, disposes the normal, hot and
        // pressed back images and the button's renderer, and then nulls the images.
        if (_buttonHelp)
        {
            _buttonHelp = false;
            var s = HelpButton.Style;
            s.BackImage.Dispose();
            s.Hot.BackImage.Dispose();
            s.Pressed.BackImage.Dispose();
            (HelpButton as FormButtonElement)?.Dispose();
            s.BackImage = null;
            s.Hot.BackImage = null;
            s.Pressed.BackImage = null;
        }
        if (_buttonMinimize)
        {
            _buttonMinimize = false;
            var s = MinimizeButton.Style;
            s.BackImage.Dispose();
            s.Hot.BackImage.Dispose();
            s.Pressed.BackImage.Dispose();
            (MinimizeButton as FormButtonElement)?.Dispose();
            s.BackImage = null;
            s.Hot.BackImage = null;
            s.Pressed.BackImage = null;
        }
        if (_buttonMaximizeRestore)
        {
            _buttonMaximizeRestore = false;
            var s = MaximizeButton.Style;
            s.BackImage.Dispose();
            s.Hot.BackImage.Dispose();
            s.Pressed.BackImage.Dispose();
            (MaximizeButton as FormButtonElement)?.Dispose();
            s.BackImage = null;
            s.Hot.BackImage = null;
            s.Pressed.BackImage = null;
        }
        if (_buttonClose)
        {
            _buttonClose = false;
            var s = CloseButton.Style;
            s.BackImage.Dispose();
            s.Hot.BackImage.Dispose();
            s.Pressed.BackImage.Dispose();
            (CloseButton as FormButtonElement)?.Dispose();
            s.BackImage = null;
            s.Hot.BackImage = null;
            s.Pressed.BackImage = null;
        }
    }

    private bool _inAppMenu
    {
        get
        {
            // True when any ancestor is a PopupHostElement; the style code treats this as the
            // app-menu case.
            return this.GetParentOfType(typeof(PopupHostElement)) != null;
        }
    }

    private bool _colorizedRibbon
    {
        get
        {
            // Read on each style update, so a change in the ribbon style's Colorized setting shows
            // on the next refresh.
            return this.RibbonItem.RibbonControl.RibbonStyle.Colorized;
        }
    }

    private bool _inQAT
    {
        get
        {
            // True when any ancestor is a DropDownHostElement; the style code handles this case
            // the same way as the app menu.
            return this.GetParentOfType(typeof(DropDownHostElement)) != null;
        }
    }
    //-----------------END OF INTERNAL METHODS

    // CLICKS ON THE BUTTONS

    private void HelpClick(object sender, EventArgs e)
    {
        IRibbonPopup ctrl = ((C1Ribbon)this.RibbonItem.RibbonControl).HostForm;
        // Nothing happens when the ribbon has no host form. Otherwise mouse capture is released
        // and the pressed and hot flags are cleared before the host acts.
        if (ctrl != null)
        {
            Win32.ReleaseCapture();

            HelpButton.IsPressed = false;

            HelpButton.IsHot = false;

            ctrl.ShowHelp();
        }
    }

    private void MinimizeClick(object sender, EventArgs e)
    {
        IRibbonPopup ctrl = ((C1Ribbon)this.RibbonItem.RibbonControl).HostForm;
        // Same sequence as HelpClick, ending in the host's Minimize.
        if (ctrl != null)
        {
            Win32.ReleaseCapture();

            MinimizeButton.IsPressed = false;

            MinimizeButton.IsHot = false;

            ctrl.Minimize();
        }
    }

    private void MaximizeRestoreClick(object sender, EventArgs e)
    {
        IRibbonPopup ctrl = ((C1Ribbon)this.RibbonItem.RibbonControl).HostForm;
        // The host's MaximizeRestore decides between maximizing and restoring; this handler does
        // not check the window state.
        if (ctrl != null)
        {
            Win32.ReleaseCapture();

            MaximizeButton.IsPressed = false;

            MaximizeButton.IsHot = false;

            ctrl.MaximizeRestore();
        }
    }

    private void CloseClick(object sender, EventArgs e)
    {
        IRibbonPopup ctrl = ((C1Ribbon)this.RibbonItem.RibbonControl).HostForm;
        // Same sequence as HelpClick, ending in the host's Close.
        if (ctrl != null)
        {
            Win32.ReleaseCapture();

            CloseButton.IsPressed = false;

            CloseButton.IsHot = false;

            ctrl.Close();
        }
    }
    //--------------END OF CLICKS ON THE BUTTONS
}
