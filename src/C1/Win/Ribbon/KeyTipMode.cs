/*
 * Filters every application message to run key-tip navigation on the ribbon's form. Alt pressed
 * and released alone, or F10, shows floaties on the visible tabs; while the mode is active, every
 * key-down is swallowed and typed into a prefix that hides the floaties that don't match, until
 * one tip matches exactly. A picked element's controller is pushed on a stack and supplies the
 * next level, Escape pops a level, and mouse presses, other keys or a dead end leave the mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    // Key tips: Alt or F10 shows a floatie with a tip on each tab; typing a tip picks its element.
    internal class KeyTipMode : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
        private const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_NCLBUTTONDOWN = 0xA1;
        private readonly C1Ribbon _ribbon;
        private readonly Stack<IKeyTipController> _levels = new Stack<IKeyTipController>();
        private readonly List<KeyValuePair<IFloatiePlacement, PopupWindow>> _floaties = new List<KeyValuePair<IFloatiePlacement, PopupWindow>>();
        private bool _altPressed;
        private string _typed = string.Empty;

        internal KeyTipMode(C1Ribbon ribbon)
        {
            _ribbon = ribbon;
        }

        internal bool IsActive { get; private set; }

        public bool PreFilterMessage(ref Message m)
        {
            var key = (Keys)(int)m.WParam & Keys.KeyCode;
            switch (m.Msg)
            {
                case WM_SYSKEYDOWN:
                case WM_KEYDOWN:
                    if (!IsActive)
                    {
                        // This runs on every key-down while inactive, so any key after Alt clears
                        // the flag, and a chord such as Alt+F4 does not open key tips on release.
                        _altPressed = key == Keys.Menu && m.Msg == WM_SYSKEYDOWN && IsOurForm(m);
                        if (key == Keys.F10 && IsOurForm(m))
                        {
                            Enter();
                            // Returning true swallows the key, so F10 and every key typed while
                            // active never reach the form.
                            return true;
                        }
                        return false;
                    }
                    OnKey(key);
                    return true;
                case WM_SYSKEYUP:
                case WM_KEYUP:
                    if (key == Keys.Menu && _altPressed)
                    {
                        _altPressed = false;
                        if (IsActive)
                            Leave();
                        else
                            Enter();
                        return true;
                    }
                    return false;
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_NCLBUTTONDOWN:
                    _altPressed = false;
                    // Mouse presses end the mode but still pass through to their window.
                    if (IsActive)
                        Leave();
                    return false;
            }
            return false;
        }

        private bool IsOurForm(Message m)
        {
            var form = _ribbon.FindForm();
            // Windows that aren't Windows Forms controls give null and count as foreign.
            return form != null && Control.FromHandle(m.HWnd)?.FindForm() == form;
        }

        private void Enter()
        {
            IsActive = true;
            _levels.Clear();
            Show(_ribbon.AreaRibbon.AllTabs.Where(t => t.IsVisible).Cast<IFloatiePlacement>());
        }

        private void Leave()
        {
            IsActive = false;
            _levels.Clear();
            HideFloaties();
        }

        private void OnKey(Keys key)
        {
            if (key == Keys.Escape)
            {
                StepBack();
                return;
            }
            // The Keys values for A to Z and D0 to D9 equal the ASCII codes of those characters,
            // so the cast yields the letter or digit.
            var letter = key >= Keys.A && key <= Keys.Z || key >= Keys.D0 && key <= Keys.D9 ? ((char)key).ToString() : null;
            if (letter == null)
            {
                Leave();
                return;
            }
            _typed += letter;
            var matches = _floaties.Where(f => Tip(f.Key).StartsWith(_typed)).ToList();
            if (matches.Count == 0)
            {
                Leave();
                return;
            }
            var picked = matches.FirstOrDefault(f => Tip(f.Key) == _typed).Key;
            if (picked != null)
            {
                Pick(picked);
                return;
            }
            // Hidden floaties stay in the list and are disposed with the others.
            foreach (var floatie in _floaties.Except(matches))
                floatie.Value.Visible = false;
        }

        private void Pick(IFloatiePlacement element)
        {
            HideFloaties();
            var controller = element.GetKeyTipController();
            // Without a controller the element has no next level, so the mode ends.
            if (controller == null || !IsActive)
            {
                Leave();
                return;
            }
            _levels.Push(controller);
            ShowLevel();
        }

        private void StepBack()
        {
            HideFloaties();
            // Escape at the tab level leaves; one level down it returns to the tabs; deeper down
            // it shows the parent level again.
            if (_levels.Count == 0)
            {
                Leave();
                return;
            }
            _levels.Pop().ClearKeyTips();
            if (_levels.Count == 0)
                Enter();
            else
                ShowLevel();
        }

        private void ShowLevel()
        {
            var elements = new List<IFloatiePlacement>();
            _levels.Peek().RegisterKeyTips(elements);
            Show(elements);
        }

        private static string Tip(IFloatiePlacement element)
        {
            // Upper-casing lets lower-case tips match, since typed letters always come in upper
            // case.
            return element.GetKeyTipText().ToUpperInvariant();
        }

        private void Show(IEnumerable<IFloatiePlacement> elements)
        {
            _typed = string.Empty;
            var style = _ribbon.AreaRibbon.Style[XRibbonStyles.KeyTip];
            foreach (var element in elements)
            {
                var tip = Tip(element);
                var target = (Element)element;
                // Empty tips and elements not placed in a control get no floatie; if none are
                // left, the mode ends at once.
                if (tip.Length == 0 || target.Host == null)
                    continue;
                var root = new PopupHostElement();
                root.Children.Add(new TextElement(tip) { Style = style });
                var floatie = new PopupWindow(root) { CloseOnOutsideClick = false };
                // Showing first gives the window its size, which ComputePosition needs to place it
                // against the target's screen rectangle.
                floatie.ShowAt(target, true);
                floatie.Location = element.ComputePosition(floatie.Size, target.Host.RectangleToScreen(target.Bounds));
                _floaties.Add(new KeyValuePair<IFloatiePlacement, PopupWindow>(element, floatie));
            }
            if (_floaties.Count == 0)
                Leave();
        }

        private void HideFloaties()
        {
            foreach (var floatie in _floaties)
            {
                floatie.Value.ClosePopup();
                floatie.Value.Dispose();
            }
            _floaties.Clear();
        }
    }
}
