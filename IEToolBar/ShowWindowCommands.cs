namespace IEToolBar
{
    /// <summary>
    /// ShowWindow 的显示方式
    /// </summary>
    public enum ShowWindowCommands
    {
        Hide = 0,
        Normal = 1,
        ShowMinimized = 2,
        Maximize = 3
    }
}
