// Stand-in for the OLE hosting declarations a WebBrowser host implements (IOleClientSite,
// IDocHostUIHandler, IOleCommandTarget) and the IOleObject the browser hands out: only the members
// and types the browser tab uses. Nothing calls back into the site here.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace NativeMethods
{
    public static class Constants
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_NOTIMPL = unchecked((int)0x80004001);
    }

    public enum OLECMDID
    {
        OLECMDID_SHOWSCRIPTERROR = 40
    }

    [Flags]
    public enum DOCHOSTUIFLAG : uint
    {
        DOCHOSTUIFLAG_NO3DBORDER = 0x4,
        DOCHOSTUIFLAG_FLAT_SCROLLBAR = 0x80,
        DOCHOSTUIFLAG_THEME = 0x40000
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DOCHOSTUIINFO
    {
        public uint cbSize;
        public uint dwFlags;
        public uint dwDoubleClick;
        public IntPtr pchHostCss;
        public IntPtr pchHostNS;
    }

    public struct tagPOINT { public int X; public int Y; }
    public struct tagRECT { public int left; public int top; public int right; public int bottom; }
    public struct tagMSG { public IntPtr hwnd; public uint message; public IntPtr wParam; public IntPtr lParam; public uint time; public tagPOINT pt; }
    public struct tagOLECMD { public uint cmdID; public uint cmdf; }

    public interface IOleContainer { }
    public interface IOleInPlaceActiveObject { }
    public interface IOleInPlaceUIWindow { }
    public interface IOleInPlaceFrame : IOleInPlaceUIWindow { }

    public interface IOleClientSite
    {
        int SaveObject();
        int GetMoniker(uint dwAssign, uint dwWhichMoniker, out IMoniker ppmk);
        int GetContainer(out IOleContainer ppContainer);
        int ShowObject();
        int OnShowWindow(bool fShow);
        int RequestNewObjectLayout();
    }

    /// <summary>
    /// Only SetClientSite is declared; the Windows IOleObject has many more methods.
    /// </summary>
    public interface IOleObject
    {
        int SetClientSite(IOleClientSite pClientSite);
    }

    public interface IDocHostUIHandler
    {
        int ShowContextMenu(uint dwID, ref tagPOINT pt, object pcmdtReserved, object pdispReserved);
        int GetHostInfo(ref DOCHOSTUIINFO info);
        int ShowUI(int dwID, IOleInPlaceActiveObject activeObject, IOleCommandTarget commandTarget, IOleInPlaceFrame frame, IOleInPlaceUIWindow doc);
        int HideUI();
        int UpdateUI();
        int EnableModeless(bool fEnable);
        int OnDocWindowActivate(bool fActivate);
        int OnFrameWindowActivate(bool fActivate);
        int ResizeBorder(ref tagRECT rect, IOleInPlaceUIWindow doc, bool fFrameWindow);
        int TranslateAccelerator(ref tagMSG msg, ref Guid group, uint nCmdID);
        int GetOptionKeyPath(out string pbstrKey, uint dw);
        int GetDropTarget(System.Windows.Forms.IDropTarget pDropTarget, out System.Windows.Forms.IDropTarget ppDropTarget);
        int GetExternal(out object ppDispatch);
        int TranslateUrl(uint dwTranslate, string strURLIn, out string pstrURLOut);
        int FilterDataObject(IDataObject pDO, out IDataObject ppDORet);
    }

    public interface IOleCommandTarget
    {
        int QueryStatus(IntPtr pguidCmdGroup, uint cCmds, ref tagOLECMD prgCmds, IntPtr pCmdText);
        int Exec(IntPtr pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut);
    }
}
