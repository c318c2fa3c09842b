// Stand-in for ALSAVIA.WinFormUI.ZTextBoxEx: a text box with an image on the left, a watermark
// while it is empty and a clear button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALSAVIA.WinFormUI
{
    public class ZTextBoxEx : UserControl
    {
        private readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly TextBox textBox = new TextBox { BorderStyle = BorderStyle.None, TabIndex = 0 };
        private readonly Label water = new Label { ForeColor = Color.Gray, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label close = new Label { Text = "×", ForeColor = Color.Gray, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand, Visible = false };
        private bool showClose;

        public ZTextBoxEx()
        {
            Controls.Add(water);
            Controls.Add(textBox);
            Controls.Add(picture);
            Controls.Add(close);
            water.BringToFront();
            textBox.TextChanged += (s, e) => { update(); OnTextChanged(e); };
            water.Click += (s, e) => textBox.Focus();
            close.Click += (s, e) => { textBox.Clear(); textBox.Focus(); };
        }

        public Image Image
        {
            get { return picture.Image; }
            set { picture.Image = value; PerformLayout(); }
        }

        public bool ShowClose
        {
            get { return showClose; }
            set { showClose = value; update(); }
        }

        public string WaterText
        {
            get { return water.Text; }
            set { water.Text = value; }
        }

        public char PasswordChar
        {
            get { return textBox.PasswordChar; }
            set { textBox.PasswordChar = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return textBox.UseSystemPasswordChar; }
            set { textBox.UseSystemPasswordChar = value; }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            textBox.BackColor = water.BackColor = BackColor;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int left = picture.Image == null ? 4 : Height;
            picture.Bounds = new Rectangle(0, 0, picture.Image == null ? 0 : Height, Height);
            close.Bounds = new Rectangle(Width - Height, 0, Height, Height);
            textBox.Bounds = new Rectangle(left, (Height - textBox.Height) / 2, Width - left - Height, textBox.Height);
            water.Bounds = new Rectangle(left, 0, textBox.Width, Height);
        }

        private void update()
        {
            water.Visible = textBox.Text.Length == 0;
            close.Visible = showClose && textBox.Text.Length > 0;
        }
    }
}
