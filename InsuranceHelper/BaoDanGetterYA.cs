/*
 * Builds form-encoded POST requests to the actionservice.ai endpoint on a caller-supplied host and
 * returns whatever HttpUtil.httpPostData returns for them. Each method picks one identifier,
 * giving syxbandanno priority over jqxbandanno and using toubandanNo otherwise. It packs that
 * identifier into a CUST_DATA string and joins it with fixed form fields and a DW_DATA value held
 * in a class field. The three methods share no state beyond those DW_DATA fields, and none of them
 * calls the others.
 */
using System;
using System.Linq;
using System.Text;

namespace InsuranceHelper
{
    public partial class BaoDanGetterYA
    {
        /// <summary>
        /// Posts a getRelPlyNoForJoint call on policyQueryBizAction whose CUST_DATA carries one
        /// key, plyNo, built from whichever identifier wins the null-or-empty checks below.
        /// </summary>
        public static string getBaoDanDetailPropare(string hostaddr, string toubandanNo, string syxbandanno, string jqxbandanno)
        {
            String url = "http://" + hostaddr + "/pcis/actionservice.ai";
            Encoding utf8 = Encoding.UTF8;
            StringBuilder strbuild = new StringBuilder();
            // An empty string counts the same as null, so it falls through to the next branch. For
            // example, syxbandanno "" with jqxbandanno "B2" gives "plyNo=B2". Passing both "A1"
            // and "B2" gives "plyNo=A1", and B2 is not sent.
            if (syxbandanno != null && syxbandanno.Length > 0)
            {
                strbuild.Append("plyNo=").Append(syxbandanno);
            }
            else if (jqxbandanno != null && jqxbandanno.Length > 0)
            {
                strbuild.Append("plyNo=").Append(jqxbandanno);
            }
            else
            {
                // If toubandanNo is also null, StringBuilder.Append(null) adds nothing, so the
                // server receives "plyNo=" with an empty value.
                strbuild.Append("plyNo=").Append(toubandanNo);
            }
            // Every name and value is URL-encoded in UTF-8 separately and then joined with '=' and
            // '&'. The whole CUST_DATA string therefore travels as a single field value, with its
            // own '=' escaped rather than read as a form separator.
            string postData =     System.Web.HttpUtility.UrlEncode("ACTION_HANDLE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("perform", utf8) + "&" + 
                    System.Web.HttpUtility.UrlEncode("BEAN_HANDLE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("baseAction", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("BIZ_SYNCH_CONTINUE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("false", utf8) + "&" + 
                    System.Web.HttpUtility.UrlEncode("BIZ_SYNCH_DESC", utf8) + "=" + System.Web.HttpUtility.UrlEncode("", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("BIZ_SYNCH_LOCK", utf8) + "=" + System.Web.HttpUtility.UrlEncode("", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("BIZ_SYNCH_MODULE_CODE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("CODE_TYPE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("UTF-8", utf8) + "&" + 
                    System.Web.HttpUtility.UrlEncode("HELPCONTROLMETHOD", utf8) + "=" + System.Web.HttpUtility.UrlEncode("common", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("SCENE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("UNDEFINED", utf8) + "&" + 
                    System.Web.HttpUtility.UrlEncode("SERVICE_MOTHOD", utf8) + "=" + System.Web.HttpUtility.UrlEncode("getRelPlyNoForJoint", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("SERVICE_NAME", utf8) + "=" + System.Web.HttpUtility.UrlEncode("policyQueryBizAction", utf8) + "&" + 
                    System.Web.HttpUtility.UrlEncode("SERVICE_TYPE", utf8) + "=" + System.Web.HttpUtility.UrlEncode("ACTION_SERVIC", utf8) + "&" +
                    System.Web.HttpUtility.UrlEncode("CUST_DATA", utf8) + "=" + System.Web.HttpUtility.UrlEncode(strbuild.ToString(), utf8) + "&" + 
                    System.Web.HttpUtility.UrlEncode("DW_DATA", utf8) + "=" + System.Web.HttpUtility.UrlEncode(DW_DATA_YA_PRE, utf8);
            // Only this method passes a GB2312 Encoding object to httpPostData. The two methods
            // below pass a null string instead.
            Encoding encod = System.Text.Encoding.GetEncoding("GB2312");
            return HttpUtil.httpPostData(url, postData, encod);
        }

        /// <summary>
        /// Posts an initQuick call on quickAppDataLoadBizAction. CUST_DATA here is a
        /// '###'-separated list of key=value pairs in fixed order, and the branch taken decides
        /// which single key gets the identifier.
        /// </summary>
        public static string getBaoDanDetail4DSY(string hostaddr, string toubandanNo, string syxbandanno, string jqxbandanno)
        {
            String url = "http://" + hostaddr + "/pcis/actionservice.ai";
            Encoding utf8 = Encoding.UTF8;
            StringBuilder strbuild = new StringBuilder();
            // The same priority as in getBaoDanDetailPropare applies: a non-empty syxbandanno goes
            // into syPlyNo and a non-empty jqxbandanno into jqPlyNo. Otherwise toubandanNo goes
            // into relPlyNo.
            if (syxbandanno != null && syxbandanno.Length > 0)
            {
                // The prodNoIsOt and sy_edrNo values in this branch differ from those in the
                // jqxbandanno branch. Keep each branch's constants together when editing, because
                // they are not shared.
                strbuild.Append("scene=PLY_PRINTABLE_SCENE###prodNoIsOt=033001###dptCdeIsOt=");
                strbuild.Append("###syAppNo=");
                strbuild.Append("###jqAppNo=");
                strbuild.Append("###syPlyNo=").Append(syxbandanno);
                strbuild.Append("###jqPlyNo=");
                // These keys are always sent present but empty. The string keeps the full key list
                // in every branch, so only the values change between requests.
                strbuild.Append("###taskId=###updTm=###appFromTmpl=###appNo=###relAppNo=###isCopy=");
                strbuild.Append("###relPlyNo=");
                strbuild.Append("###subSidiary=0251010000000");
                strbuild.Append("###jq_edrNo=");
                strbuild.Append("###sy_edrNo=0");
                strbuild.Append("###renewMrk=null");
            }
            else if (jqxbandanno != null && jqxbandanno.Length > 0)
            {
                // This branch switches prodNoIsOt to 030001 and moves the "0" from sy_edrNo to
                // jq_edrNo, mirroring the first branch.
                strbuild.Append("scene=PLY_PRINTABLE_SCENE###prodNoIsOt=030001###dptCdeIsOt=");
                strbuild.Append("###syAppNo=");
                strbuild.Append("###jqAppNo=");
                strbuild.Append("###syPlyNo=");
                strbuild.Append("###jqPlyNo=").Append(jqxbandanno);
                strbuild.Append("###taskId=###updTm=###appFromTmpl=###appNo=###relAppNo=###isCopy=");
                strbuild.Append("###relPlyNo=");
                strbuild.Append("###subSidiary=0251010000000");
                strbuild.Append("###jq_edrNo=0");
                strbuild.Append("###sy_edrNo=");
                strbuild.Append("###renewMrk=null");
            }
            else
            {
                strbuild.Append("scene=PLY_PRINTABLE_SCENE###prodNoIsOt=033001###dptCdeIsOt=");
                strbuild.Append("###syAppNo=");
                strbuild.Append("###jqAppNo=");
                strbuild.Append("###syPlyNo=");
                strbuild.Append("###jqPlyNo=");
                strbuild.Append("###taskId=###updTm=###appFromTmpl=###appNo=###relAppNo=###isCopy=");
                // In the fallback, toubandanNo goes into relPlyNo with the same prodNoIsOt as the
                // syxbandanno branch, but jq_edrNo is "0" as in the jqxbandanno branch. A null
                // toubandanNo leaves relPlyNo empty.
                strbuild.Append("###relPlyNo=").Append(toubandanNo);
                strbuild.Append("###subSidiary=0251010000000");
                strbuild.Append("###jq_edrNo=0");
                strbuild.Append("###sy_edrNo=");
                strbuild.Append("###renewMrk=null");
            }
            // This request adds ADAPTER_TYPE=JSON_TYPE, sends the literal "CODE_TYPE" as the value
            // of CODE_TYPE, and uses DW_DATA_YA for DW_DATA. The order of the fields differs from
            // the first method.
            String postData = UrlEncode("ACTION_HANDLE", utf8) + "=" + UrlEncode("perform", utf8) + "&" +
                    UrlEncode("ADAPTER_TYPE", utf8) + "=" + UrlEncode("JSON_TYPE", utf8) + "&" + 
                    UrlEncode("BEAN_HANDLE", utf8) + "=" + UrlEncode("baseAction", utf8) + "&" + 
                    UrlEncode("BIZ_SYNCH_CONTINUE", utf8) + "=" + UrlEncode("false", utf8) + "&" + 
                    UrlEncode("CODE_TYPE", utf8) + "=" + UrlEncode("CODE_TYPE", utf8) + "&" + 
                    UrlEncode("CUST_DATA", utf8) + "=" + UrlEncode(strbuild.ToString(), utf8) + "&" + 
                    UrlEncode("DW_DATA", utf8) + "=" + UrlEncode(DW_DATA_YA, utf8) + "&" + 
                    UrlEncode("HELPCONTROLMETHOD", utf8) + "=" + UrlEncode("common", utf8) + "&" + 
                    UrlEncode("SCENE", utf8) + "=" + UrlEncode("UNDEFINED", utf8) + "&" + 
                    UrlEncode("SERVICE_MOTHOD", utf8) + "=" + UrlEncode("initQuick", utf8) + "&" +
                    UrlEncode("SERVICE_NAME", utf8) + "=" + UrlEncode("quickAppDataLoadBizAction", utf8) + "&" + 
                    UrlEncode("SERVICE_TYPE", utf8) + "=" + UrlEncode("ACTION_SERVIC", utf8);
            Encoding encod = System.Text.Encoding.GetEncoding("GB2312");
            // The cast to string makes the call bind to the httpPostData overload whose third
            // parameter is a string, not the Encoding overload used in getBaoDanDetailPropare.
            return HttpUtil.httpPostData(url, postData, (string)null);
        }

        /// <summary>
        /// Sends the same initQuick request as getBaoDanDetail4DSY, with three differences: the
        /// DW_DATA field is DW_DATA_DSY, prodNoIsOt is the combined value in every branch, and
        /// relPlyNo is filled in every branch.
        /// </summary>
        public static string getBaoDanDetail(string hostaddr, string toubandanNo, string syxbandanno, string jqxbandanno)
        {
            String url = "http://" + hostaddr + "/pcis/actionservice.ai";
            Encoding utf8 = Encoding.UTF8;
            StringBuilder strbuild = new StringBuilder();
            if (syxbandanno != null && syxbandanno.Length > 0)
            {
                // The prodNoIsOt value here is identical in all three branches, unlike
                // getBaoDanDetail4DSY, where it depends on which identifier was supplied.
                strbuild.Append("scene=PLY_PRINTABLE_SCENE###prodNoIsOt=033001_030001###dptCdeIsOt=");
                strbuild.Append("###syAppNo=");
                strbuild.Append("###jqAppNo=");
                strbuild.Append("###syPlyNo=").Append(syxbandanno);
                strbuild.Append("###jqPlyNo=");
                strbuild.Append("###taskId=###updTm=###appFromTmpl=###appNo=###relAppNo=###isCopy=");
                // toubandanNo is appended here even when a syxbandanno is present. Both values
                // reach the server together, and a null toubandanNo again leaves relPlyNo empty.
                strbuild.Append("###relPlyNo=").Append(toubandanNo);
                strbuild.Append("###subSidiary=0251010000000");
                strbuild.Append("###jq_edrNo=");
                strbuild.Append("###sy_edrNo=0");
                strbuild.Append("###renewMrk=null");
            }
            else if (jqxbandanno != null && jqxbandanno.Length > 0)
            {
                strbuild.Append("scene=PLY_PRINTABLE_SCENE###prodNoIsOt=033001_030001###dptCdeIsOt=");
                strbuild.Append("###syAppNo=");
                strbuild.Append("###jqAppNo=");
                strbuild.Append("###syPlyNo=");
                strbuild.Append("###jqPlyNo=").Append(jqxbandanno);
                strbuild.Append("###taskId=###updTm=###appFromTmpl=###appNo=###relAppNo=###isCopy=");
                strbuild.Append("###relPlyNo=").Append(toubandanNo);
                strbuild.Append("###subSidiary=0251010000000");
                // Only the syxbandanno branch sets sy_edrNo to "0". The jqxbandanno branch and the
                // fallback both set jq_edrNo to "0", so a request with no policy number looks like
                // the jqxbandanno case apart from its empty jqPlyNo.
                strbuild.Append("###jq_edrNo=0");
                strbuild.Append("###sy_edrNo=");
                strbuild.Append("###renewMrk=null");
            }
            else
            {
                strbuild.Append("scene=PLY_PRINTABLE_SCENE###prodNoIsOt=033001_030001###dptCdeIsOt=");
                strbuild.Append("###syAppNo=");
                strbuild.Append("###jqAppNo=");
                strbuild.Append("###syPlyNo=");
                strbuild.Append("###jqPlyNo=");
                strbuild.Append("###taskId=###updTm=###appFromTmpl=###appNo=###relAppNo=###isCopy=");
                strbuild.Append("###relPlyNo=").Append(toubandanNo);
                strbuild.Append("###subSidiary=0251010000000");
                strbuild.Append("###jq_edrNo=0");
                strbuild.Append("###sy_edrNo=");
                strbuild.Append("###renewMrk=null");
            }
            // Apart from DW_DATA_DSY replacing DW_DATA_YA, this field list and its order match
            // getBaoDanDetail4DSY exactly. A change to one list usually needs the same change in
            // the other.
            String postData = UrlEncode("ACTION_HANDLE", utf8) + "=" + UrlEncode("perform", utf8) + "&" +
                    UrlEncode("ADAPTER_TYPE", utf8) + "=" + UrlEncode("JSON_TYPE", utf8) + "&" +
                    UrlEncode("BEAN_HANDLE", utf8) + "=" + UrlEncode("baseAction", utf8) + "&" +
                    UrlEncode("BIZ_SYNCH_CONTINUE", utf8) + "=" + UrlEncode("false", utf8) + "&" +
                    UrlEncode("CODE_TYPE", utf8) + "=" + UrlEncode("CODE_TYPE", utf8) + "&" +
                    UrlEncode("CUST_DATA", utf8) + "=" + UrlEncode(strbuild.ToString(), utf8) + "&" +
                    UrlEncode("DW_DATA", utf8) + "=" + UrlEncode(DW_DATA_DSY, utf8) + "&" +
                    UrlEncode("HELPCONTROLMETHOD", utf8) + "=" + UrlEncode("common", utf8) + "&" +
                    UrlEncode("SCENE", utf8) + "=" + UrlEncode("UNDEFINED", utf8) + "&" +
                    UrlEncode("SERVICE_MOTHOD", utf8) + "=" + UrlEncode("initQuick", utf8) + "&" +
                    UrlEncode("SERVICE_NAME", utf8) + "=" + UrlEncode("quickAppDataLoadBizAction", utf8) + "&" +
                    UrlEncode("SERVICE_TYPE", utf8) + "=" + UrlEncode("ACTION_SERVIC", utf8);
            Encoding encod = System.Text.Encoding.GetEncoding("GB2312");
            // As in getBaoDanDetail4DSY, the string-typed null selects the string overload, so the
            // GB2312 Encoding created above is never passed on.
            return HttpUtil.httpPostData(url, postData, (string)null);
        }

    }


}
