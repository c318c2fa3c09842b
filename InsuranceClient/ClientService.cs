using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Forms;
using InsuranceHelper;
using InsuranceHelper.Database;

namespace InsuranceClient
{
    /// <summary>
    /// 客户端服务 (WcfServer): the session and the workbench window, for the toolbar and for browsers
    /// started in other processes.
    /// </summary>
    [ServiceBehavior(UseSynchronizationContext = false, InstanceContextMode = InstanceContextMode.Single)]
    public class ClientService : IClientService
    {
        /// <summary>
        /// A single instance serves every call, and calls do not run on the UI thread
        /// (UseSynchronizationContext = false).
        /// </summary>
        private static ServiceHost host;

        /// <summary>
        /// 出单工作台窗口
        /// </summary>
        public static Form Workbench;

        public static void Open()
        {
            // Calls can arrive as soon as the host opens, so Workbench is set before Open.
            host = new ServiceHost(new ClientService(), new Uri(WcfServer.Address));
            host.AddServiceEndpoint(typeof(IClientService), new BasicHttpBinding(), "");
            host.Open();
        }

        public void GetInfo(ref ManInfo userInfo, ref InsCompInfo insCompInfo, ref Customize customizeInfo)
        {
            userInfo = MyApplication.UserInfo;
            insCompInfo = MyApplication.CurInsCompInfo;
            customizeInfo = MyApplication.CustomizeInfo;
        }

        public IntPtr GetClientHandle()
        {
            return workbenchHandle();
        }

        public IntPtr GetInsuranceBrowserHandle()
        {
            return workbenchHandle();
        }

        public void StartIE(bool newWindow)
        {
            // Workbench is copied to a local so the null check and the use see the same form.
            Form form = Workbench;
            if (form != null && !form.IsDisposed)
                form.BeginInvoke(new Action(() => { form.Show(); form.WindowState = FormWindowState.Maximized; form.Activate(); }));
        }

        public void StartChrome(string url)
        {
            Process.Start(url);
        }

        private static IntPtr workbenchHandle()
        {
            Form form = Workbench;
            // Returns IntPtr.Zero before the window exists, because reading Handle would otherwise
            // create it on this thread.
            return form == null || form.IsDisposed || !form.IsHandleCreated ? IntPtr.Zero : form.Handle;
        }
    }
}
