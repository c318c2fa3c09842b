using System.Diagnostics;
using InsuranceClient;

namespace InsuranceHelper.Util
{
    public class ProxifierConfig
    {
        /// <summary>
        /// 重置proxifier: 结束正在运行的 Proxifier, 取消系统代理
        /// </summary>
        public static void Repair()
        {
            foreach (Process process in Process.GetProcessesByName("Proxifier"))
            {
                // A process that has already exited or can't be killed is skipped, and the proxy
                // is still unset.
                try { process.Kill(); }
                catch { }
            }
            IEProxySetting.UnsetProxy();
        }
    }
}
