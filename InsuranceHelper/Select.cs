using System;
using System.Drawing;
using System.Windows.Forms;
using InsuranceHelper.UI;
using mshtml;

namespace InsuranceHelper
{
    /// <summary>
    /// 手动上传: choose the department and copy the proposal and policy numbers, then upload them
    /// with SubmitWinNew.
    /// </summary>
    public class Select : Form
    {
        private readonly TextBox tbDept = new TextBox();
        private readonly TextBox tbTouBaoNo = new TextBox();
        private readonly TextBox tbBaoDanNo = new TextBox();

        public Select()
        {
            UIUtil.Dialog(this, "手动上传", 400, 150);
            UIUtil.AddRow(this, "下行机构", tbDept, 15);
            UIUtil.AddRow(this, "投保单号", tbTouBaoNo, 45);
            UIUtil.AddRow(this, "保单号", tbBaoDanNo, 75);
            Button btnOK = new Button { Text = "确定", Bounds = new Rectangle(150, 110, 100, 30) };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        /// <summary>
        /// 保险公司网站的地址 (主机:端口)
        /// </summary>
        public string Host { get; set; }

        public string Select_Dept { get { return tbDept.Text; } set { tbDept.Text = value; } }

        public HTMLDocument Doc { get; set; }

        public Action Handler { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The host is added to the title only when the caller set it.
            if (!string.IsNullOrEmpty(Host))
                Text = "手动上传 - " + Host;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Kept in MySelect_Dept so the next manual upload can start with this department.
            MySelect_Dept.Select_Dept = Select_Dept.Trim();
            SubmitWinNew sub = new SubmitWinNew();
            sub.TouBaoNo = tbTouBaoNo.Text.Trim();
            sub.BaoDanNo = tbBaoDanNo.Text.Trim();
            sub.Select_Dept = MySelect_Dept.Select_Dept;
            sub.Document = Doc;
            sub.Handler = Handler;
            // SubmitWinNew is shown under this window's owner and not under this window, because
            // this window closes right after.
            sub.Show(Owner);
            Close();
        }
    }
}
