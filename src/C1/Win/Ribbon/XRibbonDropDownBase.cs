/*
 * Base for ribbon elements whose content is shown in a popup window. The pane is created once in
 * the constructor through CreateDropDownPane, and Initialize runs right after. The popup and its
 * host element are created lazily on the first open and reused for later opens. Setting
 * IsDroppedDown opens or closes the popup, an open drop-down stays in the ribbon's OpenDropDowns
 * until its popup closes, and Dispose detaches and releases the popup.
 */
using System;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // An element whose content drops down in a popup window.
    internal abstract class XRibbonDropDownBase : XRibbonElement, IDisposable
    {
        protected GroupStyleSet _panel;
        protected GroupStyleSet _litePanel;
        protected Element _tabTextPane;
        private readonly XRibbonDropDownPane _pane;
        private PopupWindow _popup;
        private DropDownHostElement _host;

        internal XRibbonDropDownBase(IRibbonItem ri)
            : base(ri)
        {
            // Both calls are virtual and run from the base constructor, before any derived
            // constructor body, so overrides must not rely on fields that a derived constructor
            // sets.
            _pane = CreateDropDownPane();
            Initialize();
        }

        protected virtual void Initialize()
        {
            // _litePanel stays null unless the pane is a DropDownPane.
            _litePanel = (_pane as DropDownPane)?.ContentArea;
            _tabTextPane = new RowPanel();
        }

        internal XRibbonDropDownPane Content => _pane;

        internal virtual bool IsAppMenu => false;

        public virtual bool DropDownIsEmpty => _pane.Children.Count == 0;

        internal virtual XRibbonDropDownPane CreateDropDownPane()
        {
            return new XRibbonDropDownPane(this);
        }

        internal virtual GroupStyleSet CreateTabPanel()
        {
            return new GroupStyleSet();
        }

        internal bool IsDroppedDown
        {
            get { return _popup != null && _popup.IsOpen; }
            set
            {
                // Does nothing when the state already matches. Opening an empty drop-down is
                // ignored, so IsDroppedDown can remain false after true is set.
                if (value == IsDroppedDown) return;
                // Reaching this branch means IsDroppedDown was true, so _popup is non-null here.
                if (!value)
                    _popup.ClosePopup();
                else if (!DropDownIsEmpty)
                    Open();
            }
        }

        private void Open()
        {
            var ribbon = (C1Ribbon)RibbonItem.RibbonControl;
            if (_popup == null)
            {
                _host = new DropDownHostElement();
                _popup = new PopupWindow(_host);
                _popup.PopupClosed += OnPopupClosed;
            }
            // The style and content are attached again on every open, so the pane takes the
            // ribbon's current drop-down style.
            _pane.Style = ribbon.AreaRibbon.Style[XRibbonStyles.DropDown];
            _host.Children.Clear();
            _host.Children.Add(_pane);
            // Added here and removed in OnPopupClosed, so the drop-down stays in OpenDropDowns
            // from the moment it opens until its popup reports closing.
            ribbon.OpenDropDowns.Add(this);
            // A drop-down that is not laid out on the ribbon (a tab's, while minimized) opens below the tab strip.
            _popup.ShowAt(IsVisible && Host != null ? this : (Element)ribbon.AreaRibbon.TabScroll, true);
            PerformDelayedScroll();
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            ((C1Ribbon)RibbonItem.RibbonControl).OpenDropDowns.Remove(this);
            Closing();
        }

        internal virtual void Closing()
        {
            // A tab whose groups were dropped down is left unchecked, so that its next click opens them again.
            var tab = (RibbonItem as RibbonTab)?.XRibbonTab;
            if (tab != null && tab.DropDownElement == this)
                tab.Checked = false;
        }

        internal virtual void PerformDelayedScroll()
        {
        }

        public void Dispose()
        {
            if (_popup != null)
            {
                // The handler is removed before closing, so closing here goes through neither
                // OnPopupClosed nor Closing.
                _popup.PopupClosed -= OnPopupClosed;
                _popup.ClosePopup();
                _popup.Dispose();
                _popup = null;
            }
        }
    }
}
