namespace InsuranceHelper
{
    public class MySelect_Dept
    {
        /// <summary>
        /// 上次手动上传时选定的下行机构
        /// </summary>
        public static string Select_Dept = "";
    }
}
