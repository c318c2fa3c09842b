using InsuranceClient;
using Microsoft.Win32;
using Xunit;

namespace InsuranceTests
{
    public class ProxySettingTests : IClassFixture<BackOfficeFixture>
    {
        private const string Key = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";
        private readonly BackOfficeFixture backOffice;

        public ProxySettingTests(BackOfficeFixture backOffice)
        {
            this.backOffice = backOffice;
        }

        [Fact]
        public void SettingAndUnsettingTheProxyReachWininet()
        {
            Assert.True(IEProxySetting.SetProxy("127.0.0.1:3128"));
            Assert.True(IEProxySetting.SetProxy("127.0.0.1:3128", "<local>"));
            Assert.True(IEProxySetting.UnsetProxy());
        }

        [Fact]
        public void CheckProxyAsksNothingWhenTheProxyIsOffOrWorks()
        {
            // Mono shares one handle per key path, so a key held open here would be closed by CheckProxy.
            try
            {
                // With ProxyEnable 0, CheckProxy returns true even for an address nothing listens
                // on.
                Registry.SetValue("HKEY_CURRENT_USER\\" + Key, "ProxyEnable", 0);
                Assert.True(IEProxySetting.CheckProxy("http://127.0.0.1:1/"));
                // With ProxyEnable 1, a reachable address passes as well.
                Registry.SetValue("HKEY_CURRENT_USER\\" + Key, "ProxyEnable", 1);
                Assert.True(IEProxySetting.CheckProxy("http://127.0.0.1:" + backOffice.Port + "/portal/login.html"));
            }
            finally
            {
                // ProxyEnable is removed in every case. The key is opened only here, after
                // CheckProxy has finished with it.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key, true))
                    key.DeleteValue("ProxyEnable");
            }
        }
    }
}
