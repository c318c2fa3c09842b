/*
 * Routes a request for proposal details to the handler for the insurer selected in MyApplication,
 * and returns that handler's string. getBaodanWebData picks a branch from the company's client
 * code. Each branch then uses the DataFlags value, and sometimes which of the static proposal,
 * commercial and compulsory numbers are set, to decide between calling an external fetcher and
 * reading markup from the open HTMLDocument. Fetchers that need a host get it from
 * getCurCompanyHostAddr, which cuts the host out of the page url. The shared numbers are read at
 * call time, so they must describe the current proposal before this entry point is called. Most
 * branches turn failures into empty text, while a few return the error message or show a dialog
 * instead.
 */
using System;
using System.Linq;


using System.ServiceModel.Channels;
using System.ServiceModel;
using InsuranceHelper.Util.Constant;
using InsuranceHelper.Util.HttpMethod;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using mshtml;
namespace InsuranceHelper
{
    /// <summary>
    /// Entry point for reading proposal details from the insurer portal open in the browser. Each
    /// insurer branch reads the current proposal, commercial and compulsory numbers from
    /// MyApplication. Every path returns a string and never null: markup, structured data, an error
    /// text or empty.
    /// </summary>
    class BaoDanGetter
    {
        /// <summary>
        /// Callers must check for empty. Empty is returned for an unknown client code, for a type
        /// the insurer branch does not handle, and by most branches when their fetch fails.
        /// </summary>
        public static string getBaodanWebData(DataFlags type, HTMLDocument doc)
        {
            // The url is read before any other check, so a null document throws here before the
            // client code is looked at. Branches that need only a host get this string instead of
            // the document.
            string url = doc.url;
            // Without a selected company, "ya" is the default. A selected company with a null or
            // empty code returns empty instead.
            string clientCode = "ya";
            if (MyApplication.CurCompInfo != null)
            {
                clientCode = MyApplication.CurCompInfo.ClientCode;
            }
            if (clientCode == null || clientCode.Length <= 0)
            {
                return string.Empty;
            }
            // The code is matched exactly and case-sensitively. A new insurer needs a case here,
            // or it falls through to the empty result below.
            switch (clientCode)
            {
                // Only branches that receive the whole document read the open page itself.
                // Branches given just the url always call a fetcher or return empty, so moving an
                // insurer between the two kinds changes what it can return with no numbers set.
                case "zbtf":
                    // Example: with code "zbtf" and type DATA_TYPE_HTML, this returns empty
                    // without any fetch, because that branch answers only data requests.
                    return BaoDanGetter.getBdDataForZBTF(type, url);
                case "gsc":
                    return BaoDanGetter.getBdDataForGSC(type, doc);
                case "ht":
                    return BaoDanGetter.getBdDataForHT(type, doc);
                case "yd":
                    return BaoDanGetter.getBdDataForYD(type, doc);
                case "ya":
                    return BaoDanGetter.getBdDataForYA(type, url);
                case "dd":
                    return BaoDanGetter.getBdDataForDD(type, doc);
                case "zy":
                    return BaoDanGetter.getBdDataForZY(type, doc);
                case "zj":
                    return BaoDanGetter.getBdDataForZJ(type, doc);
                case "zhlh":
                    return BaoDanGetter.getBdDataForZHLH(type, url);
                case "yc":
                    return BaoDanGetter.getBdDataForYC(type, url);
                // This is the one branch given neither url nor document. Its fetcher works from
                // the three numbers alone, so the page the browser shows has no effect on the
                // result.
                case "jt":
                    return BaoDanGetter.getBdDataForJT(type);
                case "ha":
                    return BaoDanGetter.getBdDataForHA(type, doc);
                case "astp":
                    return BaoDanGetter.getBdDataForASTP(type, doc);
                case "tp":
                    return BaoDanGetter.getBdDataForTP(type, doc);
                case "pa":
                    return BaoDanGetter.getBdDataForPA(type, doc);
                // This insurer has two portals. Pages served from issue.cpic.com.cn go to the data
                // fetcher, which only answers DATA_TYPE_DATA. Any other page has its frames read,
                // which only answers DATA_TYPE_HTML.
                case "tpy":
                    // The match is a plain substring test on the whole url, so the text may sit in
                    // the host, the path or the query and still select the data fetcher.
                    if (url.Contains("issue.cpic.com.cn"))
                    {
                        return BaoDanGetter.getBdDataForTPY2(type, url);
                    }
                    return BaoDanGetter.getBdDataForTPY(type, doc);
                // This code is recognised but never yields anything.
                case "hndd":
                    return string.Empty;
                case "ma":
                    return BaoDanGetter.getBdDataForMA(type, url);
                case "yg":
                    return BaoDanGetter.getBdDataForYG(type, doc);
                case "xd":
                    return BaoDanGetter.getBdDataForXD(type, url);
                case "bh":
                    return BaoDanGetter.getBdDataForBH(type, doc);
                case "ts":
                    return BaoDanGetter.getBdDataForTS(type, url);
                case "am":
                    return BaoDanGetter.getBdDataForAM(type, doc);
                case "xa":
                    return BaoDanGetter.getBdDataForXA(type, doc);
                // This code is routed to the number-based fetcher, not to the frame reader
                // getBdDataForLB.
                case "lb":
                    return BaoDanGetter.getBdDataForLB_New(type, url);
                case "hh":
                    return BaoDanGetter.getBdDataForHH(type, url);
                case "ca":
                    return BaoDanGetter.getBdDataForCA(type, url);
                case "ah":
                    return BaoDanGetter.getBdDataForAH(type, doc);
                case "ct":
                    return BaoDanGetter.getBdDataForCT(type, url);
                case "fdcx":
                    return BaoDanGetter.getBdDataForFDCX(type, url);
                case "db":
                    return BaoDanGetter.getBdDataForDB(type, url);
                case "ta":
                    return BaoDanGetter.getBdDataForTA(type, url);
                case "zc":
                    return BaoDanGetter.getBdDataForZC(type, url);
                case "dh":
                    return BaoDanGetter.getBdDataForDH(type, doc);
                case "gt":
                    return BaoDanGetter.getBdDataForGT(type, url);
                case "gy":
                    return BaoDanGetter.getBdDataForGY(type, url);
                case "zm":
                    return BaoDanGetter.getBdDataForZM(type, url);
                case "ac":
                    return BaoDanGetter.getBdDataForAC(type, url);
                case "ab":
                    return BaoDanGetter.getBdDataForAB(type, url);
                case "cj":
                    return BaoDanGetter.getBdDataForCJ(type, url);
                case "zlcx":
                    return BaoDanGetter.getBdDataForZL(type, url);
                case "zf":
                    return BaoDanGetter.getBdDataForZF(type, url);
                case "hn":
                    return BaoDanGetter.getBdDataForHN(type, url);
            }
            // Reached only for a code with no case label. Every listed code returns inside the
            // switch, so nothing falls through from one insurer to another.
            return string.Empty;
        }

