// Stand-in for Internet Explorer loading the toolbar: a window with the stand-in browser and the
// IEToolBar band above it, handed the browser as Explorer, as IE does when it loads a band.
using System;
using System.Drawing;
using System.Windows.Forms;
using AxSHDocVw;

namespace IEHost
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // the band starts rundll32.exe by name: Mono finds a managed one in the working directory
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Form ie = new Form { Text = "Internet Explorer", ClientSize = new Size(1100, 720), StartPosition = FormStartPosition.CenterScreen };
            AxWebBrowser browser = new AxWebBrowser { Dock = DockStyle.Fill };
            IEToolBar.IEToolBar band = new IEToolBar.IEToolBar { Dock = DockStyle.Top, Height = 64 };
            band.Explorer = (SHDocVw.WebBrowserClass)browser.GetOcx();
            ie.Controls.Add(browser);
            ie.Controls.Add(band);
            ie.Load += (s, e) => browser.Navigate(args.Length > 0 ? args[0] : "about:blank");
            Application.Run(ie);
        }
    }
}
