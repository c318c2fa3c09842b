using System.Runtime.InteropServices;

namespace InsuranceHelper.NativeMethods
{
    /// <summary>
    /// window.myExtension: what insurer pages call on the browser tab or the IE toolbar.
    /// </summary>
    [ComVisible(true)]
    [Guid("5E2F6C41-7A0B-4F57-9C1D-3B8A2D6E4F10")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IExtension
    {
        /// <summary>
        /// Page script calls these methods by name through IDispatch, so renaming a method changes
        /// what pages can call.
        /// </summary>
        void Submit(string tbdNo, string bdNo, string insType);
        void Submit2(string tbdNo, string bdNo, string insType, string ysNo);
        void SubmitHasData(string data);
        void OpenURL(string page, string comCode, string operatorCode);
        void Password(string user, string pwd);
        void Save_Use_Pwd(string user, string pwd, string pin);
        void SavePrice(string json);
        void SavePricePA(string json, string clientCode);
        void SaveTelForHAB2B(string tel, string carNo);
        string GetInfo(string key);
        string SetInfo(string key, string value);
        void getInsFeeRules();
    }
}
