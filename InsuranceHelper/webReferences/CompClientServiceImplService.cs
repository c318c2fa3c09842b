using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;
using InsuranceHelper.Database;

namespace InsuranceHelper.webReferences
{
    /// <summary>
    /// 后台服务 (the back office's JAX-WS service, document/literal wrapped: parameters arg0…argN,
    /// result element "return"). commonResponse.reposecode: 1 成功, -1 用户未绑定本机, else 失败.
    /// </summary>
    [WebServiceBinding(Name = "CompClientServiceImplServiceSoapBinding", Namespace = Ns)]
    public class CompClientServiceImplService : SoapHttpClientProtocol
    {
        /// <summary>
        /// The request wrappers are in this namespace and the arg elements are unqualified. Both
        /// must match the service's WSDL, or the service sees no parameters.
        /// </summary>
        public const string Ns = "http://webservice.insurance.example/";

        /// <summary>
        /// 当前会话的后台服务 (CustomizeInfo.ServerUrl, 不走代理)
        /// </summary>
        public static CompClientServiceImplService ForSession()
        {
            // A new instance is made for each call, and callers dispose it with using.
            CompClientServiceImplService service = new CompClientServiceImplService();
            // CustomizeInfo must already be loaded, because its ServerUrl is read at every call.
            service.Url = MyApplication.CustomizeInfo.ServerUrl;
            // A WebProxy with no address sends requests directly, ignoring the system proxy
            // settings.
            service.Proxy = new System.Net.WebProxy();
            return service;
        }

        public event loginCompletedEventHandler loginCompleted;
        public event findloginCompletedEventHandler findloginCompleted;
        public event getCompAndChannelInfoCompletedEventHandler getCompAndChannelInfoCompleted;

        /// <summary>
        /// The SOAP action is empty, so the service picks the operation from the wrapper element,
        /// which is named after the method.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public commonResponse login([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2,
            [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg3, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg4, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg5)
        {
            // Invoke finds the method's SOAP attributes by this name, so the string must equal the
            // C# method name. Element 0 of the result is the return value.
            return (commonResponse)Invoke("login", new object[] { arg0, arg1, arg2, arg3, arg4, arg5 })[0];
        }

        public void loginAsync(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5)
        {
            // The completion event is raised on the caller's synchronization context, which is the
            // window thread when called from a form. With no subscriber, the result is dropped.
            InvokeAsync("login", new object[] { arg0, arg1, arg2, arg3, arg4, arg5 },
                e => { if (loginCompleted != null) loginCompleted(this, new loginCompletedEventArgs((InvokeCompletedEventArgs)e)); }, null);
        }

