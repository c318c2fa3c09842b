using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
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
        /// <summary>
        /// This is a fixed loopback address and port. The service and every caller must use the
        /// same one.
        /// </summary>
        public const string Address = "http://127.0.0.1:18760/InsuranceClient";

        public static IClientService GetService()
        {
            IClientService channel = new ChannelFactory<IClientService>(new BasicHttpBinding(), Address).CreateChannel();
            return (IClientService)new WithoutSynchronizationContext(channel).GetTransparentProxy();
        }

        /// <summary>
        /// Calls the channel with no synchronization context: callers wait on the window's thread,
        /// where a reply handed back to that thread would never arrive.
        /// </summary>
        private class WithoutSynchronizationContext : RealProxy
        {
            private readonly IClientService channel;

            public WithoutSynchronizationContext(IClientService channel) : base(typeof(IClientService))
            {
                this.channel = channel;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                SynchronizationContext context = SynchronizationContext.Current;
                // The context is cleared only for this call and restored in finally, even when the
                // call throws.
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    // The channel writes ref results (GetInfo's three) back into this array, so it
                    // is returned as the out arguments.
                    object[] args = call.Args;
                    object result = call.MethodBase.Invoke(channel, args);
                    return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    // The reflection wrapper is removed, so callers see the channel's own
                    // exception.
                    return new ReturnMessage(ex.InnerException, call);
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(context);
                }
            }
        }
    }
}
