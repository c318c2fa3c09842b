using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using InsuranceHelper.Database;
using InsuranceHelper.UI;
using InsuranceHelper.webReferences;
using mshtml;
using Newtonsoft.Json;

namespace InsuranceHelper
{
    /// <summary>
    /// 上传数据: uploads one record per policy (the numbers, the department, the session's user,
    /// company and channel, and the page's HTML) to the back office. A failed record goes to
    /// CacheData for 批量上传.
    /// </summary>
    public class SubmitWinNew : Form
    {
        private readonly TextBox tbTouBaoNo = new TextBox();
        private readonly TextBox tbBaoDanNo = new TextBox();
        private readonly TextBox tbInsuranceType = new TextBox();
        private readonly TextBox tbPrintNo = new TextBox();
        private readonly TextBox tbDept = new TextBox();
        private readonly ListView lvData;
        private readonly Label lbStatus = new Label { ForeColor = Color.Red };
        private readonly Button btnSubmit = new Button { Text = "提交" };

        public SubmitWinNew()
        {
            UIUtil.Dialog(this, "上传数据", 420, 330);
            UIUtil.AddRow(this, "投保单号", tbTouBaoNo, 15);
            UIUtil.AddRow(this, "保单号", tbBaoDanNo, 45);
            UIUtil.AddRow(this, "险种", tbInsuranceType, 75);
            UIUtil.AddRow(this, "印刷号", tbPrintNo, 105);
            UIUtil.AddRow(this, "部门", tbDept, 135);
            // The list covers the same area as the text boxes, so it stays hidden until OnLoad
            // finds a DataList.
            lvData = UIUtil.PolicyList(this, new Rectangle(20, 15, 380, 115));
            lvData.Visible = false;
            lbStatus.Bounds = new Rectangle(20, 170, 380, 100);
            btnSubmit.Bounds = new Rectangle(160, 285, 100, 30);
            btnSubmit.Click += (s, e) => submit();
            Controls.Add(lbStatus);
            Controls.Add(btnSubmit);
            AcceptButton = btnSubmit;
        }

        public string TouBaoNo { get { return tbTouBaoNo.Text; } set { tbTouBaoNo.Text = value; } }
        public string BaoDanNo { get { return tbBaoDanNo.Text; } set { tbBaoDanNo.Text = value; } }
        public string InsuranceType { get { return tbInsuranceType.Text; } set { tbInsuranceType.Text = value; } }
        public string PrintNo { get { return tbPrintNo.Text; } set { tbPrintNo.Text = value; } }
        public string Select_Dept { get { return tbDept.Text; } set { tbDept.Text = value; } }

        /// <summary>
        /// 当前网页, whose HTML goes with each record
        /// </summary>
        public HTMLDocument Document { get; set; }

        /// <summary>
        /// 上传之后调用
        /// </summary>
        public Action Handler { get; set; }

        /// <summary>
        /// 共保上传
        /// </summary>
        public bool IsGongbao { get; set; }

        /// <summary>
        /// 网页送来的多条保单; uploaded instead of the numbers in the boxes
        /// </summary>
        public List<DataFromWeb> DataList { get; set; }

        /// <summary>
        /// 正在上传
        /// </summary>
        public bool IsWaiting { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsGongbao)
                Text = "共保上传";
            // DataList must be set before the window is shown, because it is read only here.
            if (DataList != null)
            {
                foreach (DataFromWeb row in DataList)
                    lvData.Items.Add(new ListViewItem(new[] { row.tbdNo, row.bdNo, row.insType }));
                lvData.Visible = true;
                lvData.BringToFront();
            }
        }

        /// <summary>
        /// 直接提交 (确认单), without waiting for the user
        /// </summary>
        public void btnSubmit_c1()
        {
            submit();
        }

        /// <summary>
        /// 闪烁窗口: the upload is still running
        /// </summary>
        public void BorderFlash()
        {
            // Six ticks of 150 ms (about 0.9 s): odd ticks turn the window orange, and the sixth
            // restores the colour and disposes the timer.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 };
            Color color = BackColor;
            int count = 0;
            timer.Tick += (s, e) =>
            {
                BackColor = ++count % 2 == 1 ? Color.Orange : color;
                if (count == 6)
                    timer.Dispose();
            };
            timer.Start();
            Activate();
        }

