namespace InsuranceHelper
{
	internal class BaoDanGetterZF
	{

		/// <summary>
		/// Commercial cover takes precedence over compulsory cover. If both numbers are empty, the
		/// template is requested with its placeholders unfilled.
		/// </summary>
		public static string getBaoDanHtml4ZF(string toubandanNo, string syxbandanno, string jqxbandanno)
		{
			string text = "http://yi.zhufengic.com/ipartner/policy/front/policyInfo?policyNo={0}&policyAppNo={1}&prodCode={2}&policyVersion=1";
			bool flag = !string.IsNullOrEmpty(syxbandanno);
			if (flag)
			{
				// The product code is four characters of the application number starting at index
				// 7, so that number needs at least 11 characters.
				text = string.Format(text, syxbandanno, toubandanNo, toubandanNo.Substring(7, 4));
			}
			else
			{
				bool flag2 = !string.IsNullOrEmpty(jqxbandanno);
				if (flag2)
				{
					text = string.Format(text, jqxbandanno, toubandanNo, toubandanNo.Substring(7, 4));
				}
			}
			return HttpUtil.WebGet(text, "utf-8");
		}
	}
}
