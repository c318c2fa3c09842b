// Stand-in for ALSAVIA.WinFormUI.ZButton: a flat button whose colours follow its state.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ALSAVIA.WinFormUI
{
    public class ZButton : Button
    {
        private Color backColorNormal = SystemColors.Control;
        private Color borderColorNormal = Color.Gray;

        public ZButton()
        {
            FlatStyle = FlatStyle.Flat;
        }

        public Color BackColorHover { get; set; } = SystemColors.ControlLight;
        public Color BackColorMouseDown { get; set; } = SystemColors.ControlDark;
        public Color BorderColorFocus { get; set; } = Color.Gray;

        public Color BackColorNormal
        {
            get { return backColorNormal; }
            set { backColorNormal = value; BackColor = value; }
        }

        public Color BorderColorNormal
        {
            get { return borderColorNormal; }
            set { borderColorNormal = value; border(value); }
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); BackColor = BackColorHover; }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); BackColor = backColorNormal; }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); BackColor = BackColorMouseDown; }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); BackColor = BackColorHover; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); border(BorderColorFocus); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); border(borderColorNormal); }

        // A flat button's border cannot be transparent: a transparent colour hides the border.
        private void border(Color color)
        {
            FlatAppearance.BorderSize = color.A == 0 ? 0 : 1;
            if (color.A != 0)
                FlatAppearance.BorderColor = color;
        }
    }
}
