using System.Windows.Forms;
using InsuranceHelper.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InsuranceHelper
{
    /// <summary>
    /// 报价数据: the JSON that a page hands over with SavePrice.
    /// </summary>
    public class ScriptTestWin : Form
    {
        public ScriptTestWin(string json)
        {
            UIUtil.Dialog(this, "报价数据", 500, 400);
            string text = json;
            // Text that is not JSON is shown as it was received.
            try { text = JToken.Parse(json).ToString(Formatting.Indented); }
            catch (JsonException) { }
            // A multiline TextBox breaks lines only at CRLF.
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text.Replace("\n", "\r\n") });
        }
    }
}
