// Stand-in for ALSAVIA.WinFormUI.ZForm: a borderless form that paints its own caption and is
// dragged by it.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ALSAVIA.WinFormUI
{
    public class ZForm : Form
    {
        private const int Grip = 8;
        private Point dragFrom;
        private bool dragging, resizing;

        public ZForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
        }

        public Color CaptionColorStart { get; set; } = Color.FromArgb(80, 146, 229);
        public Color CaptionColorEnd { get; set; } = Color.FromArgb(23, 98, 197);
        public Font CaptionFont { get; set; } = SystemFonts.CaptionFont;
        public int CaptionHeight { get; set; } = 30;
        public Color CaptionTextColor { get; set; } = Color.White;
        public bool Resizable { get; set; } = true;
        public bool ShowIconOnCaptionon { get; set; } = true;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
            using (LinearGradientBrush brush = new LinearGradientBrush(caption, CaptionColorStart, CaptionColorEnd, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, caption);
            }
            int x = 8;
            if (ShowIconOnCaptionon && Icon != null)
            {
                e.Graphics.DrawIcon(Icon, new Rectangle(x, (CaptionHeight - 16) / 2, 16, 16));
                x += 20;
            }
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, new Rectangle(x, 0, Width - x, CaptionHeight), CaptionTextColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            resizing = Resizable && e.X >= Width - Grip && e.Y >= Height - Grip;
            dragging = !resizing && e.Y < CaptionHeight;
            dragFrom = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                Location = new Point(Left + e.X - dragFrom.X, Top + e.Y - dragFrom.Y);
            else if (resizing)
                Size = new Size(e.X + Grip / 2, e.Y + Grip / 2);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = resizing = false;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate(new Rectangle(0, 0, Width, CaptionHeight));
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
    }
}
