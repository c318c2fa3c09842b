using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InsuranceHelper.Database;
using InsuranceHelper.UI;
using InsuranceHelper.webReferences;

namespace InsuranceHelper
{
    /// <summary>
    /// 账户管理: the current insurer's accounts; "update" lets the user name and password of one be
    /// changed in the back office.
    /// </summary>
    public class AccountMng : Form
    {
        private readonly ListBox lbAccounts = new ListBox();
        private readonly TextBox tbUserName = new TextBox();
        private readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly Label lbStatus = new Label();
        private readonly Button btnSave = new Button { Text = "保存" };

        public AccountMng(string type)
        {
            UIUtil.Dialog(this, "账户管理", 400, 260);
            lbAccounts.Bounds = new Rectangle(20, 15, 360, 100);
            Controls.Add(lbAccounts);
            UIUtil.AddRow(this, "用户名", tbUserName, 125);
            UIUtil.AddRow(this, "密码", tbPassword, 155);
            lbStatus.Bounds = new Rectangle(20, 185, 360, 20);
            btnSave.Bounds = new Rectangle(150, 215, 100, 30);
            // Only "update" shows 保存. Any other type makes the window view-only.
            btnSave.Visible = type == "update";
            btnSave.Click += btnSave_Click;
            lbAccounts.SelectedIndexChanged += (s, e) =>
            {
                InsCompAccount account = selected();
                tbUserName.Text = account == null ? "" : account.UserName;
                tbPassword.Text = account == null ? "" : account.Password;
            };
            Controls.Add(lbStatus);
            Controls.Add(btnSave);
            showAccounts();
        }

        private InsCompAccount selected()
        {
            int index = lbAccounts.SelectedIndex;
            // List positions match UserPwdList, because showAccounts fills the list in that order.
            return index < 0 ? null : MyApplication.CurInsCompInfo.UserPwdList[index];
        }

        private void showAccounts()
        {
            // Clear resets the selection, so the index is kept and restored after the refill.
            // Restoring it reloads the boxes from the account.
            int index = lbAccounts.SelectedIndex;
            lbAccounts.Items.Clear();
            lbAccounts.Items.AddRange(MyApplication.CurInsCompInfo.UserPwdList.Select(a => (object)(a.AccountName + " (" + a.UserName + ")")).ToArray());
            if (index >= 0)
                lbAccounts.SelectedIndex = index;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            InsCompAccount account = selected();
            if (account == null)
                return;
            try
            {
                using (CompClientServiceImplService service = CompClientServiceImplService.ForSession())
                {
                    // manId is sent as text, together with the browser's cookie for the insurer
                    // site. The user name is trimmed but the password is not.
                    bool saved = service.updateAccountInfo(MyApplication.UserInfo.manId.ToString(), account.AccountID, account.AccountName, tbUserName.Text.Trim(), tbPassword.Text,
                        account.MacAddress, MyApplication.CustomizeInfo.CompCode, HttpUtil.getCookie(MyApplication.CurInsCompInfo.CompUrl));
                    // The local account changes only after the back office accepts it, so a
                    // failure leaves the list as it was.
                    if (saved)
                    {
                        account.UserName = tbUserName.Text.Trim();
                        // The password is kept exactly as typed, the same value that was sent.
                        account.Password = tbPassword.Text;
                        showAccounts();
                    }
                    lbStatus.Text = saved ? "保存成功" : "保存失败";
                }
            }
            catch (Exception ex)
            {
                lbStatus.Text = "保存失败：" + ex.Message;
            }
        }
    }
}
