using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxSHDocVw;
using InsuranceHelper;
using InsuranceHelper.NativeMethods;
using mshtml;
using Xunit;

namespace InsuranceTests
{
    /// <summary>
    /// Hosts the band above a browser in a plain form, with a ClientHost process serving the
    /// session.
    /// </summary>
    public class ToolbarTests : IClassFixture<BackOfficeFixture>, IDisposable
    {
        /// <summary>
        /// The band as IE holds it: WndProc receives the messages sent to its window.
        /// </summary>
        private class HostedBand : IEToolBar.IEToolBar
        {
            /// <summary>
            /// Exposes the protected WndProc so a test can deliver a message to it directly.
            /// </summary>
            public void Receive(ref Message m)
            {
                WndProc(ref m);
            }
        }

        private readonly BackOfficeFixture backOffice;
        private readonly Form ie = new Form();
        private readonly AxWebBrowser browser = new AxWebBrowser { Dock = DockStyle.Fill };
        private readonly HostedBand band = new HostedBand { Dock = DockStyle.Top, Height = 64 };

        public ToolbarTests(BackOfficeFixture backOffice)
        {
            this.backOffice = backOffice;
            // The band reads its session from the client process, so the client must be running
            // before the band is shown.
            TestSettings.StartClient(backOffice.Port);
            band.Explorer = (SHDocVw.WebBrowserClass)browser.GetOcx();
            ie.Controls.Add(browser);
            ie.Controls.Add(band);
            ie.Show();
        }

        public void Dispose()
        {
            // Closes every open form, including windows a test opened, so none reach the next
            // test. ToList copies OpenForms because Close removes from it.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        private ToolStripItem item(string name)
        {
            // Searches top-level items and one level of drop-down items. Single throws if a name
            // is missing or repeated.
            return band.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>())
                .SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? ((ToolStripDropDownItem)i).DropDownItems.Cast<ToolStripItem>() : new ToolStripItem[0]))
                .Single(i => i.Name == name);
        }

        private HTMLDocument loaded(string url)
        {
            // Waits for a completed load at exactly this URL. A page left complete from earlier
            // does not count.
            Assert.True(TestSettings.PumpUntil(() => browser.ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE && browser.LocationURL == url));
            return (HTMLDocument)browser.Document;
        }

        [Fact]
        public void TheStartShowsTheClientsSession()
        {
            Assert.Equal("永安保险 - 车险直销", item("lbCompAndChannel").Text);
            Assert.Equal("张三 _ 10001", item("lbUser").Text);
            Assert.StartsWith("出单工作台 ", item("lbVersion").Text);
            Assert.True(CompanyConfig.Instance.HasGongBaoSubmit);
        }

        [Fact]
        public void HomeOpensTheInsurerAndTheLoginPageIsFilledAndHooked()
        {
            ((ToolStripButton)item("btnHome")).PerformClick();
            HTMLDocument page = loaded(MyApplication.CurInsCompInfo.CompUrl);
            Assert.Equal("agent01", ((IHTMLInputElement)page.getElementById("username")).value);
            Assert.NotNull(page.getElementById(SubmitHelper.ButtonId));
            Assert.Same(band, ((HTMLWindow)page.parentWindow).GetProperty("myExtension", BindingFlags.Default).GetValue(page.parentWindow, null));
            Assert.True(MyApplication.IsUploadPwd);
        }

        [Fact]
        public void APageTitledWithTheBandsGuidGoesHome()
        {
            string start = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N") + ".html");
            // A page whose title is this GUID must lead on to the insurer's address.
            File.WriteAllText(start, "<html><head><title>c20b1fdf-21a0-40ae-abbc-b41aab9ce480</title></head><body></body></html>");
            browser.Navigate(new Uri(start).ToString());
            loaded(MyApplication.CurInsCompInfo.CompUrl);
        }

        [Fact]
        public void AnUploadFromThePageReachesTheBackOffice()
        {
            browser.Navigate(MyApplication.CurInsCompInfo.CompUrl);
            loaded(MyApplication.CurInsCompInfo.CompUrl);
            ((IExtension)band).Submit("T-BAND", "P-BAND", "商业险");
            SubmitWinNew sub = Application.OpenForms.OfType<SubmitWinNew>().Single();
            ((Button)sub.AcceptButton).PerformClick();
            Assert.True(TestSettings.PumpUntil(() => sub.IsDisposed));
            Assert.Contains("T-BAND", backOffice.Record("uploads"));
        }

        [Fact]
        public void TheUploadButtonOpensTheWindowTheInsurerNeeds()
        {
            ((ToolStripButton)item("btnSubmit")).PerformClick();
            Assert.Single(Application.OpenForms.OfType<Select>());

            // An unknown client code opens SubmitWinNew instead of Select.
            MyApplication.CurInsCompInfo.ClientCode = "zz";
            ((ToolStripButton)item("btnSubmit")).PerformClick();
            Assert.Single(Application.OpenForms.OfType<SubmitWinNew>());

            // With ItemMatchType 1, the co-insurance button only shows a message box.
            MyApplication.CurInsCompInfo.ItemMatchType = "1";
            Assert.Equal(new[] { "提示" }, TestSettings.AnswerMessageBoxes(() => ((ToolStripButton)item("btnSubForGB")).PerformClick()));
        }

        [Fact]
        public void WithoutTheClientTheButtonsAskToLogIn()
        {
            // With the client process stopped, Home only shows a message box and the browser stays
            // where it was.
            TestSettings.StopClient();
            string before = browser.LocationURL;
            Assert.Equal(new[] { "提示" }, TestSettings.AnswerMessageBoxes(() => ((ToolStripButton)item("btnHome")).PerformClick()));
            Assert.Equal(before, browser.LocationURL);
        }

        [Fact]
        public void PageCallsSaveTheVoteAndTheCapturedPassword()
        {
            IExtension extension = band;
            extension.SavePricePA("{\"vote\":\"V-1\"}", "ya");
            Assert.Contains("V-1", backOffice.Record("votes"));
            extension.Password("agent09", "secret9");
            Assert.Equal("secret9", MyApplication.Password_Getted);
            // An empty password does not replace the captured user name.
            extension.Password("agent10", "");
            Assert.Equal("agent09", MyApplication.Username_Getted);
            Assert.Contains("\"UserName\":\"agent01\"", extension.GetInfo("account"));
            // The account list is handed to the page without passwords.
            Assert.DoesNotContain("pw0001", extension.GetInfo("account"));
        }

        [Fact]
        public void ClearDefaultsDeletesTheSettingsFile()
        {
            AppSettings.Instance.UserName = "zhangsan";
            Assert.True(File.Exists(AppSettings.FileName));
            ((ToolStripMenuItem)item("btnRestoreConfig")).PerformClick();
            Assert.False(File.Exists(AppSettings.FileName));
        }

        [Fact]
        public void CopyDataFourQuitsTheBrowser()
        {
            WindowsApi.COPYDATASTRUCT data = new WindowsApi.COPYDATASTRUCT { dwData = (IntPtr)4 };
            // WM_COPYDATA carries the COPYDATASTRUCT by pointer in LParam, so it is copied to
            // unmanaged memory and freed once Receive returns.
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            Marshal.StructureToPtr(data, pointer, false);
            Message message = Message.Create(band.Handle, WindowsApi.WM_COPYDATA, IntPtr.Zero, pointer);
            // Delivered straight to WndProc, the way the band receives it as a hosted window.
            band.Receive(ref message);
            Marshal.FreeHGlobal(pointer);
            Assert.True(ie.IsDisposed);
        }
    }
}
