using System;
using System.Drawing;
using System.Windows.Forms;
using ALSAVIA.WinFormUI;
using InsuranceHelper;

namespace InsuranceBrowserLib
{
    /// <summary>
    /// 出单工作台: browser tabs (AxWebBrowserForm) and a toolbar that works on the active tab.
    /// </summary>
    public class MainForm : ZFormMdi
    {
        private readonly string args;
        private readonly ToolStrip toolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripButton btnBack;
        private readonly ToolStripButton btnForward;
        private readonly ToolStripButton btnSubmitAll = new ToolStripButton("批量上传") { Visible = false };
        private readonly ToolStripTextBox tbAddress = new ToolStripTextBox { TextBox = { MinimumSize = new Size(420, 0) } };

        /// <param name="args">第一个标签的地址</param>
        public MainForm(string args)
        {
            this.args = args;
            Text = "出单工作台";
            ClientSize = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;
            btnBack = button("后退", op => op.GoBack());
            btnForward = button("前进", op => op.GoForward());
            // Both buttons start disabled, and SetButtons enables them when the active tab reports
            // its history.
            btnBack.Enabled = btnForward.Enabled = false;
            // The dialog gets checkData as its Handler, the same method that decides whether this
            // button is shown.
            btnSubmitAll.Click += (s, e) => new SubmitWin_All { Handler = checkData }.ShowDialog(this);
            tbAddress.KeyDown += (s, e) =>
            {
                // Only Enter navigates, with the text trimmed the same way as 转到.
                if (e.KeyCode == Keys.Enter)
                    operate(op => op.Navigate(tbAddress.Text.Trim()));
            };
            toolBar.Items.AddRange(new ToolStripItem[]
            {
                btnBack, btnForward, button("停止", op => op.Stop()), button("刷新", op => op.Refresh()), tbAddress, button("转到", op => op.Navigate(tbAddress.Text.Trim())),
                new ToolStripSeparator(), button("上传数据", op => op.Submit()), button("共保上传", op => op.SubmitForGongbao()), btnSubmitAll,
                button("商业险折扣", op => op.getInsFeeRules()), button("删除缓存", op => op.ClearCache())
            });
            Controls.Add(toolBar);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // If this process has no session yet, it is read from the client service. If that
            // fails, the form closes before any tab opens.
            if (MyApplication.CurInsCompInfo == null)
            {
                try
                {
                    WcfServer.GetService().GetInfo(ref MyApplication.UserInfo, ref MyApplication.CurInsCompInfo, ref MyApplication.CustomizeInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("未连接出单工作台, 请先登录: " + ex.Message, "提示");
                    Close();
                    return;
                }
            }
            // This runs only once the session is known, and before the first tab is created.
            CompanyConfig.Instance.UpdateConfig(MyApplication.CustomizeInfo, MyApplication.CurInsCompInfo);
            // checkData reads UserInfo.manNo, so it must come after the session is loaded.
            checkData();
            AddTableForm(new AxWebBrowserForm(args));
        }

        /// <summary>
        /// 后退/前进按钮 and the active tab's address
        /// </summary>
        public void SetButtons(bool canGoBack, bool canGoForward)
        {
            btnBack.Enabled = canGoBack;
            btnForward.Enabled = canGoForward;
            IWebOperation op = ActiveChild as IWebOperation;
            // With no active tab, or one that is not an IWebOperation, the address box is cleared.
            tbAddress.Text = op == null ? "" : op.GetUrl();
        }

        public void SetToolBarVisible(bool visible)
        {
            toolBar.Visible = visible;
        }

        /// <summary>
        /// 有等待上传的保单时显示批量上传
        /// </summary>
        public void checkData()
        {
            btnSubmitAll.Visible = new CacheData(MyApplication.UserInfo.manNo).CheckData();
        }

        private ToolStripButton button(string text, Action<IWebOperation> action)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Click += (s, e) => operate(action);
            return button;
        }

        /// <summary>
        /// Toolbar actions reach only the active child. With no such tab, a click does nothing.
        /// </summary>
        private void operate(Action<IWebOperation> action)
        {
            IWebOperation op = ActiveChild as IWebOperation;
            if (op != null)
                action(op);
        }
    }
}
