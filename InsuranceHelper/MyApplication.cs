/*
 * Keeps the client's shared state in public static fields, so every part of the program reads and
 * writes the same values without holding an instance. The state covers the server address, the
 * logged-in user, the selected insurer and channel, cached lists and dictionaries, and handles for
 * an IE process. ServiceUrl builds the service address from IP, Port and ProgramName each time it
 * is read.
 */
using System.Collections.Generic;

using System.Diagnostics;
using System.Windows.Forms;


using InsuranceHelper;
using InsuranceHelper.Database;
using InsuranceHelper.webReferences;

using Newtonsoft.Json;

namespace InsuranceHelper
{
    public class MyApplication
    {
        public MyApplication()
        {
        }

        //当参数新增加或更改时需要在这里更新
        public static Customize CustomizeInfo = null;

        public static string Comp_Proxy_Port = "";
        public static string Comp_MacAddr = "";

        /// <summary>
        /// Starts empty; with the default comparer, string keys are case-sensitive and adding an
        /// existing key with Add throws.
        /// </summary>
        public static Dictionary<string, string> WebBrowsers = new Dictionary<string, string>();
        public static bool IsFirst = false;                                 //用来判断开始进入自动报价

        /// <summary>
        /// Both stay 0 until code assigns a real process id or window handle.
        /// </summary>
        public static int IEProcessId = 0;
        public static int IEHWND = 0;

        /// <summary>
        /// Unlike the other collections this starts as null, so readers must check for null before
        /// using it.
        /// </summary>
        public static Dictionary<string, string> originalMAC = null;

        public static bool AllowChgMac = false;
        public static bool AllowSetProxy = false;

        /// <summary>
        /// Created when the class is first used but not started; a file name and Start are still
        /// needed.
        /// </summary>
        public static Process IEProcess = new Process();
        public static ManInfo UserInfo = null;      //当前登录用户的信息

        public static int preSelectedComp = 0;                              //上次选择的保险公司
        public static int curSelectedComp = 0;                            //当前选择的保险公司

        public static List<ChannelInfo> channelList = new List<ChannelInfo>();     //当前保险公司的所有渠道
        public static int preSelectedChannel = 0;                            //上次选择的渠道
        public static int curSelectedChannel = 0;                            //当前选择的渠道

        public static InsCompInfo CurCompInfoForIE = null;                   //IE客户端用来保险公司登录的
        public static InsCompInfo CurInsCompInfo = null;                     //当前选择的保险公司和渠道
        public static compAndChannelResponse[] MainInfoForIE = null;

        /// <summary>
        /// Keyed by string, separate from channelList, which holds only the current insurer's
        /// channels.
        /// </summary>
        public static Dictionary<string, List<ChannelInfo>> channelListAll = new Dictionary<string, List<ChannelInfo>>();  //所有保险公司的所有渠道

        public static List<SysDicInfo> carBelongDicInfoList = new List<SysDicInfo>();
        public static List<SysDicInfo> statusDicInfoList = new List<SysDicInfo>();
        public static List<SalesManInfo> salesManList = new List<SalesManInfo>();

        public static bool HasMacAddr = true;

        public static bool isTest = false;
        public static string CompCode = "00000";                          //公司代号（用来登录的）
        public static string IP = "www.insurance-service.example";                 //当前登录的服务器
        public static string Port = "80";                                 //服务器端口

        public static string Username_Getted = "";                        //网页上取得的保险公司账号
        public static string Password_Getted = "";
        public static string Pin_Getted = "";
        public static bool IsUploadPwd = false;

        public static string ProgramName = "insurance";                  //客户端名称

        /// <summary>
        /// 后台服务的地址
        /// </summary>
        public static string ServiceUrl
        {
            get { return "http://" + IP + ":" + Port + "/" + ProgramName + "/webservice/comp?wsdl"; }
        }
        public static string AppDownloadAddr = "http://downloads.example/Insurance/InsuranceAssistant.exe";       //应用程序下载地址
    }
}
