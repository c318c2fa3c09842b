using System;
using System.Collections.Generic;
using System.Windows.Forms;
using InsuranceHelper;
using InsuranceHelper.Database;
using InsuranceHelper.webReferences;

namespace InsuranceClient
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A saved address replaces the default only when an IP is stored. The port is taken
            // along with it, even if empty.
            if (!string.IsNullOrEmpty(AppSettings.Instance.IP))
            {
                MyApplication.IP = AppSettings.Instance.IP;
                MyApplication.Port = AppSettings.Instance.Port;
            }
            // Cancelling the login ends the process before the session or the client service
            // starts.
            if (new Login().ShowDialog() != DialogResult.OK)
                return;
            StartSession();
            // StartSession must run first, because the first tab opens CompUrl of the channel
            // chosen at login.
            InsuranceBrowserLib.MainForm workbench = new InsuranceBrowserLib.MainForm(MyApplication.CurInsCompInfo.CompUrl);
            ClientService.Workbench = workbench;
            ClientService.Open();
            Application.Run(workbench);
        }

        /// <summary>
        /// 登录后设置当前的保险公司和渠道, 以及客户端的设置
        /// </summary>
        public static void StartSession()
        {
            // These indexes are the ones chosen at login. An out-of-range index throws here.
            compAndChannelResponse comp = MyApplication.MainInfoForIE[MyApplication.curSelectedComp];
            ChannelInfo channel = comp.channels[MyApplication.curSelectedChannel];
            MyApplication.CurInsCompInfo = new InsCompInfo
            {
                CompId = comp.compId,
                CompName = comp.compName,
                ClientCode = comp.clientCode,
                ChannelId = channel.ChannelId,
                ChannelName = channel.ChannelName,
                CompUrl = channel.CompUrl,
                ItemMatchType = comp.itemMatchType,
                Proxy = comp.proxy,
                HasYsNo = comp.hasYsNo,
                HasFpNo = comp.hasFpNo,
                HasBkNo = comp.hasBkNo,
                HasBzNo = comp.hasBzNo,
                HasGongBaoSubmit = comp.hasGongBaoSubmit,
                NoNavigateAboutBlank = comp.noNavigateAboutBlank,
                IsLockInsurCompAccount = comp.lockAccount,
                UserPwdList = new List<InsCompAccount>(comp.accounts ?? new InsCompAccount[0])
            };
            MyApplication.CustomizeInfo = new Customize
            {
                CompCode = MyApplication.CompCode,
                ServerUrl = MyApplication.ServiceUrl,
                IsTest = MyApplication.isTest,
                Version = Application.ProductVersion
            };
        }
    }
}
