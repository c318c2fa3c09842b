using System;
using System.Drawing;
using System.Windows.Forms;
using InsuranceHelper.UI;

namespace InsuranceHelper
{
    /// <summary>
    /// 网页请求输入 (SetInfo "prompt"): shows Title and returns the text in Result.
    /// </summary>
    public class PromptForm : Form
    {
        private readonly Label lbTitle = new Label { Bounds = new Rectangle(20, 15, 360, 40) };
        private readonly TextBox tbValue = new TextBox { Bounds = new Rectangle(20, 60, 360, 24) };

        public PromptForm()
        {
            UIUtil.Dialog(this, "提示", 400, 140);
            Button btnOK = new Button { Text = "确定", Bounds = new Rectangle(150, 98, 100, 30) };
            btnOK.Click += (s, e) =>
            {
                // Result is set only by 确定. Closing the window another way leaves it null.
                Result = tbValue.Text;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(lbTitle);
            Controls.Add(tbValue);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        /// <summary>
        /// Title is the label's own text, so it can be set before or after the window is shown.
        /// </summary>
        public string Title { get { return lbTitle.Text; } set { lbTitle.Text = value; } }

        public string Result { get; private set; }
    }
}
