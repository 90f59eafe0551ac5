/*
 * Shows a collapsed ribbon group as a captioned button whose drop-down holds the whole group.
 * SetContent makes the group the only child of the drop-down content, and Group reads it back from
 * there. Through the key-tip interfaces, choosing the button's key tip opens the drop-down and
 * lets the group register its own elements. Clearing key tips closes the drop-down again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // A collapsed group: a button with the group's caption that drops the group down.
    internal class XRibbonGroupButton : XRibbonDropDownBase, IFloatiePlacement, IKeyTipController
    {
        private readonly TextElement _text = new TextElement();

        internal XRibbonGroupButton(IRibbonItem ri)
            : base(ri)
        {
            HitTestable = true;
            Children.Add(_text);
        }

        /// <summary>
        /// Null until SetContent has run, and only the first content child is ever read.
        /// </summary>
        private XRibbonGroup Group => Content.Children.Count > 0 ? (XRibbonGroup)Content.Children[0] : null;

        internal void SetContent(XRibbonGroup group)
        {
            Content.Children.Clear();
            Content.Children.Add(group);
            // The caption is copied once, so a later change to the group's text shows only after
            // SetContent runs again.
            _text.Text = group.Text;
        }

        internal void OnStyleChanged(XStyleSet styles)
        {
            Style = styles[XRibbonStyles.GroupButton];
            _text.Style = styles[XRibbonStyles.GroupCaption];
            Group?.OnStyleChanged(styles);
            // This runs after the group has been restyled, so the height is measured with the new
            // styles. It is -1 when no group has been set.
            Height = Group?.GetPreferredSize().Height ?? -1;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsEnabled)
                IsDroppedDown = !IsDroppedDown;
        }

        string IFloatiePlacement.GetKeyTipText()
        {
            return IsVisible && Group != null ? Group.KeyTip : string.Empty;
        }

        Point IFloatiePlacement.ComputePosition(Size popupSize, Rectangle bounds)
        {
            // Centres the key tip horizontally and puts its bottom on the button's lower edge. For
            // example, bounds (100, 80, 60, 40) and a 20×16 tip give the point (120, 104).
            return new Point((bounds.Width - popupSize.Width) / 2 + bounds.X, bounds.Bottom - popupSize.Height);
        }

        IKeyTipController IFloatiePlacement.GetKeyTipController()
        {
            IsDroppedDown = true;
            // Pending window messages are processed here, so the drop-down has opened before
            // RegisterKeyTips collects the group's elements.
            Application.DoEvents();
            return this;
        }

        void IKeyTipController.RegisterKeyTips(List<IFloatiePlacement> hotTrackElement)
        {
            Group?.AddHotTrackElement(hotTrackElement);
        }

        void IKeyTipController.ClearKeyTips()
        {
            // Pairs with GetKeyTipController, which opened the drop-down.
            IsDroppedDown = false;
        }
    }
}
