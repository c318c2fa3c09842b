// Stand-in for the AxSHDocVw WebBrowser control: hosts the SHDocVw.WebBrowserClass browser object,
// raises its events with the ActiveX event argument types, and shows each loaded page in a plain
// view (no renderer): the title, its text, its inputs as text boxes bound to the page, its buttons
// and links.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HtmlAgilityPack;
using mshtml;
using SHDocVw;

namespace AxSHDocVw
{
    public class DWebBrowserEvents2_NewWindow3Event { public object ppDisp; public bool cancel; public uint dwFlags; public string bstrUrlContext; public string bstrUrl; }
    public class DWebBrowserEvents2_WindowClosingEvent { public bool isChildWindow; public bool cancel; }
    public class DWebBrowserEvents2_TitleChangeEvent { public string text; }
    public class DWebBrowserEvents2_ProgressChangeEvent { public int progress; public int progressMax; }
    public class DWebBrowserEvents2_StatusTextChangeEvent { public string text; }
    public class DWebBrowserEvents2_DocumentCompleteEvent { public object pDisp; public object uRL; }
    public class DWebBrowserEvents2_CommandStateChangeEvent { public int command; public bool enable; }
    public class DWebBrowserEvents2_NavigateErrorEvent { public object pDisp; public object uRL; public object frame; public object statusCode; public bool cancel; }

    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(object sender, DWebBrowserEvents2_NewWindow3Event e);
    public delegate void DWebBrowserEvents2_WindowClosingEventHandler(object sender, DWebBrowserEvents2_WindowClosingEvent e);
    public delegate void DWebBrowserEvents2_TitleChangeEventHandler(object sender, DWebBrowserEvents2_TitleChangeEvent e);
    public delegate void DWebBrowserEvents2_ProgressChangeEventHandler(object sender, DWebBrowserEvents2_ProgressChangeEvent e);
    public delegate void DWebBrowserEvents2_StatusTextChangeEventHandler(object sender, DWebBrowserEvents2_StatusTextChangeEvent e);
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);
    public delegate void DWebBrowserEvents2_CommandStateChangeEventHandler(object sender, DWebBrowserEvents2_CommandStateChangeEvent e);
    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);

    public class AxWebBrowser : Control
    {
        private readonly WebBrowserClass ocx;
        private readonly FlowLayoutPanel view = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.White };

        public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
        public event DWebBrowserEvents2_WindowClosingEventHandler WindowClosing;
        public event DWebBrowserEvents2_TitleChangeEventHandler TitleChange;
        public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
        public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;
        public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
        public event EventHandler DownloadBegin;
        public event EventHandler DownloadComplete;

        public AxWebBrowser()
        {
            Controls.Add(view);
            ocx = new WebBrowserClass(this);
            ocx.DownloadBegin += () => { if (DownloadBegin != null) DownloadBegin(this, EventArgs.Empty); };
            ocx.DownloadComplete += () => { if (DownloadComplete != null) DownloadComplete(this, EventArgs.Empty); };
            ocx.TitleChange += text => { if (TitleChange != null) TitleChange(this, new DWebBrowserEvents2_TitleChangeEvent { text = text }); };
            ocx.ProgressChange += (progress, max) => { if (ProgressChange != null) ProgressChange(this, new DWebBrowserEvents2_ProgressChangeEvent { progress = progress, progressMax = max }); };
            ocx.StatusTextChange += text => { if (StatusTextChange != null) StatusTextChange(this, new DWebBrowserEvents2_StatusTextChangeEvent { text = text }); };
            ocx.CommandStateChange += (command, enable) => { if (CommandStateChange != null) CommandStateChange(this, new DWebBrowserEvents2_CommandStateChangeEvent { command = command, enable = enable }); };
            ocx.NewWindow3 += (ref object ppDisp, ref bool cancel, uint flags, string context, string url) =>
            {
                DWebBrowserEvents2_NewWindow3Event e = new DWebBrowserEvents2_NewWindow3Event { dwFlags = flags, bstrUrlContext = context, bstrUrl = url };
                if (NewWindow3 != null) NewWindow3(this, e);
                ppDisp = e.ppDisp;
                cancel = e.cancel;
            };
            ocx.WindowClosing += (bool child, ref bool cancel) =>
            {
                DWebBrowserEvents2_WindowClosingEvent e = new DWebBrowserEvents2_WindowClosingEvent { isChildWindow = child };
                if (WindowClosing != null) WindowClosing(this, e);
                cancel = e.cancel;
            };
            ocx.NavigateError += (object pDisp, ref object url, ref object frame, ref object status, ref bool cancel) =>
            {
                DWebBrowserEvents2_NavigateErrorEvent e = new DWebBrowserEvents2_NavigateErrorEvent { pDisp = pDisp, uRL = url, frame = frame, statusCode = status };
                if (NavigateError != null) NavigateError(this, e);
                cancel = e.cancel;
            };
            ocx.DocumentComplete += (object pDisp, ref object url) =>
            {
                if (DocumentComplete != null) DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent { pDisp = pDisp, uRL = url });
                // The view is built only here, so changes made to the document after
                // DocumentComplete do not show until the next page. The IE control repaints such
                // changes at once.
                show((HTMLDocument)ocx.Document);
            };
        }

        /// <summary>
        /// These properties read the browser object at any time, even before the control has a
        /// handle. The generated Ax wrapper throws InvalidActiveXStateException until its ActiveX
        /// object is created.
        /// </summary>
        public object Document { get { return ocx.Document; } }
        public string LocationURL { get { return ocx.LocationURL; } }
        public tagREADYSTATE ReadyState { get { return ocx.ReadyState; } }
        public object Application { get { return ocx.Application; } }

        public object GetOcx()
        {
            return ocx;
        }

        public void Navigate(string URL) { ocx.Navigate(URL); }
        public void GoBack() { ocx.GoBack(); }
        public void GoForward() { ocx.GoForward(); }
        public new void Refresh() { ocx.Refresh(); }
        public void Stop() { ocx.Stop(); }

        /// <summary>
        /// The page view: built again after each page (and its DocumentComplete handlers).
        /// </summary>
        private void show(HTMLDocument page)
        {
            view.SuspendLayout();
            view.Controls.Clear();
            int width = Math.Max(200, ClientSize.Width - 40);
            view.Controls.Add(new Label { Text = page.title, AutoSize = true, Font = new Font(Font.FontFamily, 14, FontStyle.Bold), Margin = new Padding(10) });
            HTMLElement body = (HTMLElement)page.body;
            foreach (HtmlNode node in body == null ? Enumerable.Empty<HtmlNode>() : body.Node.Descendants())
            {
                Control control = render(page, node, width);
                if (control != null)
                    view.Controls.Add(control);
            }
            view.ResumeLayout();
        }

        private static Control render(HTMLDocument page, HtmlNode node, int width)
        {
            string[] skipped = { "a", "button", "script", "style", "option", "textarea", "title", "tr" };
            if (node.NodeType == HtmlNodeType.Text)
            {
                string text = HtmlEntity.DeEntitize(node.InnerText).Trim();
                if (text.Length == 0 || node.Ancestors().Any(a => skipped.Contains(a.Name)))
                    return null;
                return new Label { Text = text, AutoSize = true, MaximumSize = new Size(width, 0), Margin = new Padding(10, 2, 10, 2) };
            }
            if (node.Name == "tr")
                return new Label { Text = string.Join("    ", node.Elements("td").Concat(node.Elements("th")).Select(c => HtmlEntity.DeEntitize(c.InnerText).Trim())), AutoSize = true, Margin = new Padding(10, 2, 10, 2) };
            HTMLElement element = page.wrap(node);
            if (node.Name == "a" || node.Name == "button" || (node.Name == "input" && (element.type == "submit" || element.type == "button")))
            {
                Control control = node.Name == "a" ? (Control)new LinkLabel { AutoSize = true } : new Button { AutoSize = true };
                control.Text = node.Name == "input" ? element.value : element.innerText.Trim();
                control.Margin = new Padding(10, 4, 10, 4);
                control.Click += (s, e) => element.click();
                return control;
            }
            if (node.Name == "input" && (element.type == "text" || element.type == "password"))
            {
                TextBox box = new TextBox { Text = element.value, Width = Math.Min(width, 300), Margin = new Padding(10, 2, 10, 2), UseSystemPasswordChar = element.type == "password" };
                box.TextChanged += (s, e) => element.value = box.Text;
                return box;
            }
            return null;
        }
    }
}
