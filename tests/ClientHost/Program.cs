// Test helper: InsuranceClientX after a login of zhangsan against the back office on the port
// given: the start sets the session and opens the client service; a plain window stands for the
// workbench.
using System;
using System.Windows.Forms;
using InsuranceClient;
using InsuranceHelper;
using InsuranceHelper.Database;
using InsuranceHelper.webReferences;
using Newtonsoft.Json;

namespace ClientHost
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            MyApplication.IP = "127.0.0.1";
            MyApplication.Port = args[0];
            MyApplication.CompCode = "10001";
            CompClientServiceImplService service = new CompClientServiceImplService { Url = MyApplication.ServiceUrl };
            MyApplication.UserInfo = JsonConvert.DeserializeObject<ManInfo>(service.login("10001", "zhangsan", "123456", "1.6.0.0", "", "").data);
            MyApplication.MainInfoForIE = service.getCompAndChannelInfo("1001", "10001");
            InsuranceClient.Program.StartSession();
            Form workbench = new Form { Text = "出单工作台" };
            ClientService.Workbench = workbench;
            ClientService.Open();
            Application.Run(workbench);
        }
    }
}