        private void submit()
        {
            // A second click during an upload is ignored.
            if (IsWaiting)
                return;
            // BeginInvoke below needs a window handle, and btnSubmit_c1 can call this before the
            // window was ever shown.
            if (!IsHandleCreated)
                CreateHandle();
            // The page is read here, on the window's thread, before the worker starts. With no
            // document or body, an empty string is sent.
            string html = Document == null || Document.body == null ? "" : Document.body.parentElement.outerHTML;
            // With no DataList, the boxes make one record. Only the two numbers are trimmed.
            List<CacheData.Item> items = (DataList ?? new List<DataFromWeb> { new DataFromWeb { tbdNo = TouBaoNo.Trim(), bdNo = BaoDanNo.Trim(), insType = InsuranceType, ysNo = PrintNo } })
                .Select(row => new CacheData.Item { info = record(row), html = html }).ToList();
            IsWaiting = true;
            btnSubmit.Enabled = false;
            lbStatus.ForeColor = Color.Black;
            lbStatus.Text = "正在上传...";
            Thread thread = new Thread(() =>
            {
                List<string> errors = new List<string>();
                foreach (CacheData.Item item in items)
                {
                    string error = Upload(item);
                    if (error != null)
                    {
                        // Each failed record is stored for the current user's manNo, so 批量上传 can
                        // retry it.
                        new CacheData(MyApplication.UserInfo.manNo).Add(item);
                        errors.Add(error);
                    }
                }
                // If the window was closed during the upload, finish is not called and Handler
                // does not run.
                if (!IsDisposed)
                    BeginInvoke(new Action(() => finish(errors)));
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void finish(List<string> errors)
        {
            IsWaiting = false;
            btnSubmit.Enabled = true;
            // Handler runs after every upload, whether or not any record failed.
            if (Handler != null)
                Handler();
            if (errors.Count == 0)
            {
                Close();
                return;
            }
            lbStatus.ForeColor = Color.Red;
            // Distinct shows one copy of a message that several records share.
            lbStatus.Text = "上传失败, 已保存, 可以稍后批量上传：" + string.Join("; ", errors.Distinct());
            // A window started by btnSubmit_c1 and never shown appears only when something failed.
            if (!Visible)
                Show();
        }

        private BaoDanInfoExt record(DataFromWeb row)
        {
            ManInfo user = MyApplication.UserInfo;
            InsCompInfo comp = MyApplication.CurInsCompInfo;
            // Every field is read before the worker starts. Select_Dept and IsGongbao are the same
            // for every row.
            return new BaoDanInfoExt
            {
                compCode = MyApplication.CustomizeInfo.CompCode,
                userId = user.manId,
                userName = user.name,
                deptId = user.deptId,
                companyId = comp.CompId,
                companyName = comp.CompName,
                clientCode = comp.ClientCode,
                channelId = comp.ChannelId,
                channelName = comp.ChannelName,
                tbdNo = row.tbdNo,
                bdNo = row.bdNo,
                insType = row.insType,
                printNo = row.ysNo,
                deptNo = Select_Dept,
                isGongbao = IsGongbao
            };
        }

        /// <summary>
        /// 上传一条保单: null when the back office took it, else the reason
        /// </summary>
        internal static string Upload(CacheData.Item item)
        {
            try
            {
                using (CompClientServiceImplService service = CompClientServiceImplService.ForSession())
                {
                    commonResponse response = service.uploadBaoDanInfo(item.info.compCode, JsonConvert.SerializeObject(item.info), item.html);
                    // Any code other than 1 counts as a failure.
                    return response.reposecode == 1 ? null : response.message;
                }
            }
            catch (Exception ex)
            {
                // A network or service exception becomes the error text, so that record is cached
                // like a rejected one.
                return ex.Message;
            }
        }
    }
}
