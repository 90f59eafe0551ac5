/*
 * Lays out a group's buttons in columns above a caption and reports the group's width for each
 * sizing. It also acts as an accessible grouping whose children are its visible buttons. Items are
 * the XRibbonButton children, with the caption kept as the last child. OnStyleChanged sets the
 * scaled item and caption heights; until it runs, the defaults 22 and 18 apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // A group on a tab: its items above, its caption below.
    internal class XRibbonGroup : XRibbonElement, IAccessibleRibbonItem
    {
        /// <summary>
        /// Rows per column when wrapped. The measured height always reserves this many item rows,
        /// whatever the sizing.
        /// </summary>
        private const int WrapRows = 3;
        private readonly TextElement _caption = new TextElement();
        private GroupSizing _sizing;
        private int _itemHeight = 22;
        private int _captionHeight = 18;
        private TabAccessibleObject _accessibleObject;

        internal XRibbonGroup(IRibbonItem ribbonItem)
            : base(ribbonItem)
        {
            // The caption is a child from the start, so even an empty group measures and arranges
            // its caption.
            Children.Add(_caption);
        }

        internal string Text
        {
            get { return _caption.Text; }
            // Null is stored as an empty string.
            set { _caption.Text = value ?? string.Empty; }
        }

        internal GroupSizing Sizing
        {
            get { return _sizing; }
            set
            {
                // Only a real change marks the layout dirty.
                if (_sizing != value)
                {
                    _sizing = value;
                    UpdateGroup();
                }
            }
        }

        internal string KeyTip { get; set; } = string.Empty;

        internal XRibbonGroupButton GroupButton { get; set; }

        internal IEnumerable<XRibbonButton> Items => Children.OfType<XRibbonButton>();

        internal void SetItems(IEnumerable<XRibbonButton> items)
        {
            // Clearing removes the caption too, so it is added again after the items to remain the
            // last child.
            Children.Clear();
            foreach (var item in items)
                Children.Add(item);
            Children.Add(_caption);
            UpdateGroup();
        }

        internal void UpdateGroup()
        {
            SetDirty();
        }

        internal void AddHotTrackElement(List<IFloatiePlacement> hotTrackElement)
        {
            foreach (var item in Items)
            {
                // Only visible items take part in key tips; hidden ones are skipped.
                if (item.Visible)
                    hotTrackElement.Add(item);
            }
        }

        internal void OnStyleChanged(XStyleSet styles)
        {
            var rs = styles.RibbonStyles;
            // Heights are converted from logical to device units here, and all later measuring and
            // arranging uses the converted values.
            _itemHeight = RibbonItem.LogicalToDeviceUnits(rs.ConstSet[StyleConst.ItemHeight]);
            _captionHeight = RibbonItem.LogicalToDeviceUnits(rs.ConstSet[StyleConst.GroupCaptionHeight]);
            Style = styles[XRibbonStyles.Group];
            _caption.Style = styles[XRibbonStyles.GroupCaption];
            foreach (var item in Items)
                item.Style = styles[XRibbonStyles.Item];
        }

        Element IAccessibleRibbonItem.Element => this;

        AccessibleObject IAccessibleRibbonItem.AccessibilityObject => _accessibleObject ?? (_accessibleObject = new TabAccessibleObject(this));

        AccessibleRole IAccessibleRibbonItem.AccessibilityRole => AccessibleRole.Grouping;

        string IAccessibleRibbonItem.Name => Text;

        string IAccessibleRibbonItem.AccessibleName { get => string.Empty; set { } }

        AccessibleStates IAccessibleRibbonItem.AccessibilityStates => AccessibleStates.None;

        /// <summary>
        /// Rebuilt on every read, holding only the visible items.
        /// </summary>
        ArrayList IAccessibleRibbonItem.Children => new ArrayList(Items.Where(i => i.Visible).ToList());

        string IAccessibleRibbonItem.AccessibleDescription => string.Empty;

        void IAccessibleRibbonItem.ResetAccessibility() { }

        void IAccessibleRibbonItem.ReleaseAccessibility() { }

        // The width the group takes with the given sizing; a collapsed group shows as a group button.
        internal int GetWidth(GroupSizing sizing, XStyleSet styles)
        {
            // A collapsed width ignores the items: it is the caption's preferred size inflated by
            // the group-button style.
            if (sizing == GroupSizing.Collapsed)
                return styles[XRibbonStyles.GroupButton].Inflate(_caption.GetPreferredSize()).Width;
            var content = ContentWidth(sizing);
            // With no style, the raw content width is returned. Otherwise only horizontal padding
            // is added, since the height passed is 0 and only Width is read.
            return Style == null ? content : Style.Inflate(new Size(content, 0)).Width;
        }

        private int ContentWidth(GroupSizing sizing)
        {
            // Example: with Wrap and items 40, 50, 30 and 60 wide, the columns are {40, 50, 30}
            // and {60}, giving 50+60=110; a caption 120 wide makes the result 120. A group with no
            // visible items sums to 0, so the caption width decides.
            return Math.Max(GetColumns(sizing).Sum(c => c.Max(i => i.GetPreferredSize().Width)), _caption.GetPreferredSize().Width);
        }

        // The item columns: one item a column, or up to three items a column when wrapped.
        private List<List<XRibbonButton>> GetColumns(GroupSizing sizing)
        {
            var columns = new List<List<XRibbonButton>>();
            var rows = sizing == GroupSizing.Wrap ? WrapRows : 1;
            foreach (var item in Items.Where(i => i.Visible))
            {
                // A new column starts when none exists yet or the last one is full; with one row
                // per column, every visible item gets its own column.
                if (columns.Count == 0 || columns[columns.Count - 1].Count == rows)
                    columns.Add(new List<XRibbonButton>());
                columns[columns.Count - 1].Add(item);
            }
            return columns;
        }

        protected override Size MeasureContent()
        {
            // The height is the same for every sizing: three item rows plus the caption, for
            // example 22*3+18=84 with the default heights.
            return new Size(ContentWidth(_sizing), _itemHeight * WrapRows + _captionHeight);
        }

        protected override void ArrangeChildren(Rectangle content)
        {
            var x = content.Left;
            var itemsHeight = content.Height - _captionHeight;
            foreach (var column in GetColumns(_sizing))
            {
                var width = column.Max(i => i.GetPreferredSize().Width);
                // Wrapped items stack at one item height each. Otherwise the single item in each
                // column takes the full height above the caption.
                var height = _sizing == GroupSizing.Wrap ? _itemHeight : itemsHeight;
                for (var i = 0; i < column.Count; i++)
                    column[i].Arrange(new Rectangle(x, content.Top + i * height, width, height));
                x += width;
            }
            // The caption spans the whole content width along the bottom, however wide the columns
            // are.
            _caption.Arrange(new Rectangle(content.Left, content.Bottom - _captionHeight, content.Width, _captionHeight));
        }
    }
}
