/*
 * A borderless login dialog validates the company code, user name and password, then logs in
 * through an asynchronous web service and, on success, fetches company and channel data before
 * closing with DialogResult.OK. Login_Load creates the service client and wires its three
 * Completed events, so it must run before any login attempt. Test mode sends a plain login;
 * otherwise a disk id is read and findlogin is sent instead. Both login results go through
 * loginCompleted, which stores the user info and chains the company data request, whose handler
 * caches the result and closes the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALSAVIA.WinFormUI;
using InsuranceHelper;
using InsuranceHelper.webReferences;
using InsuranceHelper.Database;
using Newtonsoft.Json;
using InsuranceClient.Util;
using MyClient = InsuranceHelper.MyApplication;

namespace InsuranceClient
{
    /// <summary>
    /// 登录弹窗
    /// </summary>
    public partial class Login : ALSAVIA.WinFormUI.ZForm
    {
        /// <summary>
        /// Set in login2 and read later by loginCompleted and the registration window, so callbacks
        /// use the values of the attempt that was sent, not whatever the boxes hold now.
        /// </summary>
        private string compCode = ""; // 全局变量保存公司代码
        private string username = ""; // 用户名
        private string password = ""; // 明文密码
        /// <summary>
        /// Filled only on the non-test path; in test mode it stays empty and is passed to the
        /// registration window that way.
        /// </summary>
        private string hdid = ""; // 硬盘码

        /// <summary>
        /// Created in Login_Load and disposed in Login_FormClosing; login and the server settings
        /// item both assume Load has already run.
        /// </summary>
        private CompClientServiceImplService compClientServiceImplService;
        /// <summary>
        /// Makes IEProxySetting.CheckProxy run at most once per form instance, on the first attempt
        /// that passes validation.
        /// </summary>
        private Boolean checkedProxy = false;

        public Login()
        {
            InitializeComponent();
        }


        private void Login_Load(object sender, EventArgs e)
        {
            compClientServiceImplService = new CompClientServiceImplService();
            compClientServiceImplService.Url = MyClient.ServiceUrl;
            //设置无代理
            compClientServiceImplService.Proxy = new System.Net.WebProxy();
            // These handlers are the only way results come back; login and findlogin share
            // loginCompleted, and only a successful login leads to getCompAndChannelInfo.
            compClientServiceImplService.loginCompleted += new loginCompletedEventHandler(Ws_loginCompleted);
            compClientServiceImplService.findloginCompleted += new findloginCompletedEventHandler(Ws_findloginCompleted);
            compClientServiceImplService.getCompAndChannelInfoCompleted += new getCompAndChannelInfoCompletedEventHandler(Ws_getCompAndChannelInfoCompleted);

            // Prefilled from settings that loginCompleted saves after a successful login, so focus
            // goes straight to the password box.
            this.tbCompCode.Text = AppSettings.Instance.CompCode;
            this.tbUserName.Text = AppSettings.Instance.UserName;
            this.tbPassword.Select();

            // The server settings menu item is shown only in test mode.
            btnServerSetting.Visible = MyClient.isTest;
        }


        private void login()
        {
            // Checked in the order company code, user name, password; the first empty or
            // whitespace-only field stops the attempt, so only one red message shows.
            if (String.IsNullOrWhiteSpace(tbCompCode.Text))
            {
                lbStatus.Text = "请输入公司代码";
                lbStatus.ForeColor = System.Drawing.Color.Red;
                return;
            }

            if (String.IsNullOrWhiteSpace(tbUserName.Text))
            {
                lbStatus.Text = "请输入用户名";
                lbStatus.ForeColor = System.Drawing.Color.Red;
                return;
            }

            if (String.IsNullOrWhiteSpace(tbPassword.Text))
            {
                lbStatus.Text = "请输入密码";
                lbStatus.ForeColor = System.Drawing.Color.Red;
                return;
            }

            if (!checkedProxy)
            {
                IEProxySetting.CheckProxy();
                checkedProxy = true;
            }
            //先取消掉之前的登录请求
            compClientServiceImplService.Abort();


            // A pending request was aborted just above; a canceled request that comes back as a
            // WebException with RequestCanceled is dropped silently by loginCompleted, so repeated
            // Enter presses leave only the newest attempt's result.
            login2();

        }

        private void login2()
        {
            // 开始登录
            lbStatus.Text = "正在登录...";
            lbStatus.ForeColor = Color.Black;

            // Values are trimmed here, but after success manInfo.password takes the untrimmed box
            // text.
            compCode = this.tbCompCode.Text.Trim();
            username = this.tbUserName.Text.Trim();
            password = this.tbPassword.Text.Trim();



            // 发登录
            if (MyClient.isTest)
            {
                // Test mode sends a fixed version string and empty trailing arguments, with no
                // disk id.
                compClientServiceImplService.loginAsync(compCode, username, password, "1.6.0.0", "", "");

            }
            else
            {
                // Checked before the disk id is read; when the file is missing the attempt stops
                // with a message left in black, since the color was set above.
                if (!File.Exists(Application.StartupPath + "\\Hardware.exe"))
                {
                    lbStatus.Text = "缺少Hardware.exe文件, 请联系管理员";
                    return;
                }
                hdid = MachineCode.GetHDid();
                compClientServiceImplService.findloginAsync(compCode, username, password, hdid, "");

            }

        }

        /// <summary>
        /// 登录api回调
        /// </summary>
        /// <param name="Error"></param>
        /// <param name="commonResponse"></param>
        private void loginCompleted(Exception Error, commonResponse commonResponse)
        {
            // Canceled requests and ArgumentException return with no message, so the status stays
            // at the "logging in" text; any other error shows the network hint.
            if (Error != null)
            {
                if (Error is System.Net.WebException && ((System.Net.WebException)Error).Status == System.Net.WebExceptionStatus.RequestCanceled)
                {
                    return;
                }
                if (Error is ArgumentException)
                {
                    return;
                }

                this.BeginInvoke(new Action(() =>
                {
                    lbStatus.Text = "登录失败!建议检查网络是否畅通。如果网络畅通，请点击右上角“尝试修复”按钮进行修复！";
                    lbStatus.ForeColor = Color.Red;
                }));
                return;
            }
            // A reposecode of 1 means success, -1 means the user is not bound, and anything else
            // is a failure showing the server message; only success falls through to the company
            // data request.
            if (commonResponse.reposecode == 1)
            {
                // 获取登录信息
                ManInfo manInfo = JsonConvert.DeserializeObject<ManInfo>(commonResponse.data);
                manInfo.password = this.tbPassword.Text;

                MyClient.UserInfo = manInfo;
                MyClient.CompCode = compCode;

                AppSettings.Instance.CompCode = compCode;
                AppSettings.Instance.UserName = username;
            }
            else if (commonResponse.reposecode == -1)
            {
                //如果登录的时候提示未绑定用户，先隐藏该窗体，然后再弹绑定用户窗口。
                this.Invoke(new Action(() =>
                {
                    // Invoke waits for the delegate, so the callback blocks until the registration
                    // window closes; the form is then shown again with the status cleared and no
                    // retry is made.
                    this.Hide();
                    UI.RegestWin win = new UI.RegestWin();
                    win.User = this.username;
                    win.Hdid = this.hdid;
                    win.CompCode = this.compCode;
                    win.HD = this.Handle;
                    win.ShowDialog();
                    this.Show();
                    lbStatus.Text = "";
                    lbStatus.ForeColor = Color.Black;
                }));
                return;
            }
            else
            {
                this.BeginInvoke(new Action(() =>
                {
                    lbStatus.Text = "登录失败：" + commonResponse.message;
                    lbStatus.ForeColor = Color.Red;
                }));
                return;
            }

            this.BeginInvoke(new Action(() =>
            {
                lbStatus.Text = "正在获取保险公司数据...";

            }));
            // 获取保险公司数据
            compClientServiceImplService.getCompAndChannelInfoAsync(MyClient.UserInfo.manId.ToString(), MyClient.CompCode);
        }





        private void Ws_loginCompleted(object sender, loginCompletedEventArgs e)
        {
            try
            {
                // Result is read only when Error is null, because reading Result on failed event
                // args throws; exceptions from loginCompleted, such as a JSON parse failure, land
                // in the status label.
                this.loginCompleted(e.Error, e.Error == null ? e.Result : null);
            }
            catch (Exception ex)
            {
                lbStatus.Text = "登录失败：" + ex.Message;
                lbStatus.ForeColor = Color.Red;
            }

        }

        private void Ws_findloginCompleted(object sender, findloginCompletedEventArgs e)
        {
            try
            {
                // Same handling as the login path; only the event args type differs.
                this.loginCompleted(e.Error, e.Error == null ? e.Result : null);
            }
            catch (Exception ex)
            {
                lbStatus.Text = "登录失败：" + ex.Message;
                lbStatus.ForeColor = Color.Red;
            }
        }

        private void Ws_getCompAndChannelInfoCompleted(object sender, getCompAndChannelInfoCompletedEventArgs e)
        {
            // Filters errors the same way loginCompleted does: canceled and ArgumentException are
            // ignored without a message.
            if (e.Error != null)
            {
                if (e.Error is System.Net.WebException && ((System.Net.WebException)e.Error).Status == System.Net.WebExceptionStatus.RequestCanceled)
                {
                    return;
                }
                if (e.Error is ArgumentException)
                {
                    return;
                }

                this.BeginInvoke(new Action(() =>
                {
                    lbStatus.Text = "获取保险公司数据失败: " + e.Error.Message;
                    lbStatus.ForeColor = Color.Red;
                }));
                return;
            }

            // 缓存保险公司数据
            MyClient.MainInfoForIE = e.Result;
            // Closing with DialogResult.OK is the success signal to whoever showed this dialog;
            // MainInfoForIE is set before that.
            this.Invoke(new Action(() =>
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }));


        }

        private void Login_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter works from any control because KeyPreview is set on the form.
            if (e.KeyCode == Keys.Enter)
            {
                login();
            }
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pbClose_MouseEnter(object sender, EventArgs e)
        {
            pbClose.BackgroundImage = Properties.Resources.close_bt_red;
        }

        private void pbClose_MouseLeave(object sender, EventArgs e)
        {
            pbClose.BackgroundImage = Properties.Resources.close_bt;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            login();
        }

        private void pbDrop_MouseEnter(object sender, EventArgs e)
        {
            pbDrop.BackgroundImage = Properties.Resources.more_hover;
        }

        private void pbDrop_MouseLeave(object sender, EventArgs e)
        {
            pbDrop.BackgroundImage = Properties.Resources.more_normal;
        }

        private void pbDrop_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the icon, shifted left so it stays inside the narrow form.
            contextMenuStrip.Show(pbDrop, -30, pbDrop.Top + 30);
        }

        private void btnCheckNetwork_Click(object sender, EventArgs e)
        {
            lbStatus.Text = "正在检查网络 . . .";
            // Both downloads run on a background thread so the form stays responsive; message
            // boxes come from that thread, while the label is cleared through BeginInvoke on every
            // exit path.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    client.Proxy = new System.Net.WebProxy();//客户端设置无代理方式向服务器发送请求 2019-10-28
                    try
                    {
                        // A failure here means general connectivity or DNS trouble, so the
                        // platform page is not tried.
                        string html = client.DownloadString("https://www.baidu.com/");
                    }
                    catch (Exception ex)
                    {
                        if (ex is System.Net.WebException && ((System.Net.WebException)ex).Status == System.Net.WebExceptionStatus.NameResolutionFailure)
                        {
                            MessageBox.Show("名称解析程序服务无法解析主机名, 请检查网络或DNS是否异常", "提示");
                            this.BeginInvoke(new Action(() => lbStatus.Text = ""));
                            return;
                        }
                        else
                        {
                            MessageBox.Show("网络异常:" + ex.Message);
                            this.BeginInvoke(new Action(() => lbStatus.Text = ""));
                            return;
                        }
                    }

                    try
                    {
                        // Reached only when the first download worked, so an error here points at
                        // the service platform itself.
                        string html = client.DownloadString("http://www.service-platform.example/insurance/portal/login.jsp");
                    }
                    catch (Exception ex)
                    {
                        if (ex is System.Net.WebException && ((System.Net.WebException)ex).Status == System.Net.WebExceptionStatus.NameResolutionFailure)
                        {
                            MessageBox.Show("DNS异常, 解析服务平台地址失败", "提示");
                            this.BeginInvoke(new Action(() => lbStatus.Text = ""));
                            return;
                        }
                        else
                        {
                            MessageBox.Show("访问不了服务平台: " + ex.Message, "提示");
                            this.BeginInvoke(new Action(() => lbStatus.Text = ""));
                            return;
                        }
                    };
                    MessageBox.Show("网络正常", "提示");
                    this.BeginInvoke(new Action(() => lbStatus.Text = ""));
                }
            }));
            // A background thread does not keep the process alive if the form closes mid-check.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Delegates entirely to ProxifierConfig.Repair and shows no status on the form.
        /// </summary>
        private void btnRepair_Click(object sender, EventArgs e)
        {
            //重置proxifier
            InsuranceHelper.Util.ProxifierConfig.Repair();
        }

        private void Login_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the client created in Login_Load; this runs on every close, including the
            // OK close after success.
            this.compClientServiceImplService.Dispose();
        }

        private void btnServerSetting_Click(object sender, EventArgs e)
        {
            UI.ServerSettings win = new UI.ServerSettings();
            win.ShowDialog();

            // Login_Load read the URL only once, so it is reapplied here for requests made after
            // the settings window changes MyClient.ServiceUrl.
            this.compClientServiceImplService.Url = MyClient.ServiceUrl;
        }



    }
}
