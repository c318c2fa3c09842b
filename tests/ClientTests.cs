using System;
using System.Linq;
using System.Windows.Forms;
using InsuranceClient;
using InsuranceHelper;
using InsuranceHelper.Database;
using Xunit;

namespace InsuranceTests
{
    /// <summary>
    /// Drives the login and settings forms against the back office. The constructor points
    /// MyApplication at the fixture's port.
    /// </summary>
    public class ClientTests : IClassFixture<BackOfficeFixture>
    {
        private readonly BackOfficeFixture backOffice;

        public ClientTests(BackOfficeFixture backOffice)
        {
            this.backOffice = backOffice;
            MyApplication.IP = "127.0.0.1";
            MyApplication.Port = backOffice.Port.ToString();
            // Hardware.exe is looked for beside the test host, not beside the client, so these
            // logins take the test-mode request (login instead of findlogin).
            MyApplication.isTest = true;
        }

        /// <summary>
        /// Fills the named controls and clicks login. The reply can arrive later, so callers pump
        /// until its result shows.
        /// </summary>
        private static Login showLogin(string compCode, string user, string password)
        {
            Login login = new Login();
            login.Show();
            login.Controls["tbCompCode"].Text = compCode;
            login.Controls["tbUserName"].Text = user;
            login.Controls["tbPassword"].Text = password;
            ((Button)login.Controls["btnLogin"]).PerformClick();
            return login;
        }

        [Fact]
        public void LoginClosesWithOkAndRemembersTheUser()
        {
            Login login = showLogin("10001", "zhangsan", "123456");

            // Success shows only through DialogResult, after the message loop has handled the
            // reply.
            Assert.True(TestSettings.PumpUntil(() => login.DialogResult == DialogResult.OK));
            Assert.Equal("张三", MyApplication.UserInfo.name);
            Assert.Equal("123456", MyApplication.UserInfo.password);
            Assert.Equal(new[] { "ya", "pa" }, Array.ConvertAll(MyApplication.MainInfoForIE, c => c.clientCode));
            Assert.Equal("10001", AppSettings.Instance.CompCode);
            Assert.Equal("zhangsan", AppSettings.Instance.UserName);
        }

        [Fact]
        public void AnEmptyFieldOrAWrongPasswordKeepsTheFormOpenWithItsMessage()
        {
            // An empty user name is rejected before any request, so the status is checked without
            // pumping.
            Login login = showLogin("10001", "", "123456");
            Assert.Equal("请输入用户名", login.Controls["lbStatus"].Text);

            login.Controls["tbUserName"].Text = "zhangsan";
            login.Controls["tbPassword"].Text = "bad";
            ((Button)login.Controls["btnLogin"]).PerformClick();
            Assert.True(TestSettings.PumpUntil(() => login.Controls["lbStatus"].Text.StartsWith("登录失败")));
            Assert.Equal("登录失败：用户名或密码错误", login.Controls["lbStatus"].Text);
            Assert.True(login.Visible);
            login.Close();

            // Nothing listens on port 1, which gives the network failure message instead of the
            // wrong password one.
            MyApplication.Port = "1";
            login = showLogin("10001", "zhangsan", "123456");
            Assert.True(TestSettings.PumpUntil(() => login.Controls["lbStatus"].Text.StartsWith("登录失败!建议检查网络")));
            login.Close();
        }

        [Fact]
        public void ServerSettingsChangeTheAddressAndStoreIt()
        {
            InsuranceClient.UI.ServerSettings win = new InsuranceClient.UI.ServerSettings();
            win.Show();
            TextBox[] boxes = win.Controls.OfType<TextBox>().ToArray();
            // The second box starts from the port set in the constructor.
            Assert.Equal(backOffice.Port.ToString(), boxes[1].Text);
            boxes[0].Text = "localhost";
            boxes[1].Text = "8091";
            ((Button)win.AcceptButton).PerformClick();

            Assert.Equal(DialogResult.OK, win.DialogResult);
            Assert.Equal("http://localhost:8091/insurance/webservice/comp?wsdl", MyApplication.ServiceUrl);
            Assert.Equal("localhost", AppSettings.Instance.IP);
            Assert.Equal("8091", AppSettings.Instance.Port);
            win.Close();
        }

        [Fact]
        public void TheClientServiceHandsTheSessionToOtherProcesses()
        {
            // GetInfo reads the session over WCF from the separate ClientHost process, not from
            // this process's MyApplication.
            TestSettings.StartClient(backOffice.Port);
            ManInfo readUser = null;
            InsCompInfo readComp = null;
            Customize readCustomize = null;
            WcfServer.GetService().GetInfo(ref readUser, ref readComp, ref readCustomize);

            Assert.Equal("张三", readUser.name);
            Assert.Equal("ya", readComp.ClientCode);
            Assert.Equal("车险直销", readComp.ChannelName);
            Assert.Equal("http://127.0.0.1:" + backOffice.Port + "/portal/login.html", readComp.CompUrl);
            Assert.Equal(2, readComp.UserPwdList.Count);
            Assert.Equal("10001", readCustomize.CompCode);
            Assert.Equal(backOffice.Url, readCustomize.ServerUrl);
            Assert.NotEqual(IntPtr.Zero, WcfServer.GetService().GetClientHandle());
        }
    }
}
