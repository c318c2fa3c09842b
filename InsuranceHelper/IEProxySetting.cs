/*
 * Changes the WinINet per-connection proxy settings through InternetSetOption and reads the
 * current user's Internet Settings registry key. Static fields record whether SetProxy has run and
 * hold the registry values captured by GetOldProxy, which RestoreProxy later reapplies.
 * GetOldProxy has to run before the first SetProxy for RestoreProxy to have the earlier settings
 * to restore. The two CheckProxy overloads look at the registry and ask the user through a message
 * box whether to drop an enabled proxy.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace InsuranceClient
{
    public class IEProxySetting
    {
        /// <summary>
        /// Holds the captured ProxyEnable value. A value of 0 also means nothing has been captured
        /// yet, so GetOldProxy reads the registry again only while it is 0.
        /// </summary>
        private static int proxyEnable = 0;
        private static string proxyServer = "";
        /// <summary>
        /// Set to true when the last SetProxy call set a proxy, and to false when it cleared one.
        /// CancelProxy clears the settings only when this is true.
        /// </summary>
        private static bool isSetted = false;
        /// <summary>
        /// Set by every SetProxy call and never reset here. RestoreProxy does nothing until it is
        /// true.
        /// </summary>
        private static bool isChange = false;
        public static bool UnsetProxy()
        {
            isSetted = false;
            return SetProxy(null, null);
        }

        public static bool SetProxy(string strProxy)
        {
            return SetProxy(strProxy, null);
        }

        public static bool SetProxy(string strProxy, string exceptions)
        {
          
            isSetted = strProxy != null;
            isChange = true;

            InternetPerConnOptionList list = new InternetPerConnOptionList();
            // One option (flags only) turns the proxy off, two add the server, and three add a
            // bypass list as well. For example, SetProxy("host:8080", null) gives 2.
            int optionCount = (strProxy == null) ? 1 : (string.IsNullOrEmpty(exceptions) ? 2 : 3);
            InternetConnectionOption[] options = new InternetConnectionOption[optionCount];
            options[0].m_Option = PerConnOption.INTERNET_PER_CONN_FLAGS;
            // Flag 1 is direct access only. 3 is direct plus proxy, so WinINet uses the server
            // given in option 1.
            options[0].m_Value.m_Int = (optionCount < 2) ? 1 : 3;
            if (optionCount > 1)
            {
                options[1].m_Option = PerConnOption.INTERNET_PER_CONN_PROXY_SERVER;
                // Unmanaged copies of the strings. They are freed after the call by the loop
                // starting at index 1, because option 0 holds an int, not a pointer.
                options[1].m_Value.m_StringPtr = Marshal.StringToHGlobalAuto(strProxy);
                if (optionCount > 2)
                {
                    options[2].m_Option = PerConnOption.INTERNET_PER_CONN_PROXY_BYPASS;
                    options[2].m_Value.m_StringPtr = Marshal.StringToHGlobalAuto(exceptions);
                }
            }
            list.dwSize = Marshal.SizeOf(list);
            list.szConnection = IntPtr.Zero;
            list.dwOptionCount = options.Length;
            list.dwOptionError = 0;
            int structSize = Marshal.SizeOf(typeof(InternetConnectionOption));
            // The options are packed into one block, with each struct copied to its own offset,
            // because the list struct holds only a pointer to that array.
            IntPtr optionPtr = Marshal.AllocCoTaskMem(structSize * options.Length);
            for (int i = 0; i < options.Length; i++)
            {
                IntPtr opt = new IntPtr(optionPtr.ToInt64() + (i * structSize));
                Marshal.StructureToPtr(options[i], opt, false);
            }
            list.options = optionPtr;
            IntPtr ptr = Marshal.AllocCoTaskMem(list.dwSize);
            Marshal.StructureToPtr(list, ptr, false);
            // status is -1 on success. On failure it becomes the last Win32 error.
            int status = NativeMethod.InternetSetOption(IntPtr.Zero, InternetOption.INTERNET_OPTION_PER_CONNECTION_OPTION, ptr, list.dwSize) ? -1 : 0;
            if (status == 0)
            {
                status = Marshal.GetLastWin32Error();
            }
            // All buffers are freed before any throw, so they are released on failure too.
            Marshal.FreeCoTaskMem(optionPtr);
            Marshal.FreeCoTaskMem(ptr);
            for (int i = 1; i < options.Length; i++)
                Marshal.FreeHGlobal(options[i].m_Value.m_StringPtr);
            // Reached only when InternetSetOption returned false with a nonzero last error. The
            // method returns true only on success.
            if (status > 0)
            {
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            return status < 0;
        }


        /// <summary>
        /// ProxyEnable must exist, since ToString is called on the value read. A missing
        /// ProxyServer leaves the saved server empty. The key is opened writable although it is
        /// only read.
        /// </summary>
        public static void GetOldProxy()
        {
           RegistryKey registry = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
            if (proxyEnable==0)
            {
             proxyEnable = int.Parse(registry.GetValue("ProxyEnable").ToString());
            }
            if (proxyServer == "")
            {
                if (registry.GetValue("ProxyServer")!=null)
                {
                    proxyServer = registry.GetValue("ProxyServer").ToString();
 
                }
             
            }
            registry.Close();
        }

        public static void RestoreProxy()
        {
            if (isChange)
            {
                // Reapplies the captured server first. Then, if the captured ProxyEnable was 0, it
                // turns the proxy off again.
                SetProxy(proxyServer);
                if (proxyEnable == 0)
                {
                    UnsetProxy();
                }
            }

        }

        public static void CancelProxy()
        {
            if (isSetted)
            {
                SetProxy(null, null);
            }
        }

        /// <summary>
        /// Reads the registry into locals, so the captured static fields stay unchanged. When a
        /// proxy is enabled, it probes url with a 2-second request, and on any failure it asks the
        /// user whether to drop the proxy. It returns false only when the user keeps a failing
        /// proxy.
        /// </summary>
        public static bool CheckProxy(string url)
        {
            int proxyEnable = 0;
            string proxyServer = "";
            RegistryKey registry = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
            if (proxyEnable == 0)
            {
                proxyEnable = int.Parse(registry.GetValue("ProxyEnable").ToString());
            }
            if (proxyServer == "")
            {
                if (registry.GetValue("ProxyServer") != null)
                {
                    proxyServer = registry.GetValue("ProxyServer").ToString();

                }

            }
            registry.Close();
            if (proxyEnable == 1)
            {
                try
                {
                    var httpRequest = System.Net.WebRequest.Create(url);
                    httpRequest.Timeout=2000;
                    httpRequest.GetResponse().Close();
                }
                catch 
                {
                    var result = System.Windows.Forms.MessageBox.Show("当前VPN代理不可用, 是否取消代理?", "提示", System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        IEProxySetting.UnsetProxy();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }


              
            }
            return true;
        }

        /// <summary>
        /// Asks the user whenever ProxyEnable is 1, without probing anything. The cast needs a
        /// DWORD value, and any exception, including a missing value, is swallowed.
        /// </summary>
        public static void CheckProxy()
        {
            try
            {
                int enable = 0;
                RegistryKey registry = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
                enable = (int)registry.GetValue("ProxyEnable");
                registry.Close();
                if (enable == 1)
                {
                    var result = System.Windows.Forms.MessageBox.Show("检测到系统设置了VPN代理, 是否取消代理?", "提示", System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        IEProxySetting.UnsetProxy();
                    }
                }
            }
            catch (Exception)
            {

            }

        }
    }
}
