using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsuranceHelper.Database
{
    /// <summary>
    /// 登录用户的信息 (the JSON that login/findlogin return in commonResponse.data)
    /// </summary>
    public class ManInfo
    {
        public int manId;
        public string manNo;
        public string name;
        public string deptId;
        public string password;
    }

    /// <summary>
    /// 当前选择的保险公司和渠道, with the insurer accounts the agency holds there
    /// </summary>
    public class InsCompInfo
    {
        public string CompId;
        public string CompName;
        public string ClientCode;
        public string ChannelId;
        public string ChannelName;
        public string CompUrl;
        public string ItemMatchType;
        public string Proxy;
        /// <summary>
        /// These Has flags are strings, unlike the bool flags below, and are copied as the company
        /// response delivers them.
        /// </summary>
        public string HasYsNo;
        public string HasFpNo;
        public string HasBkNo;
        public string HasBzNo;
        public bool HasGongBaoSubmit;
        public bool NoNavigateAboutBlank;
        public bool IsLockInsurCompAccount;
        /// <summary>
        /// LoginPage fills in this account first, and falls back to the first entry of UserPwdList.
        /// </summary>
        public InsCompAccount AccountInfo;
        /// <summary>
        /// Starts as an empty list, so it is never null unless it is replaced.
        /// </summary>
        public List<InsCompAccount> UserPwdList = new List<InsCompAccount>();
    }

    /// <summary>
    /// 保险公司账号
    /// </summary>
    [XmlType(Namespace = "")]
    public class InsCompAccount
    {
        public string AccountID;
        public string AccountName;
        public string UserName;
        public string Password;
        public string MacAddress;
    }

    /// <summary>
    /// The type is mapped to XML with no namespace, as InsCompAccount is.
    /// </summary>
    [XmlType(Namespace = "")]
    public class ChannelInfo
    {
        public string ChannelId;
        public string ChannelName;
        public string CompUrl;
    }

    /// <summary>
    /// 客户端的设置
    /// </summary>
    public class Customize
    {
        public string CompCode;
        public string ServerUrl;
        public bool IsTest;
        public string Version;
        /// <summary>
        /// StartSession does not set DzControl or the Must flags, so they stay false in sessions it
        /// starts.
        /// </summary>
        public bool DzControl;
        public bool MustYsNo;
        public bool MustFpNo;
        public bool MustBkNo;
        public bool MustBzNo;
    }

    public class SysDicInfo
    {
    }

    public class SalesManInfo
    {
    }

    /// <summary>
    /// 上传的保单信息
    /// </summary>
    public class BaoDanInfoExt
    {
        public string compCode;
        public int userId;
        public string userName;
        public string deptId;
        public string qdyId;
        public string qdyName;
        public string ddyId;
        public string ddyName;
        public string companyName;
        public string companyId;
        public string clientCode;
        public string channelId;
        public string channelName;
        public string tbdNo;
        public string bdNo;
        public string insType;
        public string deptNo;
        public bool isGongbao;
        public string printNo;
        public string fpNo;
        public string standNo;
        public string dealer;
    }

    /// <summary>
    /// 网页送来的一条保单 (window.myExtension.SubmitHasData)
    /// </summary>
    public class DataFromWeb
    {
        public string tbdNo;
        public string bdNo;
        public string insType;
        public string ysNo;
    }
}
