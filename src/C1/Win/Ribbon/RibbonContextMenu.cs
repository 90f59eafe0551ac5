using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    // The ribbon's context menu: its item minimizes the ribbon, or restores it when minimized.
    internal class RibbonContextMenu
    {
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private readonly ToolStripMenuItem _minimizeItem = new ToolStripMenuItem("Minimize the Ribbon");
        private C1Ribbon _ribbon;

        internal RibbonContextMenu()
        {
            _menu.Items.Add(_minimizeItem);
            _minimizeItem.Click += OnMinimizeClick;
        }

        internal ContextMenuStrip Menu => _menu;

        // selectFirstItem: the menu opens with its first item selected (when opened from the keyboard);
        // showMinimizeItem: the minimize item is offered.
        internal void Show(C1Ribbon ribbon, bool selectFirstItem, bool showMinimizeItem, Point screenPoint, Control owner)
        {
            _ribbon = ribbon;
            _minimizeItem.Available = showMinimizeItem && ribbon.AllowMinimize;
            _minimizeItem.Checked = ribbon.Minimized;
            if (!_minimizeItem.Available)
                return;
            _menu.Show(owner, owner.PointToClient(screenPoint));
            if (selectFirstItem)
                _minimizeItem.Select();
        }

        internal void Close()
        {
            if (_menu.Visible)
                _menu.Close();
        }

        private void OnMinimizeClick(object sender, EventArgs e)
        {
            _ribbon.Minimized = !_ribbon.Minimized;
        }
    }
}
