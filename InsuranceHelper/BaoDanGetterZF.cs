/*
 * Fetches a policy page as UTF-8 text, filling the query with syxbandanno when present, else
 * jqxbandanno.
 */
namespace InsuranceHelper
{
	internal class BaoDanGetterZF
	{

		public static string getBaoDanHtml4ZF(string toubandanNo, string syxbandanno, string jqxbandanno)
		{
			string url = "http://yi.zhufengic.com/ipartner/policy/front/policyInfo?policyNo={0}&policyAppNo={1}&prodCode={2}&policyVersion=1";
			if (!string.IsNullOrEmpty(syxbandanno))
			{
				// The third value is characters 7 to 10 of toubandanNo, so it needs eleven or more
				// characters.
				url = string.Format(url, syxbandanno, toubandanNo, toubandanNo.Substring(7, 4));
			}
			else
			{
				if (!string.IsNullOrEmpty(jqxbandanno))
				{
					url = string.Format(url, jqxbandanno, toubandanNo, toubandanNo.Substring(7, 4));
				}
			}
			return HttpUtil.WebGet(url, "utf-8");
		}
	}
}
