using System;
using System.ServiceModel;
using InsuranceHelper.Database;

namespace InsuranceHelper
{
    /// <summary>
    /// 客户端服务: the logged-in client (InsuranceClientX) serves its session and windows to the
    /// toolbar and to browsers in other processes.
    /// </summary>
    [ServiceContract]
    public interface IClientService
    {
        [OperationContract]
        void GetInfo(ref ManInfo userInfo, ref InsCompInfo insCompInfo, ref Customize customizeInfo);

        [OperationContract]
        IntPtr GetClientHandle();

        [OperationContract]
        IntPtr GetInsuranceBrowserHandle();

        [OperationContract]
        void StartIE(bool newWindow);

        [OperationContract]
        void StartChrome(string url);
    }

    public class WcfServer
    {
        public const string Address = "http://127.0.0.1:18760/InsuranceClient";

        public static IClientService GetSevice()
        {
            return new ChannelFactory<IClientService>(new BasicHttpBinding(), Address).CreateChannel();
        }
    }
}
