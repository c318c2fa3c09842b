using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using InsuranceHelper;
using InsuranceHelper.Database;
using InsuranceHelper.webReferences;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InsuranceTests
{
    /// <summary>
    /// Starts the back-office stand-in on a free loopback port with its own records folder.
    /// </summary>
    public class BackOfficeFixture : IDisposable
    {
        public readonly int Port;
        public readonly string Records = Path.Combine(Path.GetTempPath(), "backoffice-" + Guid.NewGuid().ToString("N"));
        private readonly Process process;

        public BackOfficeFixture()
        {
            // Called before the back office starts, so the child process inherits the
            // XDG_DATA_HOME the static constructor of TestSettings sets.
            TestSettings.Isolate();
            // Port 0 lets the system pick a free loopback port. The listener is stopped at once so
            // the back office can bind that port itself.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackOffice.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + Records + "\"") { UseShellExecute = false });
            // Up to 100 tries 100 ms apart, about ten seconds, until the back office accepts a
            // connection.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("back office did not start");
        }

        public string Url { get { return "http://127.0.0.1:" + Port + "/insurance/webservice/comp?wsdl"; } }

        public CompClientServiceImplService Service()
        {
            // An empty WebProxy sends the requests directly to loopback instead of through a
            // system proxy.
            return new CompClientServiceImplService { Url = Url, Proxy = new WebProxy() };
        }

        /// <summary>
        /// zhangsan's session, set the way the client's start sets it after login.
        /// </summary>
        public void StartSession()
        {
            MyApplication.IP = "127.0.0.1";
            MyApplication.Port = Port.ToString();
            MyApplication.CompCode = "10001";
            // The data field of a successful login holds the user as JSON.
            MyApplication.UserInfo = JsonConvert.DeserializeObject<ManInfo>(Service().login("10001", "zhangsan", "123456", "1.6.0.0", "", "").data);
            MyApplication.MainInfoForIE = Service().getCompAndChannelInfo("1001", "10001");
            // Called last, once the user and company info are in MyApplication.
            InsuranceClient.Program.StartSession();
        }

        public string Record(string name)
        {
            string file = Path.Combine(Records, name + ".log");
            // A record that was never written reads as empty, so Contains assertions fail instead
            // of throwing.
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        public void Dispose()
        {
            // Kill throws on a process that has already exited, so it is only called while the
            // back office still runs.
            if (!process.HasExited) process.Kill();
        }
    }

    public static class TestSettings
    {
        /// <summary>
        /// LocalApplicationData (and so default.ini) in a folder of the test run's own.
        /// </summary>
        static TestSettings()
        {
            // Stops the client host when the test run ends, so it does not outlive it.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => StopClient();
            // On Mono, LocalApplicationData follows XDG_DATA_HOME. A fresh folder per run keeps
            // default.ini apart from the user's own.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "insurance-tests-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// Empty on purpose: calling it runs the static constructor before any setting is read.
        /// </summary>
        public static void Isolate()
        {
        }

        private static Process client;
        private static int clientPort;

        /// <summary>
        /// A logged-in client (tests/ClientHost) in its own process, serving its session.
        /// </summary>
        public static void StartClient(int backOfficePort)
        {
            // A running client is reused only while it serves the same back office port. A new
            // fixture needs a new client.
            if (client != null && !client.HasExited && clientPort == backOfficePort)
                return;
            StopClient();
            clientPort = backOfficePort;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClientHost.exe");
            client = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + backOfficePort) { UseShellExecute = false });
            // Waits up to 30 seconds for the client to answer over WCF with a window handle.
            // Errors while it is still starting count as not ready.
            PumpUntil(() =>
            {
                try { return WcfServer.GetService().GetClientHandle() != IntPtr.Zero; }
                catch (Exception) { return false; }
            }, 30000);
        }

        public static void StopClient()
        {
            if (client != null && !client.HasExited)
            {
                client.Kill();
                // Waits for the exit so a following start does not overlap the old process.
                client.WaitForExit();
            }
        }

        /// <summary>
        /// Closes the message boxes that open while the action runs and returns their captions.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action)
        {
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks on this thread, also inside the modal loop of a message
            // box. So boxes shown during action get closed while action is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Matched by type name. ToList copies OpenForms first, because closing a form
                // removes it from the collection being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            action();
            // The condition never holds, so this pumps a full 300 ms to catch boxes shown after
            // action returns.
            PumpUntil(() => false, 300);
            timer.Dispose();
            return captions;
        }

        /// <summary>
        /// Runs the message loop until the condition holds or ten seconds pass.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents lets UI messages and timers run while this thread waits.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checked once more so a condition met right at the deadline still counts.
            return condition();
        }
    }
}
