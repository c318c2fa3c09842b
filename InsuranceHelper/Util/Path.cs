namespace InsuranceHelper.Util
{
    public class Path
    {
        /// <summary>
        /// 本程序集 (InsuranceHelper.dll) 所在的目录
        /// </summary>
        public static string GetDllPath()
        {
            // This is the directory of the file this assembly was loaded from.
            return System.IO.Path.GetDirectoryName(typeof(Path).Assembly.Location);
        }
    }
}
