using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;

using Microsoft.Win32;
using SHDocVw;
using InsuranceHelper;
using InsuranceHelper.Database;
using Newtonsoft.Json;
using System.Runtime.InteropServices.Expando;
using mshtml;
using InsuranceHelper.NativeMethods;
using ProxySetting = InsuranceClient.IEProxySetting;

namespace IEToolBar
{
    [Guid("c20b1fdf-21a0-40ae-abbc-b41aab9ce480")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExtension))]
    [ComVisible(true)]
    [ProgId("myExtension")]
    public partial class IEToolBar : BandObject, IExtension
    {
        private HTMLDocument document;
        private SubmitWinNew sub;
        private Select selectWin;
        private String guid = "c20b1fdf-21a0-40ae-abbc-b41aab9ce480";

        public IEToolBar()
        {

            InitializeComponent();

        }

        private bool isRun = false;

        private void IEToolBar_Load(object sender, EventArgs e)
        {
            isRun = true;
            Explorer.DownloadComplete += Explorer_DownloadComplete;
            Explorer.TitleChange += Explorer_TitleChange;
            Explorer.DocumentComplete += explorer_Complete;
            onInitData();
        }
        private void Explorer_DownloadComplete()
        {
            if (Explorer.ReadyState >= tagREADYSTATE.READYSTATE_INTERACTIVE)
            {
                try
                {
                    document = Explorer.Document as mshtml.HTMLDocument;

                    if (isRun)
                    {
                        IExpando expandoObject = ((DispHTMLDocument)document).parentWindow as IExpando;
                        PropertyInfo property = expandoObject.GetProperty("myExtension", BindingFlags.Default);
                        if (property == null)
                        {
                            property = expandoObject.AddProperty("myExtension");
                        }

                        property.SetValue(expandoObject, this, null);

                        LoginPage.Run(document);
                        SubmitHelper.AddButton(document);
                    }
                }
                catch (Exception)
                {

                }
            }
        }



        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lpszCookieName, string lpszCookieData);


        public void Submit(String tbdNo, String bdNo, string insType)
        {

            if (sub != null)
            {
                if (!sub.IsDisposed && !sub.Disposing)
                {
                    sub.Close();
                }

                if (sub.IsWaiting)
                {
                    MessageBox.Show(this, "请等待当前数据执行完毕!", "提示");
                    return;
                }
            }

            sub = new SubmitWinNew();
            sub.TopMost = true;
            sub.TouBaoNo = tbdNo.Trim();
            sub.BaoDanNo = bdNo.Trim();

            sub.Select_Dept = MySelect_Dept.Select_Dept;
            sub.InsuranceType = insType;

            sub.Handler = new Action(checkData);
            sub.Document = document;
            sub.Show();
        }


        public void Submit2(String tbdNo, String bdNo, string insType, string ysNo) {
            if (sub != null)
            {
                if (!sub.IsDisposed && !sub.Disposing)
                {
                    sub.Close();
                }

                if (sub.IsWaiting)
                {
                    MessageBox.Show(this, "请等待当前数据执行完毕!", "提示");
                    return;
                }
            }

            sub = new SubmitWinNew();
            sub.TopMost = true;
            sub.TouBaoNo = tbdNo.Trim();
            sub.BaoDanNo = bdNo.Trim();
            sub.PrintNo = ysNo;

            sub.Select_Dept = MySelect_Dept.Select_Dept;
            sub.InsuranceType = insType;

            sub.Handler = new Action(checkData);
            sub.Document = document;
            sub.Show();
        }

        public void OpenURL(string page, string comCode, string operatorCode) {
            String url = "";
            if (page.Contains("1"))
            {
                url =
                    "http://203.0.113.10:7001/bpc/collection/colltransact/payment-list.html?loginComcode=0000000000&operatorCode=000000000000000000&systemCode=Prpall&operatorName=";
            }
            if (page.Contains("2"))
            {
                url =
                    "http://203.0.113.10:7001/bpc/collection/colltransact/receipt-terrace-pay.html?pageInsertType=access&loginComcode=0000000000&operatorCode=000000000000000000&systemCode=Prpall&operatorName=&certiNoList=";
            }
            
            Process.Start(url);
        }

        public void Password(string user, string pwd)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd))
                return;
            MyApplication.Username_Getted = user;
            MyApplication.Password_Getted = pwd;
        }

        public void Save_Use_Pwd(string user, string pwd,string pin) {
            MyApplication.Username_Getted=user;
            MyApplication.Password_Getted=pwd;
            MyApplication.Pin_Getted = pin;
        }

        public void Submit4()
        {
            
        }

        void Explorer_TitleChange(string Text)
        {
            if (Text == guid)
            {
                if (MyApplication.CurInsCompInfo != null)
                {
                    LoginPage.CanInput = true;
                    Explorer.Navigate(MyApplication.CurInsCompInfo.CompUrl);
                }
            }
        }

        private void explorer_Complete(object pDisp, ref object URL)
        {
            if (Explorer.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
            {
                try
                {
                    document = Explorer.Document as mshtml.HTMLDocument;

                    if (isRun)
                    {
                        IExpando expandoObject = ((DispHTMLDocument)document).parentWindow as IExpando;
                        PropertyInfo property = expandoObject.GetProperty("myExtension", BindingFlags.Default);
                        if (property == null)
                        {
                            property = expandoObject.AddProperty("myExtension");
                        }
                        property.SetValue(expandoObject, this, null);

                        LoginPage.Run(document);
                        SubmitHelper.AddButton(document);
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        private void checkData()
        {
            try
            {

                CacheData data = new CacheData(MyApplication.UserInfo.manNo);
                if (data.CheckData())
                {
                    this.Invoke(new Action(() =>
                    {
                        btnSubmit_All.Visible = true;
                    }));
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        btnSubmit_All.Visible = false;
                    }));
                }
            }
            catch
            {
                MessageBox.Show("请在浏览器 -- 工具 -- Internet选项 -- 安全, 取消\"启用保护模式\", 重启浏览器");
            }

            toolChg();
        }



        private void onInitData()
        {
            try
            {
                WcfServer.GetService().GetInfo(ref MyApplication.UserInfo, ref MyApplication.CurInsCompInfo, ref  MyApplication.CustomizeInfo);

                try
                {
                    ProxySetting.SetProxy(MyApplication.CurInsCompInfo.Proxy);
                }
                catch
                {
                }

                if (MyApplication.CurInsCompInfo != null)
                {
                    lbCompAndChannel.Text = MyApplication.CurInsCompInfo.CompName + " - " + MyApplication.CurInsCompInfo.ChannelName;
                }
                if (MyApplication.UserInfo != null)
                {
                    lbUser.Text = MyApplication.UserInfo.name + " _ " + MyApplication.CustomizeInfo?.CompCode;
                }
                if (MyApplication.CustomizeInfo != null)
                {
                    lbVersion.Text = "出单工作台 " + MyApplication.CustomizeInfo.Version;
                }

                if (MyApplication.CurInsCompInfo != null)
                {
                    if (MyApplication.CustomizeInfo != null && MyApplication.CustomizeInfo.DzControl)
                    {
                        MyApplication.CustomizeInfo.MustYsNo = MyApplication.CurInsCompInfo.HasYsNo == "1";
                        MyApplication.CustomizeInfo.MustFpNo = MyApplication.CurInsCompInfo.HasFpNo == "1";
                        MyApplication.CustomizeInfo.MustBkNo = MyApplication.CurInsCompInfo.HasBkNo == "1";
                        MyApplication.CustomizeInfo.MustBzNo = MyApplication.CurInsCompInfo.HasBzNo == "1";
                    }
                }

                checkData();

                try
                {
                    HTMLDocument document = Explorer.Document as mshtml.HTMLDocument;
                    if (((DispHTMLDocument)document).title.Equals(guid))
                    {
                        if (MyApplication.CurInsCompInfo != null)
                        {
                            Explorer.Navigate(MyApplication.CurInsCompInfo.CompUrl);
                        }
                    }
                }
                catch
                {
                }

                CompanyConfig.Instance.UpdateConfig(MyApplication.CustomizeInfo, MyApplication.CurInsCompInfo);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\r\n请重启浏览器再试!", "连接错误", MessageBoxButtons.YesNo);
            }
        }
        #region 工具条按钮点击事件 共同的方法出来

        private void btnChoose_Click(object sender, EventArgs e)
        {
            try
            {
                if (!checkLogin())
                {
                    return;
                }
                gotoInsCenter();
            }
            catch
            {
            }


        }

        private void gotoInsCenter()
        {

            IntPtr insForeHandle = WcfServer.GetService().GetInsuranceBrowserHandle();
            if (insForeHandle != IntPtr.Zero)
            {
                //切换界面显示
                WindowsApi.ShowWindow(new IntPtr(Explorer.HWND), (int)ShowWindowCommands.ShowMinimized);
                WindowsApi.ShowWindow(insForeHandle, (int)ShowWindowCommands.Maximize);
                //发消息进去通知IEToolbarX 把右上角的标志位显示

                WindowsApi.COPYDATASTRUCT cds;
                cds.dwData = IntPtr.Zero;
                cds.lpData = null;
                cds.cData = 0;
                WindowsApi.SendMessage(insForeHandle, WindowsApi.WM_COPYDATA, 0, ref cds);
            }
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            if (!checkLogin())
            {
                return;
            }
            if (MyApplication.CurInsCompInfo != null)
            {
                Explorer.Navigate(MyApplication.CurInsCompInfo.CompUrl);
                LoginPage.CanInput = true;
                MyApplication.IsUploadPwd = true;
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (!checkLogin())
            {
                return;
            }

            if (MyApplication.CurInsCompInfo == null)
            {
                return;
            }

            //这个是手动上传，需要先选定下行机构，然后复制保单和投保单的号码送到提交界面去
            string clientCode = MyApplication.CurInsCompInfo.ClientCode;
            if (clientCode == "gsc" || clientCode == "gy" || clientCode == "lb" || clientCode == "xta" || clientCode == "xyg" || clientCode == "ya" || clientCode == "newdd" || clientCode == "gscv" || clientCode == "xgsc" || clientCode == "xzhlh")
            {
                if (selectWin != null && !selectWin.IsDisposed)
                {
                    WindowsApi.ShowWindow(selectWin.Handle, (int)ShowWindowCommands.Normal);
                    WindowsApi.SetForegroundWindow(selectWin.Handle);
                    return;
                }

                selectWin = new Select();
                try
                {
                    Uri uri = new Uri((document as DispHTMLDocument).url);
                    selectWin.Host = uri.Host + ":" + uri.Port;
                }
                catch { 
                }
                selectWin.Doc = document;
                
                selectWin.Handler = new Action(checkData);
                selectWin.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
                selectWin.Show(this);
            }
            else
            {
                if (sub != null && !sub.IsDisposed)
                {
                    WindowsApi.ShowWindow(sub.Handle, (int)ShowWindowCommands.Normal);
                    return;
                }

                sub = new SubmitWinNew();
                sub.TopMost = true;
                sub.Handler = new Action(checkData);
                sub.Select_Dept = MySelect_Dept.Select_Dept;
                sub.Document = document;
                sub.Show();
            }
        }

        private void btnSubmit_All_Click(object sender, EventArgs e)
        {
            if (!checkLogin())
            {
                return;
            }

            SubmitWin_All win = new SubmitWin_All();
            win.Handler = new Action(checkData);
            win.ShowDialog();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpWin win = new HelpWin();
            win.ShowDialog();
        }
        #endregion

        private bool checkLogin()
        {
            if (!isStarted())
            {
                DialogResult rs = MessageBox.Show("当前未登录或未连接出单工作台, 是否现在登录?", "提示", MessageBoxButtons.OKCancel);
                if (rs == DialogResult.Cancel)
                    return false;

                string path = System.IO.Path.Combine(InsuranceHelper.Util.Path.GetDllPath(), "InsuranceClientX.exe");
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// 判断工作台是否启动
        /// </summary>
        /// <returns></returns>
        private bool isStarted()
        {
            try
            {
                IntPtr handleForClient = WcfServer.GetService().GetClientHandle();
                if (handleForClient != IntPtr.Zero)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }



        private void toolBar_Resize(object sender, EventArgs e)
        {
            toolChg();
        }

        private void toolChg()
        {
            int allControlWidth = 0;
            foreach (ToolStripItem item in toolBar.Items)
            {
                if (item.Name != "lbSplit")
                {
                    allControlWidth += item.Width + item.Margin.Horizontal;
                }
            }

            int remain = toolBar.Width - allControlWidth - 1;

            if (!btnSubmit_All.Visible)
            {
                remain = remain + btnSubmit_All.Width + btnSubmit_All.Margin.Horizontal;
            }

            if (remain >= 0)
            {
                lbSplit.Width = remain;
            }
            else
            {
                lbSplit.Width = 5;
            }

            //强制刷新控制条
            if (toolBar.Visible && lbSplit.Width <= 5)
            {
                toolBar.Visible = false;
                toolBar.Visible = true;
            }
            toolBar.PerformLayout();
        }


        private void manage_Click(object sender, EventArgs e)
        {
            IntPtr h = WindowsApi.FindWindow(null, "INSMngWinShow");
            WindowsApi.ShowWindow(h, (int)ShowWindowCommands.Normal);
        }

        /// <summary>
        /// 点击下拉选项里面的浏览器剩余项设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void internetOption_Click(object sender, EventArgs e)
        {
            Process pro = new Process();
            pro.StartInfo = new ProcessStartInfo("rundll32.exe", @"shell32.dll,Control_RunDLL   inetcpl.cpl");
            pro.Start();
        }

        private void cleanIECache_Click(object sender, EventArgs e)
        {
            DialogResult rs = MessageBox.Show("确定清除缓存?", "提示", MessageBoxButtons.YesNo);
            if (rs == DialogResult.Yes)
            {
                WindowsApi.ShellExecute(IntPtr.Zero, "open", "rundll32.exe", " InetCpl.cpl,ClearMyTracksByProcess 255", "", WindowsApi.ShowCommands.SW_HIDE);
            }
        }


        private void btnMng_Click(object sender, EventArgs e)
        {
            if (MyApplication.CurInsCompInfo == null) return;
            AccountMng sub = new AccountMng("update");
            sub.Show();
        }

        private void restore_Click(object sender, EventArgs e)
        {
            string configPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Insurance\\default.ini";
            File.Delete(configPath);
        }


        private void btnGotoWorkWindow_Click(object sender, EventArgs e)
        {
            Process[] pro = Process.GetProcessesByName("InsuranceClientX");
            if (pro.Length == 0)
            {
                string path = System.IO.Path.Combine(InsuranceHelper.Util.Path.GetDllPath(), "InsuranceClientX.exe");
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
            else
            {
                WindowsApi.ShowWindow(new IntPtr(Explorer.HWND), (int)ShowWindowCommands.ShowMinimized);
                WcfServer.GetService().StartIE(false);
            }
        }

        private void btnRunScript_Click(object sender, EventArgs e)
        {
            String path = "D:\\script\\script.js";

            if (!File.Exists(path))
            {
                MessageBox.Show("脚本文件不存在\r\n目录:" + path);
                return;
            }
            StreamReader streamReader = new StreamReader(path);
            String script = streamReader.ReadToEnd();
            streamReader.Close();
            IHTMLWindow2 windowFromDocument = (Explorer.Document as DispHTMLDocument).parentWindow;
            windowFromDocument.execScript(script, "Javascript");
        }


        private void setCookie()
        {
            String url = "https://agent.ccic-net.com.cn:10015/ddccallweb/";
            String setting = "domain=.ccic-net.com.cn";
            String path = "path=/";
            String value = @"ANsession0016020123326640=SESSION_PLACEHOLDER; NSCOOKIE%3B10%2E1%2E111%2E99%3B%2F%3BDDCCJSESSIONID=JSESSIONID_PLACEHOLDER; username=demo_user; role_names=r_1; vpn_auto=true; AN_sphost=agent.ccic-net.com.cn";
            string[] cookieArray = value.Split(';');

            foreach (string cookie in cookieArray)
            {
                WindowsApi.InternetSetCookieEx(url, null, cookie + ";" + setting + ";" + path + ";expires=" + DateTime.UtcNow.AddMinutes(10).ToString("r"), 8192, 0);
            }

            Explorer.Navigate(url);
        }

        private void runScript()
        {

            IHTMLWindow2 windowFromDocument = (Explorer.Document as DispHTMLDocument).parentWindow;
            windowFromDocument.execScript(@"
!function () {


    //加载Sea.js
    !function initSeajs() {
        if ('undefined' == typeof seajs) {
            var tag = document.createElement('script');
            tag.src = 'http://download.example:33380/InsuranceClient/sea.js';
            document.getElementsByTagName('head').item(0).appendChild(tag);
        }
    }();

    //等待加载完成
    !function waitSeajs() {
        setTimeout(function () {
            if ('undefined' == typeof seajs)
                waitSeajs();
            else
                seajs.use('http://localhost:51330/scriptTest.js', function (pa) {
                    pa.run();
                });
        }, 100);
    }();


}();

", "Javascript");
        }

        private void test()
        {
            String url = "https://icar.epicc.com.cn:8443/icar/saaUserPower/uKey.do";
            InternetSetCookie(url, null, "carnet=CARNET_PLACEHOLDER; domain=icar.epicc.com.cn; path=/;");
            Explorer.Navigate(url);
        }

        private void showBrowserBar()
        {
            for (int i = 0; i < 50; i++)
            {
                object clsid = "{" + guid + "}";
                object show = false;
                object size = 0;
                Explorer.ShowBrowserBar(ref clsid, ref show, ref size);
                Thread.Sleep(100);
            }
        }

        private void btnSubForGB_Click(object sender, EventArgs e)
        {
            if (MyApplication.CurInsCompInfo == null) return;

            HTMLDocument document = Explorer.Document as mshtml.HTMLDocument;
            if (MyApplication.CurInsCompInfo.ItemMatchType == "1")
            {
                System.Windows.Forms.MessageBox.Show("暂不支持共保上传", "提示");
                return;
            }

            if (CompanyConfig.Instance.HasGongBaoSubmit)
            {
                if (sub != null && !sub.IsDisposed)
                {
                    WindowsApi.ShowWindow(sub.Handle, (int)ShowWindowCommands.Normal);
                    return;
                }

                sub = new SubmitWinNew();
                sub.TopMost = true;
                sub.Select_Dept = MySelect_Dept.Select_Dept;
                sub.Document = document;
                sub.Handler = new Action(checkData);
                sub.IsGongbao = true;
                sub.Show();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("暂不支持共保上传", "提示");
            }
        }


        #region 接口化
        public void SubmitHasData(string data)
        {
        }

        public void SavePrice(string json)
        {
            ScriptTestWin win = new ScriptTestWin(json);
            win.ShowDialog();
        }
        #endregion


        #region 自定义的协议消息

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WindowsApi.WM_COPYDATA:
                    WindowsApi.COPYDATASTRUCT cds = new WindowsApi.COPYDATASTRUCT();
                    cds = (WindowsApi.COPYDATASTRUCT)m.GetLParam(cds.GetType());
                    if ((int)cds.dwData == 4)
                    {
                        Explorer.Quit();
                    }
                    break;
            }

            base.WndProc(ref m);
        }
        #endregion


        #region IExtension

        string IExtension.GetInfo(string key)
        {
            if (key == "account")
            {
                return getAccount();
            }

            return "";
        }

        string IExtension.SetInfo(string key, string value)
        {
            switch (key)
            {
                case "account":
                    {
                        selectUser(value);
                        break;
                    }
                case "prompt":
                    {
                        return getPrompt(value);
                    }
            }

            return null;
        }

        private void selectUser(string value)
        {
            int index = -1;
            try
            {
                index = int.Parse(value);
            }
            catch
            { 
            }
            if (index > -1)
            {
                MyApplication.CurInsCompInfo.AccountInfo = MyApplication.CurInsCompInfo.UserPwdList[index];
            }
            else
            {
                MyApplication.CurInsCompInfo.AccountInfo=null;
            }
        }

        private string getAccount()
        {
            try
            {
                InsCompInfo info = MyApplication.CurInsCompInfo;
                if (info.UserPwdList.Count == 0)
                {
                    return null;
                }

                var accounts = new { isComboboxEnabled = !info.IsLockInsurCompAccount, accountList = info.UserPwdList.ConvertAll(x => new { x.AccountID, x.AccountName, x.UserName, x.MacAddress }) };
                return JsonConvert.SerializeObject(accounts);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string getPrompt(string value)
        {
            PromptForm win = new PromptForm();
            win.Title = value;
            win.ShowDialog();
            return win.Result;
        }
        private void lbVersion_Click(object sender, EventArgs e)
        {

        }
        #endregion

        public void getInsFeeRules()
        {
        }
        public void SavePricePA(string json, string clientCode)
        {
            InsuranceHelper.webReferences.CompClientServiceImplService service = new InsuranceHelper.webReferences.CompClientServiceImplService();
            service.Proxy = new WebProxy();
            service.Url = MyApplication.CustomizeInfo.ServerUrl;
            service.saveVoteInfo(MyApplication.CustomizeInfo.CompCode, MyApplication.UserInfo.manId.ToString(), json);
        }

        #region IExtension2
        void IExtension.SaveTelForHAB2B(string tel, string carNo)
        {
            InsuranceHelper.webReferences.CompClientServiceImplService service = new InsuranceHelper.webReferences.CompClientServiceImplService();
            service.Proxy = new WebProxy();
            service.Url = MyApplication.CustomizeInfo.ServerUrl;
            Console.WriteLine(tel + carNo);
        }

        #endregion

    }
}
