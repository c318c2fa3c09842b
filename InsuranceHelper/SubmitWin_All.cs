using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using InsuranceHelper.UI;

namespace InsuranceHelper
{
    /// <summary>
    /// 批量上传: uploads the records that wait in CacheData and keeps only those that fail again.
    /// </summary>
    public class SubmitWin_All : Form
    {
        private readonly ListView lvData;
        private readonly Label lbStatus = new Label { ForeColor = Color.Red };
        private readonly Button btnSubmit = new Button { Text = "全部上传" };
        /// <summary>
        /// The cache belongs to the user who was logged in when this window was made.
        /// </summary>
        private readonly CacheData cache = new CacheData(MyApplication.UserInfo.manNo);

        public SubmitWin_All()
        {
            UIUtil.Dialog(this, "批量上传", 480, 300);
            lvData = UIUtil.PolicyList(this, new Rectangle(10, 10, 460, 200));
            lbStatus.Bounds = new Rectangle(10, 215, 460, 40);
            btnSubmit.Bounds = new Rectangle(190, 260, 100, 30);
            btnSubmit.Click += (s, e) => submit();
            Controls.Add(lbStatus);
            Controls.Add(btnSubmit);
        }

        /// <summary>
        /// 上传之后调用
        /// </summary>
        public Action Handler { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            show(cache.Load());
        }

        private void show(List<CacheData.Item> items)
        {
            lvData.Items.Clear();
            foreach (CacheData.Item item in items)
                lvData.Items.Add(new ListViewItem(new[] { item.info.tbdNo, item.info.bdNo, item.info.insType }));
        }

        private void submit()
        {
            btnSubmit.Enabled = false;
            lbStatus.Text = "正在上传...";
            Thread thread = new Thread(() =>
            {
                List<string> errors = new List<string>();
                // Where runs Upload as a side effect, and ToList makes it run exactly once per
                // item. Enumerating the query again would upload everything again. left keeps only
                // the failures, in their original order.
                List<CacheData.Item> left = cache.Load().Where(item =>
                {
                    string error = SubmitWinNew.Upload(item);
                    if (error != null)
                        errors.Add(error);
                    return error != null;
                }).ToList();
                // The cache is replaced by the failures only, so uploaded records are removed.
                cache.Save(left);
                BeginInvoke(new Action(() =>
                {
                    btnSubmit.Enabled = true;
                    show(left);
                    if (Handler != null)
                        Handler();
                    // The window closes only when nothing is left to upload.
                    if (left.Count == 0)
                        Close();
                    else
                        lbStatus.Text = "上传失败：" + string.Join("; ", errors.Distinct());
                }));
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
