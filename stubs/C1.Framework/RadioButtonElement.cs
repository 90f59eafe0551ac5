// Stand-in for the C1.Framework element library: a button that stays pressed while checked.
using System.Windows.Forms;

namespace C1.Framework
{
    public class RadioButtonElement : ButtonElement
    {
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                IsPressed = value;
            }
        }

        public CheckState CheckState => isChecked ? CheckState.Checked : CheckState.Unchecked;

        protected override void OnClick()
        {
            Checked = true;
            base.OnClick();
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            IsPressed = isChecked;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsEnabled && Bounds.Contains(e.Location))
            {
                OnClick();
            }
            IsPressed = isChecked;
        }

        public override void OnMouseLostCapture(MouseEventArgs e)
        {
            IsPressed = isChecked;
        }
    }
}