        /// <summary>
        /// 登录并检查硬盘码 (arg3) 是否绑定了该用户
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public commonResponse findlogin([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2,
            [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg3, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg4)
        {
            // A reposecode of -1 means the user is not bound to this hard disk code.
            return (commonResponse)Invoke("findlogin", new object[] { arg0, arg1, arg2, arg3, arg4 })[0];
        }

        public void findloginAsync(string arg0, string arg1, string arg2, string arg3, string arg4)
        {
            InvokeAsync("findlogin", new object[] { arg0, arg1, arg2, arg3, arg4 },
                e => { if (findloginCompleted != null) findloginCompleted(this, new findloginCompletedEventArgs((InvokeCompletedEventArgs)e)); }, null);
        }

        /// <summary>
        /// 用户 (arg0 manId) 可用的保险公司和渠道
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public compAndChannelResponse[] getCompAndChannelInfo([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1)
        {
            return (compAndChannelResponse[])Invoke("getCompAndChannelInfo", new object[] { arg0, arg1 })[0];
        }

        public void getCompAndChannelInfoAsync(string arg0, string arg1)
        {
            InvokeAsync("getCompAndChannelInfo", new object[] { arg0, arg1 },
                e => { if (getCompAndChannelInfoCompleted != null) getCompAndChannelInfoCompleted(this, new getCompAndChannelInfoCompletedEventArgs((InvokeCompletedEventArgs)e)); }, null);
        }

        /// <summary>
        /// 保存保险公司账号: manId, AccountID, AccountName, UserName, Password, MacAddress, compCode, cookie
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public bool updateAccountInfo([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2,
            [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg3, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg4, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg5,
            [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg6, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg7)
        {
            // Arguments are positional and all strings, so a swapped pair still compiles and
            // reaches the service in the wrong fields.
            return (bool)Invoke("updateAccountInfo", new object[] { arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7 })[0];
        }

        /// <summary>
        /// 保存报价: compCode, clientCode, manId, json
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public bool saveQuoteInfo([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2,
            [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg3)
        {
            return (bool)Invoke("saveQuoteInfo", new object[] { arg0, arg1, arg2, arg3 })[0];
        }

        /// <summary>
        /// 保存投保信息: compCode, manId, json
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public bool saveVoteInfo([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2)
        {
            return (bool)Invoke("saveVoteInfo", new object[] { arg0, arg1, arg2 })[0];
        }

        /// <summary>
        /// 上传保单: compCode, BaoDanInfoExt 的 json, 网页 html
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public commonResponse uploadBaoDanInfo([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2)
        {
            // arg1 is the Json.NET form of BaoDanInfoExt, so renaming a field there changes what
            // the back office receives.
            return (commonResponse)Invoke("uploadBaoDanInfo", new object[] { arg0, arg1, arg2 })[0];
        }

        /// <summary>
        /// 绑定本机: compCode, 用户名, 硬盘码
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public commonResponse bindHardware([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg2)
        {
            return (commonResponse)Invoke("bindHardware", new object[] { arg0, arg1, arg2 })[0];
        }

        /// <summary>
        /// 商业险折扣系数: compCode, clientCode; data 为规则列表的 json
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public commonResponse getInsFeeRules([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0, [XmlElement(Form = XmlSchemaForm.Unqualified)] string arg1)
        {
            return (commonResponse)Invoke("getInsFeeRules", new object[] { arg0, arg1 })[0];
        }
    }

    /// <summary>
    /// The fields are read as unqualified elements whose names must match the response exactly,
    /// including reposecode.
    /// </summary>
    [XmlType(Namespace = "")]
    public class commonResponse
    {
        public string data;
        public string message;
        /// <summary>
        /// A missing element leaves 0, which callers treat as a failure.
        /// </summary>
        public int reposecode;
    }

    /// <summary>
    /// 一家保险公司, 其渠道和账号
    /// </summary>
    [XmlType(Namespace = "")]
    public class compAndChannelResponse
    {
        public string compId;
        public string compName;
        public string clientCode;
        public string itemMatchType;
        public string proxy;
        public string hasYsNo;
        public string hasFpNo;
        public string hasBkNo;
        public string hasBzNo;
        /// <summary>
        /// A missing bool element reads as false, and a missing string flag stays null.
        /// </summary>
        public bool lockAccount;
        public bool hasGongBaoSubmit;
        public bool noNavigateAboutBlank;
        /// <summary>
        /// Each channel is a repeated sibling element named channels, with no wrapping element.
        /// </summary>
        [XmlElement("channels")]
        public ChannelInfo[] channels;
        [XmlElement("accounts")]
        public InsCompAccount[] accounts;
    }

    public delegate void loginCompletedEventHandler(object sender, loginCompletedEventArgs e);
    public delegate void findloginCompletedEventHandler(object sender, findloginCompletedEventArgs e);
    public delegate void getCompAndChannelInfoCompletedEventHandler(object sender, getCompAndChannelInfoCompletedEventArgs e);

    public class CompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CompletedEventArgs(InvokeCompletedEventArgs e) : base(e.Error, e.Cancelled, e.UserState)
        {
            results = e.Results;
        }

        public T Result
        {
            get
            {
                // This throws if the call failed or was cancelled, so check Error before reading
                // Result.
                RaiseExceptionIfNecessary();
                return (T)results[0];
            }
        }
    }

    public class loginCompletedEventArgs : CompletedEventArgs<commonResponse>
    {
        internal loginCompletedEventArgs(InvokeCompletedEventArgs e) : base(e) { }
    }

    public class findloginCompletedEventArgs : CompletedEventArgs<commonResponse>
    {
        internal findloginCompletedEventArgs(InvokeCompletedEventArgs e) : base(e) { }
    }

    public class getCompAndChannelInfoCompletedEventArgs : CompletedEventArgs<compAndChannelResponse[]>
    {
        internal getCompAndChannelInfoCompletedEventArgs(InvokeCompletedEventArgs e) : base(e) { }
    }
}
