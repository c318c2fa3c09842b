using System;
using System.IO;
using InsuranceClient;

namespace InsuranceHelper
{
    /// <summary>
    /// 客户端的设置, kept in LocalApplicationData\Insurance\default.ini. Every read and write opens
    /// the file anew, so a change by another process (the toolbar's 清除默认 deletes it) is seen.
    /// </summary>
    public class AppSettings
    {
        public static readonly AppSettings Instance = new AppSettings();

        public static string FileName
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Insurance", "default.ini"); }
        }

        public string CompCode { get { return get("CompCode"); } set { set("CompCode", value); } }
        public string UserName { get { return get("UserName"); } set { set("UserName", value); } }
        public string IP { get { return get("IP"); } set { set("IP", value); } }
        public string Port { get { return get("Port"); } set { set("Port", value); } }
        /// <summary>
        /// Only "1" reads as true. A missing key or any other text reads as false.
        /// </summary>
        public bool ConfirmPolicyFlag { get { return get("ConfirmPolicyFlag") == "1"; } set { set("ConfirmPolicyFlag", value ? "1" : "0"); } }

        private static IniConfig open()
        {
            // The folder is created so that the first save works on a new machine.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            return new IniConfig(FileName);
        }

        private string get(string key)
        {
            // Every get opens the file anew, so a change written by another process is seen.
            return open().get(key);
        }

        private void set(string key, string value)
        {
            // Each set reads, changes and rewrites the whole file, so two settings in a row write
            // it twice.
            IniConfig config = open();
            config.set(key, value);
            config.save();
        }
    }
}
