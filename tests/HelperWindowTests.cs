using System.Linq;
using System.Windows.Forms;
using IEStandIn;
using InsuranceHelper;
using mshtml;
using Xunit;

namespace InsuranceTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so StartSession runs before every test against the
    /// shared back office.
    /// </summary>
    public class HelperWindowTests : IClassFixture<BackOfficeFixture>
    {
        private readonly BackOfficeFixture backOffice;

        public HelperWindowTests(BackOfficeFixture backOffice)
        {
            this.backOffice = backOffice;
            backOffice.StartSession();
        }

        private string portal(string page)
        {
            return "http://127.0.0.1:" + backOffice.Port + "/portal/" + page;
        }

        /// <summary>
        /// The login page filled by LoginPage and submitted: the policy page behind it.
        /// </summary>
        private HTMLDocument policyPage()
        {
            HTMLDocument login = PageLoader.Load(portal("login.html"));
            // CanInput must be set before Run, because a fill clears it.
            LoginPage.CanInput = true;
            LoginPage.Run(login);
            HTMLDocument policy = null;
            // Attached before the click, which raises NavigateRequested. policy stays null unless
            // the event fires during the click.
            login.NavigateRequested += (url, post) => policy = PageLoader.Load(url, post);
            ((IHTMLElement)login.getElementsByTagName("input").Cast<IHTMLInputElement>().Single(i => i.type == "submit")).click();
            return policy;
        }

        [Fact]
        public void LoginPageFillsTheCurrentAccountOnce()
        {
            HTMLDocument page = PageLoader.Load(portal("login.html"));
            LoginPage.CanInput = true;
            LoginPage.Run(page);
            Assert.Equal("agent01", ((IHTMLInputElement)page.getElementById("username")).value);
            Assert.Equal("pw0001", ((IHTMLInputElement)page.getElementById("password")).value);
            Assert.False(LoginPage.CanInput);

            // After switching accounts, Run without CanInput leaves the fields empty.
            MyApplication.CurInsCompInfo.AccountInfo = MyApplication.CurInsCompInfo.UserPwdList[1];
            HTMLDocument again = PageLoader.Load(portal("login.html"));
            LoginPage.Run(again);
            Assert.Equal("", ((IHTMLInputElement)again.getElementById("username")).value);

            // Only once CanInput is set again is the second account filled in.
            LoginPage.CanInput = true;
            LoginPage.Run(again);
            Assert.Equal(MyApplication.CurInsCompInfo.UserPwdList[1].UserName, ((IHTMLInputElement)again.getElementById("username")).value);
        }

        [Fact]
        public void AnUploadFromAPolicyPageReachesTheBackOffice()
        {
            HTMLDocument page = policyPage();
            Assert.Equal("保单查询", page.title);
            SubmitHelper.AddButton(page);
            // A second AddButton must not add a second button.
            SubmitHelper.AddButton(page);
            Assert.Equal(1, page.getElementsByTagName("input").Cast<IHTMLElement>().Count(e => e.id == SubmitHelper.ButtonId));

            bool handled = false;
            // Handler must run and the window must dispose itself once the upload is done.
            SubmitWinNew win = new SubmitWinNew { TouBaoNo = "T2026120100001", BaoDanNo = "P2026120100001", InsuranceType = "商业险", Select_Dept = "D01", Document = page, Handler = () => handled = true };
            win.Show();
            ((Button)win.AcceptButton).PerformClick();
            Assert.True(TestSettings.PumpUntil(() => handled && win.IsDisposed));

            string uploads = backOffice.Record("uploads");
            Assert.Contains("\"tbdNo\":\"T2026120100001\"", uploads);
            Assert.Contains("\"deptNo\":\"D01\"", uploads);
            Assert.Contains("\"clientCode\":\"ya\"", uploads);
            // The record also carries P2026120100002, which is not among the values entered here.
            Assert.Contains("P2026120100002", uploads);
        }

        [Fact]
        public void AFailedUploadWaitsInTheCacheUntilBatchUpload()
        {
            string serverUrl = MyApplication.CustomizeInfo.ServerUrl;
            // Nothing listens on port 1, so the upload fails and is kept in the cache under this
            // user's manNo.
            MyApplication.CustomizeInfo.ServerUrl = "http://127.0.0.1:1/insurance/webservice/comp";
            SubmitWinNew win = new SubmitWinNew { TouBaoNo = "T-CACHED", BaoDanNo = "P-CACHED" };
            win.btnSubmit_c1();
            Assert.True(TestSettings.PumpUntil(() => !win.IsWaiting));
            CacheData cache = new CacheData(MyApplication.UserInfo.manNo);
            Assert.True(cache.CheckData());
            Assert.True(win.Visible);
            win.Close();

            // The working address is restored before the batch upload so it can succeed.
            MyApplication.CustomizeInfo.ServerUrl = serverUrl;
            bool handled = false;
            SubmitWin_All all = new SubmitWin_All { Handler = () => handled = true };
            all.Show();
            // Exactly one cached entry is expected, so the cache must hold nothing else at this
            // point.
            Assert.Equal(1, all.Controls.OfType<ListView>().Single().Items.Count);
            all.Controls.OfType<Button>().Single().PerformClick();
            Assert.True(TestSettings.PumpUntil(() => handled && all.IsDisposed));
            // A successful batch upload empties the cache.
            Assert.False(cache.CheckData());
            Assert.Contains("T-CACHED", backOffice.Record("uploads"));
        }

        [Fact]
        public void AccountMngSavesTheAccountInTheBackOffice()
        {
            AccountMng win = new AccountMng("update");
            win.Show();
            // Index 1 selects agent02, and the text boxes follow the selection.
            win.Controls.OfType<ListBox>().Single().SelectedIndex = 1;
            TextBox[] boxes = win.Controls.OfType<TextBox>().ToArray();
            Assert.Equal("agent02", boxes[0].Text);
            boxes[0].Text = "agent02b";
            boxes[1].Text = "new-secret";
            win.Controls.OfType<Button>().Single().PerformClick();

            Assert.Contains("\"AccountID\":\"502\",\"AccountName\":\"出单账号二\",\"UserName\":\"agent02b\"", backOffice.Record("accounts"));
            // The new password also replaces the one in the in-memory account list.
            Assert.Equal("new-secret", InsuranceHelper.MyApplication.CurInsCompInfo.UserPwdList[1].Password);
            win.Close();
        }
    }
}
