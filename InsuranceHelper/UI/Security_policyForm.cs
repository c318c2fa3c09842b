using System;
using System.Linq;
using System.Windows.Forms;
using InsuranceHelper.webReferences;
using Newtonsoft.Json.Linq;

namespace InsuranceHelper.UI
{
    /// <summary>
    /// 商业险折扣系数: the fee rules the back office keeps for the current insurer.
    /// </summary>
    public class Security_policyForm : Form
    {
        private readonly ListView lvRules = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };

        public Security_policyForm()
        {
            UIUtil.Dialog(this, "商业险折扣系数", 420, 300);
            Controls.Add(lvRules);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This call runs on the window's thread, so the window appears only after the service
            // replies. Failures are shown in the title.
            try
            {
                using (CompClientServiceImplService service = CompClientServiceImplService.ForSession())
                {
                    commonResponse response = service.getInsFeeRules(MyApplication.CustomizeInfo.CompCode, MyApplication.CurInsCompInfo.ClientCode);
                    if (response.reposecode != 1)
                    {
                        Text += " - " + response.message;
                        return;
                    }
                    JObject[] rules = JArray.Parse(response.data).Cast<JObject>().ToArray();
                    // The columns come from the first rule's property names. An empty list gives
                    // no columns and no rows.
                    foreach (JProperty column in rules.Take(1).SelectMany(r => r.Properties()))
                        lvRules.Columns.Add(column.Name, 180);
                    foreach (JObject rule in rules)
                        lvRules.Items.Add(new ListViewItem(rule.Properties().Select(p => (string)p.Value).ToArray()));
                }
            }
            catch (Exception ex)
            {
                Text += " - " + ex.Message;
            }
        }
    }
}
