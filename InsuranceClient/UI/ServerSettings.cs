using System;
using System.Drawing;
using System.Windows.Forms;
using InsuranceHelper;
using InsuranceHelper.UI;

namespace InsuranceClient.UI
{
    /// <summary>
    /// 服务器设置: the back office's address, used by the login window and kept in the settings.
    /// </summary>
    public class ServerSettings : Form
    {
        private readonly TextBox tbIP = new TextBox();
        private readonly TextBox tbPort = new TextBox();

        public ServerSettings()
        {
            UIUtil.Dialog(this, "服务器设置", 400, 130);
            UIUtil.AddRow(this, "服务器", tbIP, 20);
            UIUtil.AddRow(this, "端口", tbPort, 50);
            Button btnOK = new Button { Text = "确定", Bounds = new Rectangle(100, 88, 90, 28) };
            Button btnCancel = new Button { Text = "取消", Bounds = new Rectangle(210, 88, 90, 28), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Shows the address in use, which Program takes from the settings when an IP was
            // saved.
            tbIP.Text = MyApplication.IP;
            tbPort.Text = MyApplication.Port;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed values go both to the running session and to the settings file. An empty
            // IP is saved too, and at the next start Program then keeps the default.
            MyApplication.IP = tbIP.Text.Trim();
            MyApplication.Port = tbPort.Text.Trim();
            AppSettings.Instance.IP = MyApplication.IP;
            AppSettings.Instance.Port = MyApplication.Port;
            // 取消 changes neither the session nor the file.
            DialogResult = DialogResult.OK;
        }
    }
}
