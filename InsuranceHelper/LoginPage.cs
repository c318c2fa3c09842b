using System.Collections.Generic;
using System.Linq;
using InsuranceHelper.Database;
using mshtml;

namespace InsuranceHelper
{
    /// <summary>
    /// 保险公司登录页: fills in the current insurer account, once per request (CanInput).
    /// </summary>
    public class LoginPage
    {
        public static bool CanInput = true;

        public static void Run(HTMLDocument doc)
        {
            // After one fill this stays false, so later pages are left alone until CanInput is set
            // true again.
            if (!CanInput)
                return;
            List<IHTMLInputElement> inputs = doc.getElementsByTagName("input").Cast<IHTMLInputElement>().ToList();
            int password = inputs.FindIndex(i => i.type == "password");
            if (password < 0)
                return;
            InsCompInfo comp = MyApplication.CurInsCompInfo;
            InsCompAccount account = comp.AccountInfo ?? comp.UserPwdList.FirstOrDefault();
            if (account == null)
                return;
            // The user name box is the last text input before the password box. For inputs
            // [search, user, password], that is user.
            IHTMLInputElement user = inputs.Take(password).LastOrDefault(i => i.type == "text");
            if (user != null)
                user.value = account.UserName;
            inputs[password].value = account.Password;
            // Set only after a fill. A page without a password box, or a company without accounts,
            // leaves it true.
            CanInput = false;
        }
    }
}
