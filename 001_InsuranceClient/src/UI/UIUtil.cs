using System.Drawing;
using System.Windows.Forms;

namespace InsuranceClient.UI
{
    static class UIUtil
    {
        /// <summary>
        /// A label and its text box on one row of a small dialog.
        /// </summary>
        public static void AddRow(Form form, string label, TextBox textBox, int top)
        {
            form.Controls.Add(new Label { Text = label, Bounds = new Rectangle(20, top + 3, 80, 20) });
            textBox.Bounds = new Rectangle(100, top, 280, 24);
            form.Controls.Add(textBox);
        }
    }
}
