// Stand-in for Internet Explorer's page loading: HTTP (with one cookie store for the process, as
// IE keeps), file: and about:blank addresses, read into an mshtml.HTMLDocument.
using System;
using System.IO;
using System.Net;
using System.Text;
using mshtml;

namespace IEStandIn
{
    public static class PageLoader
    {
        public static readonly CookieContainer Cookies = new CookieContainer();

        public static HTMLDocument Load(string url, string postData = null)
        {
            if (url == "about:blank")
                return new HTMLDocument(url, "");
            Uri uri = new Uri(url);
            if (uri.IsFile)
                return new HTMLDocument(url, File.ReadAllText(uri.LocalPath));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.CookieContainer = Cookies;
            if (postData != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(postData);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), string.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet)))
            {
                return new HTMLDocument(response.ResponseUri.ToString(), reader.ReadToEnd());
            }
        }
    }
}
