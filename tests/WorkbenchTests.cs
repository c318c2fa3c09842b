using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALSAVIA.WinFormUI;
using AxSHDocVw;
using InsuranceBrowserLib;
using InsuranceHelper;
using InsuranceHelper.NativeMethods;
using mshtml;
using Xunit;

namespace InsuranceTests
{
    /// <summary>
    /// Each test gets a fresh session and a workbench opened on the login page. Dispose closes
    /// every form so tabs and dialogs do not carry over.
    /// </summary>
    public class WorkbenchTests : IClassFixture<BackOfficeFixture>, IDisposable
    {
        private readonly BackOfficeFixture backOffice;
        private readonly MainForm workbench;

        public WorkbenchTests(BackOfficeFixture backOffice)
        {
            this.backOffice = backOffice;
            backOffice.StartSession();
            // Off so that uploads open SubmitWinNew. The confirm flag test turns it on for itself.
            AppSettings.Instance.ConfirmPolicyFlag = false;
            // Set before the workbench loads, so its first login page gets filled.
            LoginPage.CanInput = true;
            workbench = new MainForm(portal("login.html"));
            workbench.Show();
            // Construction ends only once the first tab has finished loading the login page.
            Assert.True(TestSettings.PumpUntil(() => document() != null && document().url == portal("login.html")));
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        private string portal(string page)
        {
            return "http://127.0.0.1:" + backOffice.Port + "/portal/" + page;
        }

        private static IEnumerable<Control> descendants(Control control)
        {
            // Walks every level of child controls, since the browser sits inside nested
            // containers.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(descendants(c)));
        }

        private AxWebBrowserForm tab { get { return (AxWebBrowserForm)workbench.ActiveChild; } }

        private HTMLDocument document()
        {
            AxWebBrowser browser = descendants(workbench.ActiveChild).OfType<AxWebBrowser>().Single();
            // Null until the load completes, so wait conditions test for null first.
            return browser.ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE ? (HTMLDocument)browser.Document : null;
        }

        private ToolStripItem toolButton(string text)
        {
            return workbench.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        private HTMLDocument logIntoPortal()
        {
            ((IHTMLElement)document().getElementsByTagName("input").Cast<IHTMLInputElement>().Single(i => i.type == "submit")).click();
            Assert.True(TestSettings.PumpUntil(() => document() != null && document().title == "保单查询"));
            return document();
        }

        [Fact]
        public void TheFirstTabOpensTheAddressFillsTheLoginAndHooksThePage()
        {
            HTMLDocument login = document();
            Assert.Equal("agent01", ((IHTMLInputElement)login.getElementById("username")).value);
            Assert.NotNull(login.getElementById(SubmitHelper.ButtonId));
            Assert.Same(tab, ((HTMLWindow)login.parentWindow).GetProperty("myExtension", BindingFlags.Default).GetValue(login.parentWindow, null));
            Assert.Equal("永安保险 - 车险直销 - [出单工作台]", workbench.Text);
            Assert.Equal("保险公司业务系统 - 登录", tab.Text);
        }

        [Fact]
        public void BackAndForwardFollowTheHistory()
        {
            Assert.False(toolButton("后退").Enabled);
            logIntoPortal();
            Assert.True(toolButton("后退").Enabled);
            ToolStripTextBox address = toolButton("转到").Owner.Items.OfType<ToolStripTextBox>().Single();
            Assert.Equal(portal("policy.html"), address.Text);
            // The address box must be wider than 100 pixels and end before the go button begins.
            Assert.True(address.TextBox.Width > 100 && address.TextBox.Right <= toolButton("转到").Bounds.Left);

            ((IWebOperation)tab).GoBack();
            Assert.True(TestSettings.PumpUntil(() => document() != null && document().url == portal("login.html")));
            Assert.False(toolButton("后退").Enabled);
            Assert.True(toolButton("前进").Enabled);

            address.Text = portal("policy.html");
            toolButton("转到").PerformClick();
            Assert.True(TestSettings.PumpUntil(() => document() != null && document().url == portal("policy.html")));
        }

        [Fact]
        public void NewWindowsOpenInTabsAndClosedWindowsCloseThem()
        {
            AxWebBrowserForm first = tab;
            HTMLDocument policy = logIntoPortal();
            ((IHTMLElement)policy.getElementsByTagName("a").Cast<IHTMLElement>().Single()).click();
            Assert.True(TestSettings.PumpUntil(() => workbench.ActiveChild != first && document() != null && document().url == portal("policy.html")));

            ((IHTMLWindow2)document().parentWindow).close();
            Assert.True(TestSettings.PumpUntil(() => workbench.ActiveChild == first));
        }

        [Fact]
        public void AnUploadFromThePageReachesTheBackOfficeWithItsHtml()
        {
            logIntoPortal();
            ((IExtension)tab).Submit(" T-PAGE ", "P-PAGE", "商业险");
            SubmitWinNew sub = Application.OpenForms.OfType<SubmitWinNew>().Single();
            Assert.Equal("T-PAGE", sub.TouBaoNo);
            ((Button)sub.AcceptButton).PerformClick();
            Assert.True(TestSettings.PumpUntil(() => sub.IsDisposed));
            string upload = backOffice.Record("uploads").Split('\n').Single(l => l.Contains("T-PAGE"));
            // The upload line also carries T2026120100002, which is not among the arguments passed
            // here.
            Assert.Contains("T2026120100002", upload);
        }

        [Fact]
        public void TheConfirmPolicyFlagUploadsAtOnceBehindTheLayer()
        {
            // With the flag on, Submit2 uploads at once, with no visible SubmitWinNew, and a layer
            // covers the tab until it is done.
            AppSettings.Instance.ConfirmPolicyFlag = true;
            logIntoPortal();
            ((IExtension)tab).Submit2("T-CONFIRM", "P-CONFIRM", "交强险", "YS-1");
            OpaqueLayer layer = descendants(tab).OfType<OpaqueLayer>().Single();
            Assert.True(layer.Visible);
            // Waits for both the record and the hidden layer.
            Assert.True(TestSettings.PumpUntil(() => backOffice.Record("uploads").Contains("YS-1") && !layer.Visible));
            Assert.Empty(Application.OpenForms.OfType<SubmitWinNew>().Where(f => f.Visible));
        }

        [Fact]
        public void TheToolbarUploadOpensTheWindowTheInsurerNeeds()
        {
            ((ToolStripButton)toolButton("上传数据")).PerformClick();
            Assert.Single(Application.OpenForms.OfType<Select>());

            MyApplication.CurInsCompInfo.ClientCode = "zz";
            ((IWebOperation)tab).Submit();
            Assert.Single(Application.OpenForms.OfType<SubmitWinNew>());
        }

        [Fact]
        public void CoInsuranceUploadsOnlyWhereTheInsurerAllowsIt()
        {
            ((IWebOperation)tab).SubmitForGongbao();
            Assert.True(Application.OpenForms.OfType<SubmitWinNew>().Single().IsGongbao);
            Application.OpenForms.OfType<SubmitWinNew>().Single().Close();

            MyApplication.CurInsCompInfo.ItemMatchType = "1";
            Assert.Equal(new[] { "提示" }, TestSettings.AnswerMessageBoxes(() => ((IWebOperation)tab).SubmitForGongbao()));
            Assert.Empty(Application.OpenForms.OfType<SubmitWinNew>());
        }

        [Fact]
        public void PagesChooseTheInsurerAccount()
        {
            IExtension extension = tab;
            // isLimit is true for this session, and accounts are listed without passwords.
            Assert.Contains("\"isLimit\":true", extension.GetInfo("account"));
            Assert.Contains("\"UserName\":\"agent01\"", extension.GetInfo("account"));
            Assert.DoesNotContain("pw0001", extension.GetInfo("account"));
            // SetInfo takes an index into UserPwdList, and "none" clears the chosen account.
            extension.SetInfo("account", "1");
            Assert.Same(MyApplication.CurInsCompInfo.UserPwdList[1], MyApplication.CurInsCompInfo.AccountInfo);
            extension.SetInfo("account", "none");
            Assert.Null(MyApplication.CurInsCompInfo.AccountInfo);
        }

        [Fact]
        public void PagesSaveQuotes()
        {
            ((IExtension)tab).SavePricePA("{\"quote\":\"Q-1\"}", "ya");
            string quote = backOffice.Record("quotes").Split('\n').Single(l => l.Contains("Q-1"));
            // manId 1001 is the logged-in user's.
            Assert.Contains("\"clientCode\":\"ya\",\"manId\":\"1001\"", quote);
        }

        [Fact]
        public void TheNativeLauncherOpensTheWorkbenchModally()
        {
            // The fixture's workbench is closed first so that only the launched one matches.
            workbench.Close();
            string opened = null;
            // RunCSharp shows the workbench modally and blocks. This timer, ticking inside that
            // modal loop, closes it once its first tab reports the login page.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                MainForm launched = Application.OpenForms.OfType<MainForm>().SingleOrDefault();
                AxWebBrowserForm first = launched == null ? null : launched.ActiveChild as AxWebBrowserForm;
                if (first != null && ((IWebOperation)first).GetUrl() == portal("login.html"))
                {
                    opened = launched.Text;
                    launched.Close();
                }
            };
            timer.Start();
            new CppInterface.Csharp().RunCSharp(portal("login.html"));
            timer.Dispose();
            // opened stays null if the launched workbench never reached the login page.
            Assert.Equal("永安保险 - 车险直销 - [出单工作台]", opened);
        }
    }
}
