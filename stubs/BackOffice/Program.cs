// Stand-in for the company back-office web service (a JAX-WS service, CompClientServiceImplService)
// and for an insurer's portal. Not the real server: a small console program for runs and tests.
//
//   mono BackOffice.exe [port] [recordsFolder]      (default 8090, ./records)
//
// SOAP 1.1, document/literal wrapped, on http://127.0.0.1:<port>/insurance/webservice/comp.
// Companies, users (password, bound hardware ids), insurers with channels, accounts and fee rules
// come from backoffice-data.json beside the program. Every upload, binding, account update, quote
// and vote is appended to a file in the records folder; bindings are read back at start.
// The insurer portal: /portal/login.html (user and password of an insurer account) and
// /portal/policy.html (the data file's policies, after login).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ns = "http://webservice.insurance.example/";
        static JObject data;
        static string records;

        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8090";
            records = Path.GetFullPath(args.Length > 1 ? args[1] : "records");
            Directory.CreateDirectory(records);
            data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backoffice-data.json")));
            string bindings = Path.Combine(records, "bindings.log");
            if (File.Exists(bindings))
            {
                foreach (string line in File.ReadAllLines(bindings))
                {
                    JObject b = JObject.Parse(line.Substring(line.IndexOf('{')));
                    JObject user = findUser((string)b["compCode"], (string)b["userName"]);
                    if (user != null) ((JArray)user["hardwareIds"]).Add((string)b["hdid"]);
                }
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("back office on http://127.0.0.1:" + port + "/insurance/webservice/comp, records in " + records);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    string path = ctx.Request.Url.AbsolutePath;
                    if (path.StartsWith("/portal/"))
                        portal(ctx, path);
                    else if (path == "/insurance/webservice/comp" && ctx.Request.HttpMethod == "POST")
                        soap(ctx);
                    else
                        reply(ctx, 404, "text/plain", "not found");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    try { reply(ctx, 500, "text/plain", ex.Message); } catch { }
                }
            }
        }

        static void soap(HttpListenerContext ctx)
        {
            XElement op = XDocument.Load(ctx.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
            Func<int, string> arg = i => (string)op.Elements().FirstOrDefault(e => e.Name.LocalName == "arg" + i) ?? "";
            string name = op.Name.LocalName;
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + name);
            object[] result;
            switch (name)
            {
                case "login":
                    result = new object[] { login(arg(0), arg(1), arg(2), null) };
                    break;
                case "findlogin":
                    result = new object[] { login(arg(0), arg(1), arg(2), arg(3)) };
                    break;
                case "getCompAndChannelInfo":
                    result = compAndChannelInfo(arg(0), arg(1), "http://" + ctx.Request.Url.Authority);
                    break;
                case "updateAccountInfo":
                    result = new object[] { updateAccount(arg(6), arg(1), arg(2), arg(3), arg(4), arg(5)) };
                    if ((bool)result[0]) record("accounts", new JObject { ["manId"] = arg(0), ["compCode"] = arg(6), ["AccountID"] = arg(1), ["AccountName"] = arg(2), ["UserName"] = arg(3), ["MacAddress"] = arg(5), ["cookie"] = arg(7) });
                    break;
                case "saveQuoteInfo":
                    record("quotes", new JObject { ["compCode"] = arg(0), ["clientCode"] = arg(1), ["manId"] = arg(2), ["json"] = arg(3) });
                    result = new object[] { findCompany(arg(0)) != null };
                    break;
                case "saveVoteInfo":
                    record("votes", new JObject { ["compCode"] = arg(0), ["manId"] = arg(1), ["json"] = arg(2) });
                    result = new object[] { findCompany(arg(0)) != null };
                    break;
                case "uploadBaoDanInfo":
                    result = new object[] { upload(arg(0), arg(1), arg(2)) };
                    break;
                case "bindHardware":
                    result = new object[] { bind(arg(0), arg(1), arg(2)) };
                    break;
                case "getInsFeeRules":
                    JToken insurer = findCompany(arg(0))?["insurers"].FirstOrDefault(i => (string)i["clientCode"] == arg(1));
                    result = new object[] { insurer == null ? response(0, "没有该保险公司", null) : response(1, "", insurer["feeRules"].ToString(Formatting.None)) };
                    break;
                default:
                    XElement fault = new XElement("faultstring", "Cannot find dispatch method for " + name);
                    reply(ctx, 500, "text/xml; charset=utf-8", new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                        new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), fault)))).ToString());
                    return;
            }
            XElement body = new XElement(Ns + (name + "Response"), new XAttribute(XNamespace.Xmlns + "ns2", Ns),
                result.Select(r => r is bool ? new XElement("return", (bool)r ? "true" : "false") : toXml("return", (JToken)r)));
            reply(ctx, 200, "text/xml; charset=utf-8", new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body))).ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// commonResponse: reposecode 1 ok (data: the user's ManInfo), -1 machine not bound to the user, 0 failed.
        /// </summary>
        static JObject login(string compCode, string userName, string password, string hdid)
        {
            if (findCompany(compCode) == null)
                return response(0, "公司代码不存在", null);
            JObject user = findUser(compCode, userName);
            if (user == null || (string)user["password"] != password)
                return response(0, "用户名或密码错误", null);
            if (hdid != null && !user["hardwareIds"].Any(h => (string)h == hdid))
                return response(-1, "该用户未绑定本机", null);
            JObject man = new JObject { ["manId"] = user["manId"], ["manNo"] = user["manNo"], ["name"] = user["name"], ["deptId"] = user["deptId"] };
            return response(1, "登录成功", man.ToString(Formatting.None));
        }

        static object[] compAndChannelInfo(string manId, string compCode, string baseUrl)
        {
            JObject company = findCompany(compCode);
            JToken user = company?["users"].FirstOrDefault(u => (string)u["manId"] == manId);
            if (user == null)
                return new object[0];
            return company["insurers"].Where(i => user["insurers"].Any(c => (string)c == (string)i["clientCode"])).Select(i =>
            {
                JObject comp = (JObject)i.DeepClone();
                comp.Remove("feeRules");
                foreach (JToken channel in comp["channels"])
                    channel["CompUrl"] = baseUrl + (string)channel["CompUrl"];
                return (object)comp;
            }).ToArray();
        }

        static bool updateAccount(string compCode, string accountId, string accountName, string userName, string password, string macAddress)
        {
            JToken account = findCompany(compCode)?["insurers"].SelectMany(i => i["accounts"]).FirstOrDefault(a => (string)a["AccountID"] == accountId);
            if (account == null)
                return false;
            account["AccountName"] = accountName;
            account["UserName"] = userName;
            account["Password"] = password;
            account["MacAddress"] = macAddress;
            return true;
        }

        static JObject upload(string compCode, string json, string html)
        {
            JObject info;
            try { info = JObject.Parse(json); }
            catch (JsonException) { return response(0, "数据格式错误", null); }
            JObject company = findCompany(compCode);
            if (company == null || !company["users"].Any(u => (string)u["manId"] == (string)info["userId"]))
                return response(0, "用户不存在", null);
            record("uploads", new JObject { ["compCode"] = compCode, ["info"] = info, ["html"] = html });
            return response(1, "上传成功", null);
        }

        static JObject bind(string compCode, string userName, string hdid)
        {
            JObject user = findUser(compCode, userName);
            if (user == null || string.IsNullOrEmpty(hdid))
                return response(0, "用户不存在", null);
            ((JArray)user["hardwareIds"]).Add(hdid);
            record("bindings", new JObject { ["compCode"] = compCode, ["userName"] = userName, ["hdid"] = hdid });
            return response(1, "绑定成功", null);
        }

        static JObject findCompany(string compCode)
        {
            return (JObject)data["companies"].FirstOrDefault(c => (string)c["compCode"] == compCode);
        }

        static JObject findUser(string compCode, string userName)
        {
            return (JObject)findCompany(compCode)?["users"].FirstOrDefault(u => (string)u["userName"] == userName);
        }

        static JObject response(int code, string message, string json)
        {
            return new JObject { ["reposecode"] = code, ["message"] = message, ["data"] = json };
        }

        static void record(string file, JObject entry)
        {
            File.AppendAllText(Path.Combine(records, file + ".log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + entry.ToString(Formatting.None) + Environment.NewLine);
        }

        /// <summary>
        /// JSON to the service's XML: a property is an element, an array repeats its element.
        /// </summary>
        static XElement toXml(string name, JToken token)
        {
            if (token is JObject)
                return new XElement(name, ((JObject)token).Properties().Where(p => p.Value.Type != JTokenType.Null)
                    .SelectMany(p => p.Value is JArray ? p.Value.Select(v => toXml(p.Name, v)) : new[] { toXml(p.Name, p.Value) }));
            return new XElement(name, token.Type == JTokenType.Boolean ? ((bool)token ? "true" : "false") : (string)token);
        }

        static void portal(HttpListenerContext ctx, string path)
        {
            Cookie session = ctx.Request.Cookies["portal_session"];
            if (path == "/portal/login" && ctx.Request.HttpMethod == "POST")
            {
                string form = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var fields = form.Split('&').Select(f => f.Split('=')).ToDictionary(f => WebUtility.UrlDecode(f[0]), f => f.Length > 1 ? WebUtility.UrlDecode(f[1]) : "");
                bool ok = data["companies"].SelectMany(c => c["insurers"]).SelectMany(i => i["accounts"])
                    .Any(a => (string)a["UserName"] == fields["username"] && (string)a["Password"] == fields["password"]);
                if (ok)
                    ctx.Response.AppendCookie(new Cookie("portal_session", fields["username"], "/"));
                redirect(ctx, ok ? "/portal/policy.html" : "/portal/login.html?error=1");
            }
            else if (path == "/portal/login.html")
            {
                string error = ctx.Request.QueryString["error"] != null ? "<p id=\"error\">用户名或密码错误</p>" : "";
                reply(ctx, 200, "text/html; charset=utf-8", page("保险公司业务系统 - 登录", error +
                    "<form method=\"post\" action=\"/portal/login\">用户名 <input type=\"text\" id=\"username\" name=\"username\"/><br/>" +
                    "密码 <input type=\"password\" id=\"password\" name=\"password\"/><br/><input type=\"submit\" value=\"登录\"/></form>"));
            }
            else if (path == "/portal/policy.html" && session != null)
            {
                string rows = string.Concat(data["policies"].Select(p => "<tr><td class=\"tbdNo\">" + WebUtility.HtmlEncode((string)p["tbdNo"]) + "</td><td class=\"bdNo\">" +
                    WebUtility.HtmlEncode((string)p["bdNo"]) + "</td><td class=\"insType\">" + WebUtility.HtmlEncode((string)p["insType"]) + "</td></tr>"));
                reply(ctx, 200, "text/html; charset=utf-8", page("保单查询", "<p>当前用户: " + WebUtility.HtmlEncode(session.Value) + "</p>" +
                    "<table id=\"policies\"><tr><th>投保单号</th><th>保单号</th><th>险种</th></tr>" + rows + "</table>" +
                    "<a href=\"/portal/policy.html\" target=\"_blank\">在新窗口打开</a>"));
            }
            else if (path == "/portal/policy.html")
                redirect(ctx, "/portal/login.html");
            else
                reply(ctx, 404, "text/plain", "not found");
        }

        static string page(string title, string body)
        {
            return "<html><head><meta charset=\"utf-8\"/><title>" + title + "</title></head><body><h1>" + title + "</h1>" + body + "</body></html>";
        }

        static void redirect(HttpListenerContext ctx, string location)
        {
            ctx.Response.Redirect(location);
            ctx.Response.Close();
        }

        static void reply(HttpListenerContext ctx, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
