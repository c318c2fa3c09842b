using InsuranceHelper.Database;

namespace InsuranceHelper
{
    /// <summary>
    /// 当前保险公司的配置, from the company info the back office sends
    /// </summary>
    public class CompanyConfig
    {
        public static readonly CompanyConfig Instance = new CompanyConfig();

        /// <summary>
        /// 浏览器启动时不先打开 about:blank
        /// </summary>
        public bool NoNavigateAboutBlank;

        /// <summary>
        /// 支持共保上传
        /// </summary>
        public bool HasGongBaoSubmit;

        public void UpdateConfig(Customize customize, InsCompInfo compInfo)
        {
            NoNavigateAboutBlank = compInfo.NoNavigateAboutBlank;
            HasGongBaoSubmit = compInfo.HasGongBaoSubmit;
        }
    }
}
