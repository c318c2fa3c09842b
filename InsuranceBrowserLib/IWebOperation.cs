namespace InsuranceBrowserLib
{
    /// <summary>
    /// 工作台工具条对当前标签的操作
    /// </summary>
    public interface IWebOperation
    {
        void GoBack();
        void GoForward();
        void Stop();
        void Refresh();
        void Navigate(string url);
        void Submit();
        void SubmitForGongbao();
        void ClearCache();
        void RunScript();
        void RunScript(string path);
        string GetString();
        bool IsChrome { get; }
        bool IsChromePopup { get; }
        void getInsFeeRules();
        /// <summary>
        /// MainForm.SetButtons puts this into the address box each time the buttons are refreshed.
        /// </summary>
        string GetUrl();
    }
}
