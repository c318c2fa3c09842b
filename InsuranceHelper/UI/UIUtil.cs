using System.Drawing;
using System.Windows.Forms;

namespace InsuranceHelper.UI
{
    public static class UIUtil
    {
        /// <summary>
        /// A label and its text box on one row of a small dialog.
        /// </summary>
        public static void AddRow(Form form, string label, TextBox textBox, int top)
        {
            form.Controls.Add(new Label { Text = label, Bounds = new Rectangle(20, top + 3, 80, 20) });
            textBox.Bounds = new Rectangle(100, top, form.ClientSize.Width - 120, 24);
            form.Controls.Add(textBox);
        }

        /// <summary>
        /// The list of policies (投保单号, 保单号, 险种) on a window.
        /// </summary>
        public static ListView PolicyList(Form form, Rectangle bounds)
        {
            ListView list = new ListView { View = View.Details, FullRowSelect = true, Bounds = bounds };
            foreach (string column in new[] { "投保单号", "保单号", "险种" })
                list.Columns.Add(column, (bounds.Width - 20) / 3);
            form.Controls.Add(list);
            return list;
        }

        /// <summary>
        /// A fixed dialog of the given client size.
        /// </summary>
        public static void Dialog(Form form, string title, int width, int height)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(width, height);
        }
    }
}
