using System.Runtime.InteropServices;
using System.Text;

namespace InsuranceHelper
{
    public class HttpUtil
    {
        /// <summary>
        /// This flag makes HttpOnly cookies part of the result too, which page script cannot read.
        /// </summary>
        private const int INTERNET_COOKIE_HTTPONLY = 0x2000;

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string url, string cookieName, StringBuilder cookieData, ref int size, int flags, System.IntPtr reserved);

        /// <summary>
        /// 浏览器为该网址保存的 cookie (空: 没有)
        /// </summary>
        public static string getCookie(string url)
        {
            // The buffer holds 4096 characters. A longer cookie makes the call fail, and then
            // empty is returned, as for no cookie.
            int size = 4096;
            StringBuilder cookie = new StringBuilder(size);
            if (!InternetGetCookieEx(url, null, cookie, ref size, INTERNET_COOKIE_HTTPONLY, System.IntPtr.Zero))
                return "";
            return cookie.ToString();
        }
    }
}
