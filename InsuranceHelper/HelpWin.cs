using System.Windows.Forms;
using InsuranceHelper.UI;

namespace InsuranceHelper
{
    /// <summary>
    /// 使用帮助
    /// </summary>
    public class HelpWin : Form
    {
        public HelpWin()
        {
            UIUtil.Dialog(this, "使用帮助", 460, 260);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(10),
                Text = string.Join("\r\n", new[]
                {
                    "主页：打开当前保险公司的出单系统，并自动填入保险公司账号。",
                    "保险公司 - 渠道：切换到出单工作台。",
                    "上传数据：把当前网页的保单上传到公司后台。",
                    "共保上传：上传共保保单。",
                    "批量上传：有上传失败的保单时出现，把它们重新上传。",
                    "账户管理：修改保险公司账号的用户名和密码。",
                    "菜单：删除缓存（浏览器的缓存）、清除默认（记住的公司代码和用户名）、",
                    "      Internet 选项、运行脚本。",
                    "未登录时，点击按钮会启动出单工作台进行登录。"
                })
            });
        }
    }
}
