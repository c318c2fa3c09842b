// Stand-in for the SHDocVw interop types: the browser object (WebBrowserClass) that loads pages
// through IEStandIn.PageLoader, keeps the back/forward history and raises the browser events.
// Pages load on a worker thread; the events come on the thread of the control that hosts it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using IEStandIn;
using mshtml;
using NativeMethods;

namespace SHDocVw
{
    public enum tagREADYSTATE
    {
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_LOADING = 1,
        READYSTATE_LOADED = 2,
        READYSTATE_INTERACTIVE = 3,
        READYSTATE_COMPLETE = 4
    }

    public enum CommandStateChangeConstants
    {
        CSC_NAVIGATEFORWARD = 1,
        CSC_NAVIGATEBACK = 2
    }

    public interface IWebBrowser2
    {
        void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
        object Document { get; }
        string LocationURL { get; }
    }

    public delegate void TitleChangeHandler(string Text);
    public delegate void DocumentCompleteHandler(object pDisp, ref object URL);
    public delegate void ProgressChangeHandler(int Progress, int ProgressMax);
    public delegate void StatusTextChangeHandler(string Text);
    public delegate void CommandStateChangeHandler(int Command, bool Enable);
    public delegate void NewWindow3Handler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
    public delegate void WindowClosingHandler(bool IsChildWindow, ref bool Cancel);
    public delegate void NavigateErrorHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);

    public class WebBrowserClass : IWebBrowser2, IOleObject
    {
        /// <summary>
        /// INET_E_RESOURCE_NOT_FOUND: the server could not be reached.
        /// </summary>
        public const int ResourceNotFound = -2146697211;

        private readonly Control host;
        private readonly List<string> back = new List<string>();
        private readonly List<string> forward = new List<string>();
        private IOleClientSite site;
        private HTMLDocument document;
        private int loading;

        public event Action DownloadBegin;
        public event Action DownloadComplete;
        public event TitleChangeHandler TitleChange;
        public event DocumentCompleteHandler DocumentComplete;
        public event ProgressChangeHandler ProgressChange;
        public event StatusTextChangeHandler StatusTextChange;
        public event CommandStateChangeHandler CommandStateChange;
        public event NewWindow3Handler NewWindow3;
        public event WindowClosingHandler WindowClosing;
        public event NavigateErrorHandler NavigateError;

        public WebBrowserClass(Control host)
        {
            this.host = host;
        }

        public object Document { get { return document; } }
        public string LocationURL { get { return document == null ? "" : document.url; } }
        public tagREADYSTATE ReadyState { get; private set; }
        public object Application { get { return this; } }
        public int HWND { get { return host.FindForm().Handle.ToInt32(); } }

        public void Navigate(string URL)
        {
            navigate(URL, null, true);
        }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            // PostData is used only when it is a string. IE passes post data as a byte array,
            // which this stub drops, so the request goes out as a GET. Flags, TargetFrameName and
            // Headers are ignored.
            navigate(URL, PostData as string, true);
        }

        public void GoBack()
        {
            // With no history this returns silently, whereas IE's GoBack fails with a COM error.
            if (back.Count == 0)
                return;
            forward.Insert(0, LocationURL);
            string url = back[back.Count - 1];
            back.RemoveAt(back.Count - 1);
            navigate(url, null, false);
        }

        public void GoForward()
        {
            if (forward.Count == 0)
                return;
            back.Add(LocationURL);
            string url = forward[0];
            forward.RemoveAt(0);
            navigate(url, null, false);
        }

        public void Refresh()
        {
            if (document != null)
                navigate(document.url, null, false);
        }

        public void Stop()
        {
            loading++;
            ReadyState = document == null ? tagREADYSTATE.READYSTATE_UNINITIALIZED : tagREADYSTATE.READYSTATE_COMPLETE;
            if (DownloadComplete != null) DownloadComplete();
        }

        /// <summary>
        /// 关闭浏览器: closes the window that holds it.
        /// </summary>
        public void Quit()
        {
            host.FindForm().Close();
        }

        /// <summary>
        /// There are no browser bars to show or hide.
        /// </summary>
        public void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize)
        {
        }

        public int SetClientSite(IOleClientSite pClientSite)
        {
            site = pClientSite;
            return Constants.S_OK;
        }

        /// <summary>
        /// The page asks to close its window (window.close()).
        /// </summary>
        private void closeWindow()
        {
            bool cancel = false;
            if (WindowClosing != null) WindowClosing(false, ref cancel);
            if (!cancel)
                Quit();
        }

        /// <summary>
        /// The page opens an address in a new window: whoever handles NewWindow3 may hand over the
        /// browser that takes it; else this one does.
        /// </summary>
        private void openWindow(string url)
        {
            object ppDisp = null;
            bool cancel = false;
            // dwFlags is always 0 here; IE passes NWMF flags that describe how the window was
            // opened.
            if (NewWindow3 != null) NewWindow3(ref ppDisp, ref cancel, 0, LocationURL, url);
            if (!cancel)
                ((ppDisp as WebBrowserClass) ?? this).Navigate(url);
        }

        private void navigate(string url, string postData, bool addToHistory)
        {
            int id = ++loading;
            ReadyState = tagREADYSTATE.READYSTATE_LOADING;
            IntPtr handle = host.Handle;
            host.BeginInvoke(new Action(() =>
            {
                if (DownloadBegin != null) DownloadBegin();
                if (StatusTextChange != null) StatusTextChange("正在打开网页 " + url);
                if (ProgressChange != null) ProgressChange(10, 100);
            }));
            ThreadPool.QueueUserWorkItem(state =>
            {
                HTMLDocument page = null;
                int status = 0;
                try
                {
                    page = PageLoader.Load(url, postData);
                }
                catch (WebException ex)
                {
                    HttpWebResponse response = ex.Response as HttpWebResponse;
                    status = response == null ? ResourceNotFound : (int)response.StatusCode;
                }
                catch (Exception)
                {
                    status = ResourceNotFound;
                }
                host.BeginInvoke(new Action(() => complete(id, url, page, status, addToHistory)));
            });
        }

        private void complete(int id, string url, HTMLDocument page, int status, bool addToHistory)
        {
            if (id != loading)
                return;
            if (page == null)
            {
                object target = url, frame = null, code = status;
                bool cancel = false;
                if (NavigateError != null) NavigateError(this, ref target, ref frame, ref code, ref cancel);
                if (cancel || id != loading)
                    return;
                page = new HTMLDocument(url, "<html><head><title>无法显示该网页</title></head><body><p>无法显示该网页: " + WebUtility.HtmlEncode(url) + " (" + status + ")</p></body></html>");
            }
            if (addToHistory && document != null && document.url != "about:blank")
            {
                back.Add(document.url);
                forward.Clear();
            }
            document = page;
            page.NavigateRequested += (target, post) => { if (document == page) navigate(target, post, true); };
            page.NewWindowRequested += target => { if (document == page) openWindow(target); };
            ((HTMLWindow)page.parentWindow).Closing += () => { if (document == page) closeWindow(); };
            ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
            if (DownloadComplete != null) DownloadComplete();
            if (ProgressChange != null) ProgressChange(-1, 100);
            if (StatusTextChange != null) StatusTextChange("完成");
            if (TitleChange != null) TitleChange(page.title.Length > 0 ? page.title : page.url);
            if (CommandStateChange != null)
            {
                CommandStateChange((int)CommandStateChangeConstants.CSC_NAVIGATEBACK, back.Count > 0);
                CommandStateChange((int)CommandStateChangeConstants.CSC_NAVIGATEFORWARD, forward.Count > 0);
            }
            object location = page.url;
            if (DocumentComplete != null) DocumentComplete(this, ref location);
        }
    }
}
