using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SHDocVw;
using AxSHDocVw;
using NativeMethods;
using mshtml;
using System.IO;
using ALSAVIA.WinFormUI;
using Newtonsoft.Json;
using System.Runtime.InteropServices.Expando;
using System.Reflection;
using System.Net;
using System.Net.Http;


namespace InsuranceBrowserLib
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("myExtension")]
    [ComDefaultInterfaceAttribute(typeof(InsuranceHelper.NativeMethods.IExtension))]
    public class AxWebBrowserForm : ZFormChild, IOleClientSite, IDocHostUIHandler, IOleCommandTarget, IWebOperation, InsuranceHelper.NativeMethods.IExtension
    {


        enum InternetCookieState : int
        {
            COOKIE_STATE_UNKNOWN = 0x0,
            COOKIE_STATE_ACCEPT = 0x1,
            COOKIE_STATE_PROMPT = 0x2,
            COOKIE_STATE_LEASH = 0x3,
            COOKIE_STATE_DOWNGRADE = 0x4,
            COOKIE_STATE_REJECT = 0x5,
            COOKIE_STATE_MAX = 0x5
        }

        [DllImport("wininet.dll")]
        static extern InternetCookieState InternetSetCookieEx(string lpszURL, string lpszCookieName, string lpszCookieData, int dwFlags, int dwReserved);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        public static extern uint GetLastError();

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lpszCookieName, string lpszCookieData);

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);
        private AxSHDocVw.AxWebBrowser webBrowser = new AxSHDocVw.AxWebBrowser();


        private InsuranceHelper.SubmitWinNew sub;
        private InsuranceHelper.UI.Security_policyForm sec;//商业险折扣


        private InsuranceHelper.Select selectWin;
        const int INTERNET_OPTION_END_BROWSER_SESSION = 42;


        private string url;
        private MainForm mainForm;
        private bool CanGoBack = false;
        private bool CanGoForward = false;
        private InsuranceHelper.webReferences.CompClientServiceImplService _Service;

        private string runJSReturnStr = null;

        private OpaqueLayer m_OpaqueLayer;
        private bool isLoading;



        public AxWebBrowserForm(string url)
        {
            InitializeComponent();
            this.url = url;
        }

        public AxWebBrowserForm()
        {
            InitializeComponent();
        }


        private void AxWebBrowserForm_Load(object sender, EventArgs e)
        {
            initWeb(url);
        }

        private void AxWebBrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sub != null && !sub.IsDisposed)
            {
                sub.Close();
                sub.Dispose();
            }
            if (selectWin != null && !selectWin.IsDisposed)
            {
                selectWin.Close();
                selectWin.Dispose();
            }
        }

        void initWeb(string url = null)
        {
            // 
            // webBrowser
            // 
            webBrowser.HandleCreated += WebBrowser_HandleCreated;
            webBrowser.NewWindow3 += new DWebBrowserEvents2_NewWindow3EventHandler(WebBrowser_NewWindow3);
            webBrowser.WindowClosing += new DWebBrowserEvents2_WindowClosingEventHandler(WebBrowser_WindowClosing);
            webBrowser.TitleChange += new DWebBrowserEvents2_TitleChangeEventHandler(WebBrowser_TitleChange);
            webBrowser.ProgressChange += new DWebBrowserEvents2_ProgressChangeEventHandler(WebBrowser_ProgressChange);
            webBrowser.StatusTextChange += new DWebBrowserEvents2_StatusTextChangeEventHandler(WebBrowser_StatusTextChange);
            webBrowser.DownloadBegin += new EventHandler(WebBrowser_DownloadBegin);
            webBrowser.DownloadComplete += new EventHandler(WebBrowser_DownloadComplete);
            webBrowser.DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(WebBrowser_DocumentComplete);
            webBrowser.CommandStateChange += WebBrowser_CommandStateChange;
            webBrowser.NavigateError += WebBrowser_NavigateError;

            webBrowser.Dock = DockStyle.Fill;
            toolStripContainer.ContentPanel.Controls.Add(webBrowser);
            if (!string.IsNullOrEmpty(url))
            {
                //如果不先navigate一次，会导致弹出窗口的cookie没有传过去
                webBrowser.Navigate("about:blank");
                webBrowser.Navigate(url);
                return;
            }
            //无导航加载确保一个Internetxplorer_Server窗口
            if (!InsuranceHelper.CompanyConfig.Instance.NoNavigateAboutBlank)
            {
                webBrowser.Navigate("about:blank");
            }
        }


        private void WebBrowser_NavigateError(object sender, DWebBrowserEvents2_NavigateErrorEvent e)
        {
            object flags = null;
            if ((int)e.statusCode == -2146697209)
            {
                e.cancel = true;
                ((IWebBrowser2)e.pDisp).Navigate("about:blank", ref flags, ref flags, ref flags, ref flags);
            }
        }

        void WebBrowser_HandleCreated(object sender, EventArgs e)
        {
            IOleObject icwb = webBrowser.GetOcx() as IOleObject;

            icwb.SetClientSite(this);
        }

        void WebBrowser_CommandStateChange(object sender, DWebBrowserEvents2_CommandStateChangeEvent e)
        {
            if (mainForm == null)
                return;
            if (e.command == (int)CommandStateChangeConstants.CSC_NAVIGATEFORWARD)
                this.CanGoForward = e.enable;
            else if (e.command == (int)CommandStateChangeConstants.CSC_NAVIGATEBACK)
                this.CanGoBack = e.enable;
            mainForm.SetButtons(this.CanGoBack, CanGoForward);
        }

        void WebBrowser_DocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            showProgressBar(0, 0);

            try
            {
                // 在此事件中可以对当前网页进行判断以实现一些功能
                if (webBrowser.ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE)
                {
                    HTMLDocument doc = webBrowser.Document as HTMLDocument;

                    //防止访问about:blank
                    if (doc.url == "about:blank")
                        return;


                    jsExtension(doc);


                    InsuranceHelper.LoginPage.Run(doc);
                    InsuranceHelper.SubmitHelper.AddButton(doc);
                }
            }
            catch (Exception) { }
        }

        void WebBrowser_DownloadComplete(object sender, EventArgs e)
        {
            if (base.TabHeader.PageState != TabHeader.WebPageState.Complete)
            {
                base.TabHeader.PageState = TabHeader.WebPageState.Complete;
                base.MdiForm.Invalidate(false);
            }

            showProgressBar(0, 0);
        }

        void WebBrowser_DownloadBegin(object sender, EventArgs e)
        {
            if (base.TabHeader.PageState != TabHeader.WebPageState.Downloading)
            {
                base.TabHeader.PageState = TabHeader.WebPageState.Downloading;
            }

            showProgressBar(0, 10);
        }

        void WebBrowser_StatusTextChange(object sender, DWebBrowserEvents2_StatusTextChangeEvent e)
        {
            this.toolStripStatusLabel.Text = e.text;
        }

        void WebBrowser_ProgressChange(object sender, DWebBrowserEvents2_ProgressChangeEvent e)
        {
            try
            {
                if (e.progress == -1 || e.progressMax == e.progress)
                {
                    showProgressBar(0, 0);
                }
                else if (e.progressMax > 0 && e.progress > 0 && e.progress < e.progressMax)
                {
                    this.progressBar.Maximum = e.progressMax;
                    this.progressBar.Value = e.progress;
                    showProgressBar(e.progress, e.progressMax);
                }
            }
            catch (Exception) { }
        }

        void WebBrowser_TitleChange(object sender, DWebBrowserEvents2_TitleChangeEvent e)
        {
            this.Text = e.text;
        }

        void WebBrowser_WindowClosing(object sender, DWebBrowserEvents2_WindowClosingEvent e)
        {
            e.cancel = true;


            webBrowser.Navigate("about:blank");
            Timer t = new Timer();
            t.Interval = 250;
            t.Tick += (s, b) =>
            {
                t.Stop();
                t.Dispose();
                this.Close();
            };
            t.Start();
        }

        private void WebBrowser_NewWindow3(object sender, DWebBrowserEvents2_NewWindow3Event e)
        {
            AxWebBrowserForm form = new AxWebBrowserForm();
            form.Text = "加载中...";
            this.MdiForm.AddTableForm(form);
            form.AssignBrowserObject(ref e.ppDisp);
        }

        public void AssignBrowserObject(ref object ppDisp)
        {
            ppDisp = webBrowser.Application;
        }

        private void showProgressBar(int value, int max)
        {
            this.progressBar.Maximum = max;
            this.progressBar.Value = value;
            this.progressBar.Visible = value < max;
        }


        /// <summary>
        /// 是否需要进去默认页面
        /// </summary>
        /// <returns></returns>
        private bool IsNavigateAboutBlank()
        {
            //保证一个einternetexplorer
            switch (InsuranceHelper.MyApplication.CurInsCompInfo.ClientCode)
            {
                case "zbtf":
                case "jt":
                case "xzhlh":
                case "dh":
                    return false;
            }

            return true;
        }

        private void AxWebBrowserForm_OnFormActive()
        {
            if (mainForm == null)
                this.mainForm = this.MdiForm as MainForm;
            mainForm.SetToolBarVisible(true);
            mainForm.SetButtons(CanGoBack, CanGoForward);
            mainForm.Text = InsuranceHelper.MyApplication.CurInsCompInfo.CompName + " - " + InsuranceHelper.MyApplication.CurInsCompInfo.ChannelName + " - [出单工作台]";
        }




        public InsuranceHelper.Database.BaoDanInfoExt GetBaoDanInfoExt()
        {
            InsuranceHelper.Database.BaoDanInfoExt info = new InsuranceHelper.Database.BaoDanInfoExt();
            var customize = InsuranceHelper.MyApplication.CustomizeInfo;
            var ins = InsuranceHelper.MyApplication.CurInsCompInfo;

            info.compCode = customize.CompCode;

            var user = InsuranceHelper.MyApplication.UserInfo;
            info.userId = user.manId;
            info.userName = user.name;
            info.deptId = user.deptId;

            info.qdyId = user.manId.ToString();
            info.qdyName = user.name;
            info.ddyId = user.manId.ToString();
            info.ddyName = user.name;

            info.companyName = ins.CompName;
            info.companyId = ins.CompId;
            info.clientCode = ins.ClientCode;

            info.channelId = ins.ChannelId;
            info.channelName = ins.ChannelName;
            //平安的特殊处理
            if (info.clientCode == "lpa")
            {
                info.clientCode = "pa";
            }

            //华安所用   
            info.printNo = "";
            info.fpNo = "";
            info.standNo = "";
            info.dealer = "";

            return info;
        }


        public InsuranceHelper.webReferences.CompClientServiceImplService Service
        {
            get
            {
                if (_Service == null)
                {
                    _Service = new InsuranceHelper.webReferences.CompClientServiceImplService();
                    _Service.Proxy = new WebProxy();
                    _Service.Url = InsuranceHelper.MyApplication.CustomizeInfo.ServerUrl;
                }
                return _Service;
            }
        }

        private void gsc(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            webBrowser.DocumentComplete -= gsc;

            try
            {
                string cookie = InsuranceHelper.HttpUtil.getCookie(webBrowser.LocationURL);
                InsuranceHelper.webReferences.CompClientServiceImplService service = new InsuranceHelper.webReferences.CompClientServiceImplService();
                service.Proxy = new WebProxy();
                service.Url = InsuranceHelper.MyApplication.CustomizeInfo.ServerUrl;
                service.updateAccountInfo(InsuranceHelper.MyApplication.UserInfo.manId.ToString(), InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo.AccountID, InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo.AccountName,
                InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo.UserName, InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo.Password, InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo.MacAddress, InsuranceHelper.MyApplication.CustomizeInfo.CompCode, cookie);
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// 启动其他浏览器
        /// </summary>
        public void StartOtherWebbrowser()
        {
            InsuranceHelper.WcfServer.GetService().StartChrome(InsuranceHelper.MyApplication.CurInsCompInfo.CompUrl);

            //退出自己
            Application.Exit();
        }

        #region javascript扩展
        private void jsExtension(HTMLDocument doc)
        {


            IExpando ex = (IExpando)doc.parentWindow;

            PropertyInfo prop = ex.GetProperty("myExtension", BindingFlags.Default);
            if (prop == null)
            {
                prop = ex.AddProperty("myExtension");
                prop.SetValue(ex, this, null);
            }
            // alert(window.myExtension.GetInfo())
            if (prop.GetType().GetMethod("GetInfo") == null)
            {
                prop.SetValue(ex, this, null);
            }
        }

        #endregion




        #region 工具条操作
        private void submit()
        {
            if (InsuranceHelper.MyApplication.CurInsCompInfo == null)
                return;
            string clientCode = InsuranceHelper.MyApplication.CurInsCompInfo.ClientCode;
            string deptNo = InsuranceHelper.MySelect_Dept.Select_Dept;

            switch (clientCode)
            {
                case "gy":
                case "gsc":
                case "lb":
                case "zbtf":
                case "hab2b":
                case "tpy":
                case "ta":
                case "pa":
                case "xyg":
                case "ya":
                case "newdd":
                case "xgsc":
                case "xzhlh":
                case "xbbw":
                case "ac":
                case "ab":
                case "zj":
                case "xht":
                case "astp":
                case "tp":
                    if (selectWin != null && !selectWin.IsDisposed)
                    {
                        InsuranceHelper.WindowsApi.ShowWindow(selectWin.Handle, (int)InsuranceHelper.WindowsApi.ShowCommands.SW_SHOWNORMAL);

                        InsuranceHelper.WindowsApi.SetForegroundWindow(selectWin.Handle);
                    }
                    else
                    {
                        selectWin = new InsuranceHelper.Select();

                        try
                        {
                            Uri u = new Uri(webBrowser.LocationURL);
                            selectWin.Host = u.Host + ":" + u.Port;
                        }
                        catch { }
                        selectWin.Select_Dept = deptNo;
                        selectWin.Doc = webBrowser.Document as HTMLDocument;
                        selectWin.Handler = checkData;
                        selectWin.Show(this.ParentForm);
                    }
                    break;
                case "xha":
                    runJS("huaan");
                    break;
                default:
                    if (sub != null && !sub.IsDisposed)
                    {
                        InsuranceHelper.WindowsApi.ShowWindow(sub.Handle, (int)InsuranceHelper.WindowsApi.ShowCommands.SW_SHOWNORMAL);
                        return;
                    }
                    sub = new InsuranceHelper.SubmitWinNew();
                    sub.Document = webBrowser.Document as HTMLDocument;
                    sub.Handler = checkData;
                    sub.Select_Dept = deptNo;
                    sub.Show(this.ParentForm);
                    break;
            }
        }


        private void submitForGongbao()
        {
            if (InsuranceHelper.MyApplication.CurInsCompInfo == null)
                return;

            HTMLDocument doc = (HTMLDocument)webBrowser.Document;
            if (InsuranceHelper.MyApplication.CurInsCompInfo.ItemMatchType == "1")
            {
                MessageBox.Show("暂不支持共保上传", "提示");
                return;
            }
            if (InsuranceHelper.CompanyConfig.Instance.HasGongBaoSubmit)
            {
                if (sub != null && !sub.IsDisposed)
                {
                    InsuranceHelper.WindowsApi.ShowWindow(sub.Handle, (int)InsuranceHelper.WindowsApi.ShowCommands.SW_SHOWNORMAL);
                    return;
                }
                sub = new InsuranceHelper.SubmitWinNew();
                sub.TopMost = false;
                sub.Document = doc;
                sub.Handler = checkData;
                sub.IsGongbao = true;
                sub.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
                sub.Show(this.ParentForm);
            }
            else
            {
                MessageBox.Show("暂不支持共保上传", "提示");
            }
        }




        /// <summary>
        /// clear cache for explorer
        /// </summary>
        private void ClearCache()
        {
            //1、清除登录用户名密码
            if (webBrowser.Document != null)
            {
                ((HTMLDocument)webBrowser.Document).execCommand("ClearAuthenticationCache");
            }


            //2、清除cookie
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);
        }

        /// <summary>
        /// 检查是否发起数据
        /// </summary>
        void checkData()
        {
            if (mainForm != null)
                mainForm.checkData();
        }

        private void setCookie()
        {
            string url = "https://vpn.ccic-net.com.cn:10007/prx/000/http/10.1.111.99:4111/vpnlogon.htm";
            string domain = "domain=.ccic-net.com.cn";
            string path = "path=/";
            string values = "ANsession0016020123326640=SESSION_TOKEN_PLACEHOLDER; " +
                "NSCOOKIE%3B10%2E1%2E111%2E99%3B%2F%3BBIGipServerpool_4111_out=2235695370%2E3856%2E0000; " +
                "ANsession0314217240102154=SESSION_TOKEN_PLACEHOLDER; " +
                "NSCOOKIE%3B10%2E1%2E111%2E99%3B%2F%3BBIGipServerpool_25015_dldhxyw=2235695370%2E46945%2E0000; " +
                "NSCOOKIE%3B10%2E1%2E111%2E99%3B%2F%3BDDCCJSESSIONID=JSESSIONID_PLACEHOLDER; " +
                "ANsession0314217240102154: SESSION_TOKEN_PLACEHOLDER; " +
                "NSCOOKIE%3B10%2E1%2E111%2E99%3B%2F%3BBIGipServerpool_4111_out=2252472586%2E3856%2E0000; " +
                "ANsession0314217240102154=SESSION_TOKEN_PLACEHOLDER; " +
                "username=demo_user; " +
                "role_names=r_1; " +
                "AN_nav1=1%3dopen%262%3dbuttons%263%3dright%264%3dclosed%265%3d0184dff0%26eoc; " +
                "vpn_auto=true; " +
                "AN_sphost=agent.ccic-net.com.cn";

            string[] cookies = values.Split(new char[] { ';' });
            foreach (string s in cookies)
            {
                InsuranceHelper.WindowsApi
                .InternetSetCookieEx(url, null, s + ";" + domain + ";" + path + ";expires=" + DateTime.Now.AddMinutes(10).ToString("r"), 0x2000, 0);
            }
            webBrowser.Navigate(url);
        }

        private void runScript()
        {
            HTMLDocument doc = (HTMLDocument)webBrowser.Document;
            IHTMLWindow2 win = doc.parentWindow as IHTMLWindow2;

            win.execScript("\r\n\r\n", "JScript");
            setCookie();
        }
        #endregion




        private void runJS(string name)
        {
            string script = @"
!function () {


    //加载Sea.js
    !function initSeajs() {
        if ('undefined' == typeof seajs) {
            var tag = document.createElement('script');
            tag.src = 'http://download.fenvenix.cn:33380/InsuranceClient/sea.js';
            document.getElementsByTagName('head').item(0).appendChild(tag);
        }
    }();

    //等待加载完成
    !function waitSeajs() {
        setTimeout(function () {
            if ('undefined' == typeof seajs)
                waitSeajs();
            else
                seajs.use('http://download.fenvenix.cn:33380/InsuranceClient/" + name + @".js', function (pa) {
                    pa.run();
                });
        }, 100);
    }();


}();

";
            HTMLDocument doc = (HTMLDocument)webBrowser.Document;
            IHTMLWindow2 win = doc.parentWindow as IHTMLWindow2;
            win.execScript(script, "Javascript");
        }


        #region IWebOperation
        void IWebOperation.GoBack()
        {
            webBrowser.GoBack();
        }

        void IWebOperation.GoForward()
        {
            webBrowser.GoForward();
        }

        void IWebOperation.Stop()
        {
            webBrowser.Stop();
        }

        void IWebOperation.Refresh()
        {
            webBrowser.Refresh();
        }

        void IWebOperation.Navigate(string url)
        {
            webBrowser.Navigate(url);
        }

        void IWebOperation.Submit()
        {
            submit();
        }

        void IWebOperation.SubmitForGongbao()
        {
            submitForGongbao();
        }

        void IWebOperation.ClearCache()
        {
            ClearCache();
        }

        void IWebOperation.RunScript()
        {
            runScript();
        }

        string IWebOperation.GetString()
        {
            return runJSReturnStr;
        }

        void IWebOperation.RunScript(string path)
        {
            runJSReturnStr = null;

            if (!File.Exists(path))
            {
                MessageBox.Show("脚本文件不存在\r\n目录:" + path);
                return;
            }
            StreamReader reader = new StreamReader(path);
            var script = reader.ReadToEnd();

            reader.Close();

            HTMLDocument doc = (HTMLDocument)webBrowser.Document;
            IHTMLWindow2 win = doc.parentWindow as IHTMLWindow2;
            win.execScript(script, "Javascript");


        }

        bool IWebOperation.IsChrome
        {
            get { return false; }
        }
        bool IWebOperation.IsChromePopup { get { return false; } }

        #endregion

        #region IExtension

        void InsuranceHelper.NativeMethods.IExtension.SubmitHasData(string data)
        {
            HTMLDocument doc = webBrowser.Document as HTMLDocument;
            var list = InsuranceHelper.JsonUtil.DeserializeJsonToList<InsuranceHelper.Database.DataFromWeb>(data);
            if (sub != null && !sub.IsDisposed && !sub.Disposing)
            {
                if (sub.IsWaiting)
                {
                    sub.BorderFlash();
                    return;
                }
                sub.Close();
            }
            sub = new InsuranceHelper.SubmitWinNew();
            sub.TopMost = false;
            sub.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
            sub.DataList = list;
            sub.Handler = checkData;
            sub.Document = doc;
            sub.Show(this.ParentForm);
        }



        protected void ShowLayer()
        {
            isLoading = true;
            int alpha = 125;
            bool showLoadingImage = true;
            this.Invoke(new Action(() =>
            {
                if (m_OpaqueLayer == null)
                {
                    m_OpaqueLayer = new OpaqueLayer(alpha, showLoadingImage);

                    this.Controls.Add(m_OpaqueLayer);
                    m_OpaqueLayer.Dock = DockStyle.Fill;
                    m_OpaqueLayer.BringToFront();
                }

                m_OpaqueLayer.Enabled = true;
                m_OpaqueLayer.Visible = true;
            }));
        }


        protected void HideLayer()
        {
            isLoading = false;
            this.Invoke(new Action(() =>
            {
                if (m_OpaqueLayer != null)
                {
                    m_OpaqueLayer.Enabled = false;
                    m_OpaqueLayer.Visible = false;
                }
            }));
        }
        void InsuranceHelper.NativeMethods.IExtension.Submit(string tbdNo, string bdNo, string insType)
        {
            string clientCode = "";
            if (InsuranceHelper.MyApplication.CurInsCompInfo != null)
            { clientCode = InsuranceHelper.MyApplication.CurInsCompInfo.ClientCode; }

            if (clientCode == null || clientCode.Length <= 0)
            {
                return;
            }
            //如果是确认单，检查网页是否跳转了，没跳转前不能够打开确认界面
            if (InsuranceHelper.AppSettings.Instance.ConfirmPolicyFlag && clientCode != "dd")
            {

                int time = 2500;
                if (clientCode == "zbtf")
                {
                    time = 5000;
                }

                if (sub != null && !sub.IsDisposed && !sub.Disposing)
                {
                    if (sub.IsWaiting)
                    {
                        sub.BorderFlash();
                        return;
                    }
                    sub.Close();
                }

                sub = new InsuranceHelper.SubmitWinNew();
                sub.TopMost = false;
                sub.TouBaoNo = tbdNo.Trim();
                sub.BaoDanNo = bdNo.Trim();
                sub.InsuranceType = insType;
                sub.Handler = checkData;
                sub.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
                sub.Document = webBrowser.Document as HTMLDocument;
                sub.btnSubmit_c1();

                ShowLayer();
                System.Threading.Thread t1 = new System.Threading.Thread(delegate ()
                {
                    try
                    {
                        System.Threading.Thread.Sleep(time);
                        HideLayer();
                    }
                    catch (Exception)
                    {
                        HideLayer();
                    }
                }
                );
                t1.IsBackground = true;
                t1.Start();
            }
            else
            {
                if (sub != null && !sub.IsDisposed && !sub.Disposing)
                {
                    if (sub.IsWaiting)
                    {
                        sub.BorderFlash();
                        return;
                    }
                    sub.Close();
                }

                sub = new InsuranceHelper.SubmitWinNew();
                sub.TopMost = false;
                sub.TouBaoNo = tbdNo.Trim();
                sub.BaoDanNo = bdNo.Trim();
                sub.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
                sub.InsuranceType = insType;
                sub.Handler = checkData;
                sub.Document = webBrowser.Document as HTMLDocument;
                sub.Show(this.ParentForm);
            }
        }

        void InsuranceHelper.NativeMethods.IExtension.Submit2(string tbdNo, string bdNo, string insType, string ysNo)
        {
            string clientCode = "";
            if (InsuranceHelper.MyApplication.CurInsCompInfo != null)
            { clientCode = InsuranceHelper.MyApplication.CurInsCompInfo.ClientCode; }

            if (clientCode == null || clientCode.Length <= 0)
            {
                return;
            }
            //如果是确认单，检查网页是否跳转了，没跳转前不能够打开确认界面
            if (InsuranceHelper.AppSettings.Instance.ConfirmPolicyFlag && clientCode != "dd")
            {

                int time = 2500;
                if (clientCode == "zbtf")
                {
                    time = 5000;
                }

                if (sub != null && !sub.IsDisposed && !sub.Disposing)
                {
                    if (sub.IsWaiting)
                    {
                        sub.BorderFlash();
                        return;
                    }
                    sub.Close();
                }




                sub = new InsuranceHelper.SubmitWinNew();
                sub.TopMost = false;
                sub.TouBaoNo = tbdNo.Trim();
                sub.BaoDanNo = bdNo.Trim();
                sub.InsuranceType = insType;
                sub.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
                sub.Handler = checkData;
                sub.PrintNo = ysNo;
                sub.Document = webBrowser.Document as HTMLDocument;
                sub.btnSubmit_c1();

                ShowLayer();
                System.Threading.Thread t1 = new System.Threading.Thread(delegate ()
                {
                    try
                    {
                        System.Threading.Thread.Sleep(time);
                        HideLayer();
                    }
                    catch (Exception)
                    {
                        HideLayer();
                    }
                }
                );
                t1.IsBackground = true;
                t1.Start();
            }
            else
            {
                if (sub != null && !sub.IsDisposed && !sub.Disposing)
                {
                    if (sub.IsWaiting)
                    {
                        sub.BorderFlash();
                        return;
                    }
                    sub.Close();
                }




                sub = new InsuranceHelper.SubmitWinNew();
                sub.TopMost = false;
                sub.TouBaoNo = tbdNo.Trim();
                sub.Select_Dept = InsuranceHelper.MySelect_Dept.Select_Dept;
                sub.BaoDanNo = bdNo.Trim();
                sub.InsuranceType = insType;
                sub.Handler = checkData;
                sub.PrintNo = ysNo;
                sub.Document = webBrowser.Document as HTMLDocument;
                sub.Show(this.ParentForm);
            }
        }
        void InsuranceHelper.NativeMethods.IExtension.OpenURL(string page, string comCode, string operatorCode)
        {

            string url = "";
            if (page.Contains("1"))
            {
                url = "http://203.0.113.48:7001/bpc/collection/colltransact/payment-list.html?loginComcode=" + Uri.EscapeDataString(comCode ?? "") + "&operatorCode=" + Uri.EscapeDataString(operatorCode ?? "") + "&systemCode=Prpall&operatorName=";
            }
            if (page.Contains("2"))
            {
                url = "http://203.0.113.48:7001/bpc/collection/colltransact/receipt-terrace-pay.html?pageInsertType=access&loginComcode=" + Uri.EscapeDataString(comCode ?? "") + "&operatorCode=" + Uri.EscapeDataString(operatorCode ?? "") + "&systemCode=Prpall&operatorName=&certiNoList=";
            }
            System.Diagnostics.Process.Start(url);

        }

        void InsuranceHelper.NativeMethods.IExtension.Password(string user, string pwd)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd))
                return;
            InsuranceHelper.MyApplication.Username_Getted = user;
            InsuranceHelper.MyApplication.Password_Getted = pwd;
        }

        void InsuranceHelper.NativeMethods.IExtension.Save_Use_Pwd(string user, string pwd, string pin)
        {
            InsuranceHelper.MyApplication.Username_Getted = user;
            InsuranceHelper.MyApplication.Password_Getted = pwd;
            InsuranceHelper.MyApplication.Pin_Getted = pin;
        }

        void InsuranceHelper.NativeMethods.IExtension.SavePrice(string json)
        {
            runJSReturnStr = json;


            if (InsuranceHelper.MyApplication.CustomizeInfo.IsTest)
            {
                InsuranceHelper.ScriptTestWin win = new InsuranceHelper.ScriptTestWin(json);
                win.ShowDialog();
            }
        }

        string InsuranceHelper.NativeMethods.IExtension.GetInfo(string key)
        {
            switch (key)
            {
                case "account":
                    return getAccount();
                default:
                    return "";
            }
        }

        string InsuranceHelper.NativeMethods.IExtension.SetInfo(string key, string value)
        {
            switch (key)
            {
                case "account":
                    selectUser(value);
                    break;
                case "prompt":
                    return getPrompt(value);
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
                InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo = InsuranceHelper.MyApplication.CurInsCompInfo.UserPwdList[index];
            else
                InsuranceHelper.MyApplication.CurInsCompInfo.AccountInfo = null;
        }

        private string getAccount()
        {
            try
            {
                var comp = InsuranceHelper.MyApplication.CurInsCompInfo;
                if (comp.UserPwdList.Count == 0)
                    return null;

                var accounts = new { isLimit = !comp.IsLockInsurCompAccount, list = comp.UserPwdList.ConvertAll(a => new { a.AccountID, a.AccountName, a.UserName, a.MacAddress }) };
                return JsonConvert.SerializeObject(accounts);
            }
            catch (Exception)
            {
                return null;
            }
        }


        private string getPrompt(string value)
        {
            InsuranceHelper.PromptForm form = new InsuranceHelper.PromptForm();
            form.Title = value;
            form.ShowDialog();
            return form.Result;
        }
        #endregion

        #region Com

        // Implements the managed version of IOleClientSite.
        int IOleClientSite.SaveObject()
        {
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IOleClientSite.
        int IOleClientSite.GetMoniker(uint dwAssign, uint dwWhichMoniker, out System.Runtime.InteropServices.ComTypes.IMoniker ppmk)
        {
            ppmk = null;
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IOleClientSite.
        int IOleClientSite.GetContainer(out IOleContainer ppContainer)
        {
            ppContainer = null;
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IOleClientSite.
        int IOleClientSite.ShowObject()
        {
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IOleClientSite.
        int IOleClientSite.OnShowWindow(bool fShow)
        {
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IOleClientSite.
        int IOleClientSite.RequestNewObjectLayout()
        {
            return NativeMethods.Constants.E_NOTIMPL;
        }



        // Implements the managed version of IDocHostUIHandler.ShowMessage.
        public uint ShowMessage(IntPtr hwnd, string msgText, string msgCaption, uint dwType,
                                string lpstrHelpFile, uint dwHelpContext, out int lpResult)
        {
            lpResult = 0;
            MessageBox.Show(msgText, "MyCustomWebBrowser");
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.ShowHelp.
        public uint ShowHelp(IntPtr hwnd, string pszHelpFile, uint uCommand, uint dwData, tagPOINT ptMouse, object pDispatchObjectHit)
        {
            return NativeMethods.Constants.S_FALSE;
        }

        // Implements the managed version of IDocHostUIHandler.ShowContextMenu.
        int IDocHostUIHandler.ShowContextMenu(uint dwID, ref tagPOINT pt, object pcmdtReserved, object pdispReserved)
        {
            return NativeMethods.Constants.S_FALSE;
        }

        // Implements the managed version of IDocHostUIHandler.GetHostInfo.
        int IDocHostUIHandler.GetHostInfo(ref DOCHOSTUIINFO info)
        {

            info.cbSize = (uint)Marshal.SizeOf(info);
            info.dwDoubleClick = 0;
            info.dwFlags |= (uint)(DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DBORDER | DOCHOSTUIFLAG.DOCHOSTUIFLAG_FLAT_SCROLLBAR | DOCHOSTUIFLAG.DOCHOSTUIFLAG_THEME);
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.ShowUI.
        [return: MarshalAs(UnmanagedType.I4)]
        int IDocHostUIHandler.ShowUI(
            [In, MarshalAs(UnmanagedType.I4)] int dwID,
            [In, MarshalAs(UnmanagedType.Interface)] IOleInPlaceActiveObject activeObject,
            [In, MarshalAs(UnmanagedType.Interface)] IOleCommandTarget commandTarget,
            [In, MarshalAs(UnmanagedType.Interface)] IOleInPlaceFrame frame,
            [In, MarshalAs(UnmanagedType.Interface)] IOleInPlaceUIWindow doc)
        {
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.HideUI.
        int IDocHostUIHandler.HideUI()
        {

            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.UpdateUI.
        int IDocHostUIHandler.UpdateUI()
        {
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.EnableModeless.
        int IDocHostUIHandler.EnableModeless(bool fEnable)
        {
            //Should not really need to do anything here
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.OnDocWindowActivate.
        int IDocHostUIHandler.OnDocWindowActivate(bool fActivate)
        {
            //Should not really need to do anything here
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.OnFrameWindowActivate.
        int IDocHostUIHandler.OnFrameWindowActivate(bool fActivate)
        {
            //Should not really need to do anything here
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.ResizeBorder.
        int IDocHostUIHandler.ResizeBorder(ref tagRECT rect, IOleInPlaceUIWindow doc, bool fFrameWindow)
        {
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.TranslateAccelerator.
        int IDocHostUIHandler.TranslateAccelerator(ref tagMSG msg, ref Guid group, uint nCmdID)
        {
            return NativeMethods.Constants.S_FALSE;
        }

        // Implements the managed version of IDocHostUIHandler.GetOptionKeyPath.
        int IDocHostUIHandler.GetOptionKeyPath(out string pbstrKey, uint dw)
        {
            pbstrKey = null;
            return NativeMethods.Constants.S_OK;
        }

        // Implements the managed version of IDocHostUIHandler.GetDropTarget.
        int IDocHostUIHandler.GetDropTarget(IDropTarget pDropTarget, out IDropTarget ppDropTarget)
        {
            ppDropTarget = null;
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IDocHostUIHandler.GetExternal.
        int IDocHostUIHandler.GetExternal(out object ppDispatch)
        {
            ppDispatch = null;
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IDocHostUIHandler.TranslateUrl
        int IDocHostUIHandler.TranslateUrl(uint dwTranslate, string strURLIn, out string pstrURLOut)
        {
            pstrURLOut = null;
            return NativeMethods.Constants.E_NOTIMPL;
        }

        // Implements the managed version of IDocHostUIHandler.FilterDataObject.
        int IDocHostUIHandler.FilterDataObject(System.Runtime.InteropServices.ComTypes.IDataObject pDO,
                       out System.Runtime.InteropServices.ComTypes.IDataObject ppDORet)
        {
            ppDORet = null;
            return NativeMethods.Constants.E_NOTIMPL;
        }

        //Implements the unmanage version of IOleCommandTarget.QueryStatus
        int IOleCommandTarget.QueryStatus(IntPtr pguidCmdGroup, uint cCmds,
                                           ref tagOLECMD prgCmds, IntPtr pCmdText)
        {
            int r = unchecked((int)0x80040104);
            if ((int)OLECMDID.OLECMDID_SHOWSCRIPTERROR == (int)prgCmds.cmdID)
                return Constants.S_OK;
            return r;
        }

        //Implements the unmanage version of IOleCommandTarget.Exec
        int IOleCommandTarget.Exec(IntPtr pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            int r = unchecked((int)0x80040104);
            if ((int)OLECMDID.OLECMDID_SHOWSCRIPTERROR == (int)nCmdID)
                return Constants.S_OK;
            return r;
        }
        #endregion

        //保存报价
        void InsuranceHelper.NativeMethods.IExtension.SavePricePA(string json, string clientCode)
        {
            InsuranceHelper.webReferences.CompClientServiceImplService service = new InsuranceHelper.webReferences.CompClientServiceImplService();
            service.Proxy = new WebProxy();
            service.Url = InsuranceHelper.MyApplication.CustomizeInfo.ServerUrl;
            service.saveQuoteInfo(InsuranceHelper.MyApplication.CustomizeInfo.CompCode, clientCode, InsuranceHelper.MyApplication.UserInfo.manId.ToString(), json);

        }

        void InsuranceHelper.NativeMethods.IExtension.SaveTelForHAB2B(string tel, string carNo)
        {
            InsuranceHelper.webReferences.CompClientServiceImplService service = new InsuranceHelper.webReferences.CompClientServiceImplService();
            service.Proxy = new WebProxy();
            service.Url = InsuranceHelper.MyApplication.CustomizeInfo.ServerUrl;

        }

        //打开商业险折扣系数
        void InsuranceHelper.NativeMethods.IExtension.getInsFeeRules()
        {
            if (sec != null)
            { sec.Close(); }
            sec = new InsuranceHelper.UI.Security_policyForm();
            sec.Show();
        }
        public string GetUrl()
        {
            return webBrowser.LocationURL;
        }

        void IWebOperation.getInsFeeRules()
        {
            if (sec != null)
            { sec.Close(); }
            sec = new InsuranceHelper.UI.Security_policyForm();
            sec.Show();

        }

        string IWebOperation.GetUrl()
        {
            return webBrowser.LocationURL;
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar progressBar;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxWebBrowserForm));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.BottomToolStripPanel
            // 
            this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(301, 234);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.LeftToolStripPanelVisible = false;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.RightToolStripPanelVisible = false;
            this.toolStripContainer.Size = new System.Drawing.Size(301, 256);
            this.toolStripContainer.TabIndex = 14;
            this.toolStripContainer.Text = "toolStripContainer1";
            this.toolStripContainer.TopToolStripPanelVisible = false;
            // 
            // statusStrip
            // 
            this.statusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.progressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 0);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(301, 22);
            this.statusStrip.TabIndex = 12;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(286, 17);
            this.toolStripStatusLabel.Spring = true;
            this.toolStripStatusLabel.Text = "出单工作台";
            this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            this.progressBar.Visible = false;
            // 
            // AxWebBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 256);
            this.Controls.Add(this.toolStripContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AxWebBrowserForm";
            this.Text = "IEWebBrowser";
            this.OnFormActive += new System.Action(this.AxWebBrowserForm_OnFormActive);
            this.Load += new System.EventHandler(this.AxWebBrowserForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AxWebBrowserForm_FormClosing);
            this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
