using System.Diagnostics;
using System.Windows.Forms;

namespace InsuranceClient.Util
{
    public class MachineCode
    {
        /// <summary>
        /// 硬盘码: the output of Hardware.exe beside the client
        /// </summary>
        public static string GetHDid()
        {
            // Process.Start throws when Hardware.exe is missing beside the client.
            ProcessStartInfo info = new ProcessStartInfo(Application.StartupPath + "\\Hardware.exe");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                // All output is read before WaitForExit, since waiting first can block once the
                // redirected pipe fills.
                string id = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return id;
            }
        }
    }
}
