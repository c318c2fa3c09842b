using System;
using System.IO;
using System.Linq;
using InsuranceClient;
using InsuranceHelper;
using InsuranceHelper.Database;
using Newtonsoft.Json;
using Xunit;

namespace InsuranceTests
{
    public class AppSettingsTests
    {
        [Fact]
        public void SavedValuesLandInTheIniFileAndKeepItsComments()
        {
            // The settings file sits in the run's isolated folder, so writing it leaves the user's
            // own untouched.
            TestSettings.Isolate();
            string file = AppSettings.FileName;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // A comment line and a blank line that must survive saving.
            File.WriteAllText(file, "; 客户端设置\r\n\r\nIP=127.0.0.1\r\n");
            AppSettings.Instance.CompCode = "10001";
            AppSettings.Instance.UserName = "zhangsan";
            AppSettings.Instance.ConfirmPolicyFlag = true;

            IniConfig read = new IniConfig(file);
            Assert.Equal("10001", read.get("CompCode"));
            Assert.Equal("zhangsan", read.get("UserName"));
            Assert.Equal("127.0.0.1", AppSettings.Instance.IP);
            Assert.True(AppSettings.Instance.ConfirmPolicyFlag);
            string[] lines = File.ReadAllLines(file);
            // New keys are appended in the order they were set, and true is stored as 1.
            Assert.Equal(new[] { "; 客户端设置", "", "IP=127.0.0.1", "CompCode=10001", "UserName=zhangsan", "ConfirmPolicyFlag=1" }, lines);

            File.Delete(file);
            // Once the file is deleted, values read back empty, so nothing is held from the
            // earlier file.
            Assert.Equal("", AppSettings.Instance.CompCode);

            // A value containing '=' must read back unchanged, even after another key is written.
            AppSettings.Instance.UserName = "zhang=san";
            AppSettings.Instance.CompCode = "10001";
            Assert.Equal("zhang=san", AppSettings.Instance.UserName);
        }
    }

    public class WebReferenceTests : IClassFixture<BackOfficeFixture>
    {
        private readonly BackOfficeFixture backOffice;

        public WebReferenceTests(BackOfficeFixture backOffice)
        {
            this.backOffice = backOffice;
        }

        [Fact]
        public void LoginAnswersTheUserOrTheReason()
        {
            var service = backOffice.Service();
            var ok = service.login("10001", "zhangsan", "123456", "1.6.0.0", "", "");
            // reposecode 1 comes with the user as JSON in data. 0 comes with the reason in
            // message.
            Assert.Equal(1, ok.reposecode);
            ManInfo man = JsonConvert.DeserializeObject<ManInfo>(ok.data);
            Assert.Equal(1001, man.manId);
            Assert.Equal("张三", man.name);

            var wrong = service.login("10001", "zhangsan", "bad", "1.6.0.0", "", "");
            Assert.Equal(0, wrong.reposecode);
            Assert.Equal("用户名或密码错误", wrong.message);

            // findlogin answers -1 until lisi is bound to HD-1, then 1.
            Assert.Equal(-1, service.findlogin("10001", "lisi", "654321", "HD-1", "").reposecode);
            Assert.Equal(1, service.bindHardware("10001", "lisi", "HD-1").reposecode);
            Assert.Equal(1, service.findlogin("10001", "lisi", "654321", "HD-1", "").reposecode);
            Assert.Contains("\"hdid\":\"HD-1\"", backOffice.Record("bindings"));
        }

        [Fact]
        public void CompaniesComeWithTheirChannelsAndAccounts()
        {
            var companies = backOffice.Service().getCompAndChannelInfo("1001", "10001");
            // Companies come in this order, ya first.
            Assert.Equal(new[] { "ya", "pa" }, companies.Select(c => c.clientCode));
            var ya = companies[0];
            Assert.True(ya.hasGongBaoSubmit);
            Assert.Equal("车险直销", ya.channels.Single().ChannelName);
            Assert.Equal("http://127.0.0.1:" + backOffice.Port + "/portal/login.html", ya.channels[0].CompUrl);
            Assert.Equal(new[] { "agent01", "agent02" }, ya.accounts.Select(a => a.UserName));
        }
    }
}
