using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using InsuranceHelper;
using InsuranceHelper.UI;
using InsuranceHelper.webReferences;

namespace InsuranceClient.UI
{
    /// <summary>
    /// 绑定本机: the user is not bound to this machine (findlogin -1); binding sends the company
    /// code, user and hardware id to the back office, and the next login passes.
    /// </summary>
    public class RegestWin : Form
    {
        public string CompCode { get; set; }
        public string User { get; set; }
        public string Hdid { get; set; }

        /// <summary>
        /// 登录窗口的句柄: this window opens over it
        /// </summary>
        public IntPtr HD { get; set; }

        private readonly TextBox tbCompCode = new TextBox { ReadOnly = true };
        private readonly TextBox tbUser = new TextBox { ReadOnly = true };
        private readonly TextBox tbHdid = new TextBox { ReadOnly = true };
        private readonly Label lbStatus = new Label { ForeColor = Color.Red };
        private readonly Button btnBind = new Button { Text = "绑定本机" };

        public RegestWin()
        {
            UIUtil.Dialog(this, "绑定本机", 400, 200);
            Controls.Add(new Label { Text = "该用户未绑定本机, 请绑定后再登录", Bounds = new Rectangle(20, 12, 360, 20) });
            UIUtil.AddRow(this, "公司代码", tbCompCode, 40);
            UIUtil.AddRow(this, "用户名", tbUser, 70);
            UIUtil.AddRow(this, "硬盘码", tbHdid, 100);
            lbStatus.Bounds = new Rectangle(20, 130, 360, 20);
            btnBind.Bounds = new Rectangle(150, 158, 100, 30);
            btnBind.Click += btnBind_Click;
            Controls.Add(lbStatus);
            Controls.Add(btnBind);
            AcceptButton = btnBind;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The caller sets these properties after the constructor has run, so they are copied
            // into the boxes here.
            tbCompCode.Text = CompCode;
            tbUser.Text = User;
            tbHdid.Text = Hdid;
            // HD is the login window's handle. FromHandle returns null if the handle is not a
            // control in this process, and then the default position stays.
            Control owner = Control.FromHandle(HD);
            if (owner != null)
            {
                // Manual is set so that the Location assigned below is used.
                StartPosition = FormStartPosition.Manual;
                // Centres the window over the owner. An owner at left 100 and 600 wide, with this
                // window 400 wide, gives left 100 + (600 − 400) / 2 = 200.
                Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
            }
        }

        private void btnBind_Click(object sender, EventArgs e)
        {
            try
            {
                using (CompClientServiceImplService service = new CompClientServiceImplService())
                {
                    service.Url = MyApplication.ServiceUrl;
                    // An empty WebProxy sends the request without going through the system proxy.
                    service.Proxy = new WebProxy();
                    commonResponse response = service.bindHardware(CompCode, User, Hdid);
                    // Only reposecode 1 counts as bound. Any other code keeps the window open and
                    // shows the message.
                    if (response.reposecode == 1)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }
                    lbStatus.Text = "绑定失败：" + response.message;
                }
            }
            catch (Exception ex)
            {
                // Service or network errors stay in the window, so the user can press the button
                // again.
                lbStatus.Text = "绑定失败：" + ex.Message;
            }
        }
    }
}
