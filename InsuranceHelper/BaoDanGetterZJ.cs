/*
 * Fetches a GBK-encoded detail page from the given host for syxbandanno, or for jqxbandanno when
 * that is empty, and offers a certificate check that passes only error-free connections.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace InsuranceHelper
{
    internal class BaoDanGetterZJ
    {
        public static string getDetailInfo(string host, string toubandanNo, string syxbandanno, string jqxbandanno)
		{
			string url = "http://" + host + "/prpall/{0}/tbcbpg/UIPrPoEn{0}Show.jsp?BIZTYPE=POLICY&BizNo={1}&SHOWTYPE=SHOW";
			if (!string.IsNullOrEmpty(syxbandanno))
			{
				// Characters 1 to 4 of the number fill both {0} path slots, so it needs at least
				// five characters.
				url = string.Format(url, syxbandanno.Substring(1, 4), syxbandanno);
			}
			else
			{
				if (!string.IsNullOrEmpty(jqxbandanno))
				{
					url = string.Format(url, jqxbandanno.Substring(1, 4), jqxbandanno);
				}
			}
			return HttpUtil.WebGet(url, "gbk");
		}

		public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			return errors == SslPolicyErrors.None;
		}
    }

}