        /// <summary>
        /// With a proposal number, the fetcher is used. HTML requests get markup, and any other
        /// type gets data. Without a proposal number, the page is read directly whatever type was
        /// asked for.
        /// </summary>
        private static string getBdDataForTP(DataFlags type, HTMLDocument doc)
        {
            string result;
            try
            {
                // Reading Length on a null number throws. Because this is inside the try, such a
                // throw ends in the dialog and message below instead of reaching the caller.
                if (MyApplication.curTouBaoDanNo.Length > 0)
                {
                    if (DataFlags.DATA_TYPE_HTML.Equals(type))
                    {
                        // Only the proposal number was checked, so the commercial and compulsory
                        // numbers are passed on even when they are empty strings.
                        result = BaoDanGetterTP.GetHtmlInfo(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                        return result;
                    }
                    result = BaoDanGetterTP.GetDate(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                else
                {
                    // GetHtmlForTP is given the document itself, so this path does not touch the
                    // url or the host helper.
                    result = PageHtmlGetter.GetHtmlForTP(doc);
                    return result;
                }
            }
            catch (Exception ex)
            {
                // The dialog blocks until the user closes it, and then the message becomes the
                // result. The caller receives error text rather than empty, so an empty check
                // alone cannot tell a failure here from markup.
                MessageBox.Show(ex.Message, "提示");
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The fetcher is used when either the commercial or the compulsory number is set. A
        /// proposal number alone is not enough. Otherwise the open page is read. Only HTML is
        /// supported.
        /// </summary>
        private static string getBdDataForGSC(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                // Nothing in this method catches. An exception from reading the numbers, from
                // getCurCompanyHostAddr or from either reader reaches the caller of
                // getBaodanWebData.
                if (MyApplication.curSybaodanNo.Length > 0 || MyApplication.curJqxbandanNo.Length > 0)
                {
                    return BaoDanGetterGSC.getBaoDanHtml4GSC(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                }
                return PageHtmlGetter.GetHtmlForGSC(doc);
            }
            // Any type other than HTML returns empty, even when the commercial or compulsory
            // number is set.
            return string.Empty;
        }

        /// <summary>
        /// Reads the markup of the page's frames. Non-HTML requests return empty.
        /// </summary>
        private static string getBdDataForDD(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                // GetHtmlFromFrames serves the dd, ht, zy, am, xa and ah branches directly and is
                // the fallback for yd, zj, yg and bh, so a change to it affects all of them at
                // once.
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same rule as GSC: the fetcher runs only if a commercial or compulsory number exists,
        /// else the frames are read.
        /// </summary>
        private static string getBdDataForYD(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                // The proposal number is passed to the fetcher but plays no part in the choice.
                // With both other numbers empty, the frames are read even when a proposal number
                // exists.
                if (MyApplication.curSybaodanNo.Length > 0 || MyApplication.curJqxbandanNo.Length > 0)
                {
                    return BaoDanGetterYD.getBaoDanHtml4YD(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                }
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads only the page's frames for HTML. No number from MyApplication is consulted, so the
        /// result depends only on what the browser currently shows. Exceptions from the reader are
        /// not caught here.
        /// </summary>
        private static string getBdDataForHT(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same effect as the dd and ht branches: HTML comes from the frames, every other type gets
        /// empty, and no number or host is used.
        /// </summary>
        private static string getBdDataForZY(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same rule as GSC: the fetcher runs only if a commercial or compulsory number exists,
        /// else the frames are read.
        /// </summary>
        private static string getBdDataForZJ(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                if (MyApplication.curSybaodanNo.Length > 0 || MyApplication.curJqxbandanNo.Length > 0)
                {
                    // The fetcher result is returned as is, with no emptiness check, so an empty
                    // reply from the portal reaches the caller as empty.
                    return BaoDanGetterZJ.getDetailInfo(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                }
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// This fetcher takes no host, so the open page's url is not needed. Failures are written
        /// to the console and yield empty.
        /// </summary>
        private static string getBdDataForJT(DataFlags type)
        {
            // Only HTML triggers the fetch. DATA_TYPE_DATA and any other type return empty without
            // calling the fetcher.
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4JT(MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    // Only the stack trace is printed, not the message, and the caller receives
                    // empty. A failure therefore looks the same to the caller as a portal that
                    // returned nothing.
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// For HTML the fetcher is always called, whether the numbers are set or empty. The
        /// document is used only for its url, from which the host is derived.
        /// </summary>
        private static string getBdDataForASTP(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // getCurCompanyHostAddr runs inside the try, so any exception it raises while
                    // slicing the url also ends as an empty result here.
                    result = BaoDanProcess.getBaoDanHtml4ASTP(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// With a commercial or compulsory number, only HTML is produced. A DATA request then
        /// reaches the empty return at the end. The proposal number is read but not passed to the
        /// fetcher.
        /// </summary>
        private static string getBdDataForPA(DataFlags type, HTMLDocument doc)
        {
            try
            {
                // The numbers are checked before the type. With both numbers empty, the open page
                // is read for any requested type, DATA included.
                if (MyApplication.curJqxbandanNo.Length > 0 || MyApplication.curSybaodanNo.Length > 0)
                {
                    if (DataFlags.DATA_TYPE_HTML.Equals(type))
                    {
                        string curTouBaoDanNo = MyApplication.curTouBaoDanNo;
                        string curSybaodanNo = MyApplication.curSybaodanNo;
                        string curJqxbandanNo = MyApplication.curJqxbandanNo;
                        // No host is derived on this path, so the page url plays no part in what
                        // the fetcher is asked for.
                        return BaoDanGetterPA.getBaoDanHtml(curSybaodanNo, curJqxbandanNo);
                    }
                }
                else
                {
                    return PageHtmlGetter.GetHtmlForPA(doc);
                }
            }
            catch (Exception ex)
            {
                // The error is returned as text with a fixed prefix rather than as empty, so
                // callers see the message in place of markup and nothing is logged.
                return "请求异常:" + ex.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Only DATA_TYPE_DATA reaches the fetcher. HTML and every other type return empty.
        /// </summary>
        private static string getBdDataForZBTF(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type) || !DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                return string.Empty;
            }
            string result = string.Empty;
            try
            {
                // The host and all three numbers go to the detail fetcher, and its reply is
                // returned unchanged. No number is checked first, so empty numbers are passed on
                // as they are.
                result = BaoDanProcess.getBaoDanDetail4ZBTF(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                result = "";
                return result;
            }
        }

        /// <summary>
        /// HTML and DATA each have their own fetcher and their own failure handling. Other types
        /// return empty.
        /// </summary>
        private static string getBdDataForYA(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // Because "ya" is also the code used when no company is selected, this fetch
                    // is the one that runs for such calls.
                    result = BaoDanProcess.getBaoDanHtml4YA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            // Reached only by non-HTML types. A value that is neither HTML nor DATA_TYPE_DATA
            // falls past both blocks to the empty return.
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4YA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.StackTrace);
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A proposal number moves the work to the fetcher, where the type decides HTML or data.
        /// Without one, only HTML is served, as the outer markup of the page's root element.
        /// </summary>
        private static string getBdDataForHA(DataFlags type, HTMLDocument doc)
        {
            // This check comes before the type check. With a proposal number set, even an HTML
            // request skips the page read and is left to getBdDataForHA_.
            if (MyApplication.curTouBaoDanNo.Length > 0)
            {
                string curTouBaoDanNo = MyApplication.curTouBaoDanNo;
                string curSybaodanNo = MyApplication.curSybaodanNo;
                string curJqxbandanNo = MyApplication.curJqxbandanNo;
                return BaoDanGetter.getBdDataForHA_(type, doc.url);
            }
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                // The parent of body is the root element, so its outerHTML is the top document's
                // whole markup, without the contents of any frame documents. Nothing here catches,
                // so a document without a body throws to the caller.
                return doc.body.parentElement.outerHTML;
            }
            return string.Empty;
        }

        /// <summary>
        /// Failures are logged with an insurer-specific tag and yield empty.
        /// </summary>
        private static string getBdDataForHA_(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // No host is passed. This fetcher, like its data counterpart below, works from
                    // the three numbers alone.
                    result = BaoDanProcess.getBaoDanHtml4HA(MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    // Only the message goes to the log file, under a tag that separates HTML
                    // failures from data failures. The caller still gets empty.
                    LogClass.WriteLogFile(ex.Message, "华安html异常");
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4HA(MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    LogClass.WriteLogFile(ex2.Message, "华安data异常");
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same HTML/DATA split as YA. Failures are logged to file rather than the console.
        /// </summary>
        private static string getBdDataForYC(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // The host is cut from the url given to this branch, which getBaodanWebData
                    // read from the open document.
                    result = BaoDanProcess.getBaoDanHtml4YC(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    LogClass.WriteLogFile(ex.Message, "永诚html异常");
                    result = "";
                    return result;
                }
            }
            // Same structure as the HTML block. The log tag differs so that the two kinds of
            // failure can be told apart in the file.
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4YC(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    LogClass.WriteLogFile(ex2.Message, "永诚data异常");
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same HTML/DATA split as YA. Failures are logged to file rather than the console.
        /// </summary>
        private static string getBdDataForZHLH(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // Each fetch has its own try, so an HTML failure is logged and returned as
                    // empty without the data fetcher ever being tried.
                    result = BaoDanProcess.getBaoDanHtml4ZHLH(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    LogClass.WriteLogFile(ex.Message, "中华html异常");
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4ZHLH(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    LogClass.WriteLogFile(ex2.Message, "中华data异常");
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the open page for the portal not served from issue.cpic.com.cn. Only HTML is
        /// supported.
        /// </summary>
        private static string getBdDataForTPY(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                // Unlike the frame reader shared by other insurers, this reader receives the whole
                // document. No MyApplication number is read on this path.
                return PageHtmlGetter.GetHtmlForTPY(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Every type other than HTML goes to the detail fetcher, not just DATA_TYPE_DATA.
        /// </summary>
        private static string getBdDataForMA(DataFlags type, string url)
        {
            string result = string.Empty;
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4MA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            // Nothing filters the type before this point. Example: a DataFlags value other than
            // HTML or DATA_TYPE_DATA still triggers a detail fetch here, while in the YA branch it
            // would return empty.
            try
            {
                result = BaoDanProcess.getBaoDanDetail4MA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                return result;
            }
            catch (Exception ex2)
            {
                Console.WriteLine(ex2.StackTrace);
                result = "";
                return result;
            }
        }

        /// <summary>
        /// Same rule as GSC: the fetcher runs only if a commercial or compulsory number exists,
        /// else the frames are read.
        /// </summary>
        private static string getBdDataForYG(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                if (MyApplication.curSybaodanNo.Length > 0 || MyApplication.curJqxbandanNo.Length > 0)
                {
                    // The proposal number is passed on but does not affect the choice. Only the
                    // commercial and compulsory numbers decide between the fetcher and the frames.
                    return BaoDanGetterYG.getDetailInfo(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                }
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// HTML only. DATA and any other type return empty without a fetch, and a fetch failure
        /// prints the stack trace and gives empty.
        /// </summary>
        private static string getBdDataForXD(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4XD(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same shape as PA. The fetcher runs only for HTML with a commercial or compulsory number.
        /// Errors are returned as prefixed text.
        /// </summary>
        private static string getBdDataForBH(DataFlags type, HTMLDocument doc)
        {
            try
            {
                // As in PA, the numbers are checked before the type. With both numbers empty, the
                // frames are read for any requested type.
                if (MyApplication.curJqxbandanNo.Length > 0 || MyApplication.curSybaodanNo.Length > 0)
                {
                    if (DataFlags.DATA_TYPE_HTML.Equals(type))
                    {
                        // Unlike the PA fetcher, this one also receives the host from the page url
                        // and the proposal number.
                        return BaoDanGetterBH.getBaoDanHtml4BH(BaoDanGetter.getCurCompanyHostAddr(doc.url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    }
                }
                else
                {
                    return PageHtmlGetter.GetHtmlFromFrames(doc);
                }
            }
            catch (Exception ex)
            {
                return "请求异常:" + ex.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Only DATA_TYPE_DATA is served. Everything else returns empty.
        /// </summary>
        private static string getBdDataForTS(DataFlags type, string url)
        {
            // The nested tests let only DATA_TYPE_DATA through: HTML fails the outer test, and any
            // other value fails the inner one.
            if (!DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                if (DataFlags.DATA_TYPE_DATA.Equals(type))
                {
                    string result = string.Empty;
                    try
                    {
                        result = BaoDanProcess.getBaoDanDetail4TS(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                        return result;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.StackTrace);
                        result = "";
                        return result;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the frames for HTML. No numbers or host are used, and the reader's exceptions are
        /// not caught here.
        /// </summary>
        private static string getBdDataForAM(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same frame read as the am branch, with the same empty result for every non-HTML type.
        /// </summary>
        private static string getBdDataForXA(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        private static string getBdDataForLB(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Only DATA_TYPE_DATA is served. The fetcher takes no host, so the host computed below is
        /// not used. A failure returns the exception message instead of empty.
        /// </summary>
        private static string getBdDataForLB_New(DataFlags type, string url)
        {
            if (!DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                if (DataFlags.DATA_TYPE_DATA.Equals(type))
                {
                    string result = string.Empty;
                    try
                    {
                        string curTouBaoDanNo = MyApplication.curTouBaoDanNo;
                        string curSybaodanNo = MyApplication.curSybaodanNo;
                        string curJqxbandanNo = MyApplication.curJqxbandanNo;
                        string curCompanyHostAddr = BaoDanGetter.getCurCompanyHostAddr(url);
                        result = BaoDanGetterLB.getBaoDanDetail4LB(curTouBaoDanNo, curSybaodanNo, curJqxbandanNo);
                        return result;
                    }
                    catch (Exception ex)
                    {
                        // No log or console output is written for this failure, so the message
                        // text is the only trace the caller gets.
                        result = ex.Message;
                        return result;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Two independent fetch paths keyed on type, each with its own try. Any type other than
        /// HTML or DATA_TYPE_DATA returns empty without a fetch.
        /// </summary>
        private static string getBdDataForHH(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4HH(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4HH(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.StackTrace);
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same HTML/DATA split as HH. The host is derived again inside each block, so a url that
        /// cannot be sliced fails separately in each path and gives empty.
        /// </summary>
        private static string getBdDataForCA(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4CA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4CA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.StackTrace);
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Frame read for HTML only. The result depends on the page shown, not on the proposal
        /// numbers.
        /// </summary>
        private static string getBdDataForAH(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                return PageHtmlGetter.GetHtmlFromFrames(doc);
            }
            return string.Empty;
        }

        /// <summary>
        /// HTML only, through the shared fetcher class. Failures print a stack trace and give
        /// empty.
        /// </summary>
        private static string getBdDataForCT(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4CT(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// HTML only. DATA requests return empty without contacting the portal.
        /// </summary>
        private static string getBdDataForFDCX(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4FDCX(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// HTML only. A fetch failure prints a stack trace and gives empty, just like an empty
        /// reply.
        /// </summary>
        private static string getBdDataForDB(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4DB(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// HTML only. Other types return empty without a fetch.
        /// </summary>
        private static string getBdDataForTA(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4TA(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// HTML only. The host comes from the page url, and all three numbers are passed as they
        /// stand.
        /// </summary>
        private static string getBdDataForZC(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4ZC(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The frame count selects the fetcher. Fewer than two frames uses the _New variant, and
        /// two or more uses the older one. Failures return the exception message.
        /// </summary>
        private static string getBdDataForDH(DataFlags type, HTMLDocument doc)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    string curTouBaoDanNo = MyApplication.curTouBaoDanNo;
                    string curSybaodanNo = MyApplication.curSybaodanNo;
                    string curJqxbandanNo = MyApplication.curJqxbandanNo;
                    // The host is computed before the frame check. A url that cannot be sliced
                    // therefore fails before either fetcher is chosen and comes back as the
                    // exception message.
                    string curCompanyHostAddr = BaoDanGetter.getCurCompanyHostAddr(doc.url);
                    // frames.length is read on every call, so the choice follows the page
                    // currently shown. Navigating to a page with a different number of frames
                    // switches fetchers without any other change.
                    if (doc.frames.length < 2)
                    {
                        result = BaoDanGetterDH.getBaoDanHtml4DH_New(curCompanyHostAddr, curTouBaoDanNo, curSybaodanNo, curJqxbandanNo);
                    }
                    else
                    {
                        result = BaoDanGetterDH.getBaoDanHtml4DH(curCompanyHostAddr, curTouBaoDanNo, curSybaodanNo, curJqxbandanNo);
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = ex.Message;
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only DATA_TYPE_DATA is served. If the response text shows the portal rejected the
        /// session, the user is told to set this insurer's login in the back office. The response
        /// is still returned unchanged.
        /// </summary>
        private static string getBdDataForGT(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanDetail4GT(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    // The reply is searched for two fixed phrases. After the dialog is closed,
                    // since MessageBox.Show blocks until then, the same reply is still returned to
                    // the caller.
                    if (result.Contains("非法用户") || result.Contains("该用户没有登陆"))
                    {
                        MessageBox.Show("需要在后台设置国泰的登录用户和密码", "提示");
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Like MA, any type that is not HTML goes to the detail fetcher.
        /// </summary>
        private static string getBdDataForGY(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4GY(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            // Every non-HTML type reaches this point, so DATA and any other flag share the detail
            // fetcher, as in the MA branch.
            string result2 = string.Empty;
            try
            {
                result2 = BaoDanProcess.getBaoDanDetail4GY(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                return result2;
            }
            catch (Exception ex2)
            {
                Console.WriteLine(ex2.StackTrace);
                result2 = "";
                return result2;
            }
        }

        /// <summary>
        /// Only DATA_TYPE_DATA is served.
        /// </summary>
        private static string getBdDataForZM(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // The reply is returned unchanged. A failure prints a stack trace and gives
                    // empty.
                    result = BaoDanProcess.getBaoDanDetail4ZM(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Independent HTML and DATA fetches, each with its own try. Any other type returns empty.
        /// </summary>
        private static string getBdDataForAC(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4AC(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4AC(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.StackTrace);
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only DATA_TYPE_DATA is served.
        /// </summary>
        private static string getBdDataForAB(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // No number is checked first, so empty numbers reach the fetcher unchanged.
                    result = BaoDanProcess.getBaoDanDetail4AB(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Used for pages on issue.cpic.com.cn. Only DATA_TYPE_DATA is served.
        /// </summary>
        private static string getBdDataForTPY2(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // The host is cut from the same url that contained issue.cpic.com.cn. That
                    // match was on the whole url, so the passed host is whatever precedes the
                    // first path slash.
                    result = BaoDanProcess.getBaoDanDetail4TPY(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only DATA_TYPE_DATA is served.
        /// </summary>
        private static string getBdDataForCJ(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    // The reply from the detail fetcher is returned as is. A failure gives empty
                    // after printing the stack trace.
                    result = BaoDanProcess.getBaoDanDetail4CJ(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reached by the code zlcx. HTML and DATA each have a fetcher, and any other type returns
        /// empty.
        /// </summary>
        private static string getBdDataForZL(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanProcess.getBaoDanHtml4ZL(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanProcess.getBaoDanDetail4ZL(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.StackTrace);
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The fetcher takes only the numbers, so the host computed below is not passed on.
        /// </summary>
        private static string getBdDataForZF(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    string curTouBaoDanNo = MyApplication.curTouBaoDanNo;
                    string curSybaodanNo = MyApplication.curSybaodanNo;
                    string curJqxbandanNo = MyApplication.curJqxbandanNo;
                    string curCompanyHostAddr = BaoDanGetter.getCurCompanyHostAddr(url);
                    result = BaoDanGetterZF.getBaoDanHtml4ZF(curTouBaoDanNo, curSybaodanNo, curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same HTML/DATA split as HH, but both fetchers belong to BaoDanGetterHN rather than
        /// BaoDanProcess.
        /// </summary>
        private static string getBdDataForHN(DataFlags type, string url)
        {
            if (DataFlags.DATA_TYPE_HTML.Equals(type))
            {
                string result = string.Empty;
                try
                {
                    result = BaoDanGetterHN.getBaoDanHtml4HN(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    result = "";
                    return result;
                }
            }
            if (DataFlags.DATA_TYPE_DATA.Equals(type))
            {
                string result2 = string.Empty;
                try
                {
                    result2 = BaoDanGetterHN.getBaoDanDetail4HN(BaoDanGetter.getCurCompanyHostAddr(url), MyApplication.curTouBaoDanNo, MyApplication.curSybaodanNo, MyApplication.curJqxbandanNo);
                    return result2;
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.StackTrace);
                    result2 = "";
                    return result2;
                }
            }
            return string.Empty;
        }

        public static string getCurCompanyHostAddr(string url)
        {
            string result = "";
            // schemeEnd is taken before masking, from the original string. When the url has no
            // "//" it is −1, and the substrings below then start at index 1.
            int schemeEnd = url.IndexOf("//");
            // Every "//" is masked so that the next IndexOf finds the first single slash after the
            // host, not the one in the scheme. Masking does not change string length, so positions
            // still match the original url.
            url = url.Replace("//", "--");
            // In "https:--a.b.com/x/y" this is 15, so the host length is 15 − 6 − 2 = 7, giving
            // "a.b.com".
            int pathStart = url.IndexOf("/");
            // With no path slash, everything after the scheme is taken as the host.
            if (pathStart < 0)
            {
                result = url.Substring(schemeEnd + 2);
            }
            else
            {
                result = url.Substring(schemeEnd + 2, pathStart - schemeEnd - 2);
            }
            return result;
        }
    }
}
