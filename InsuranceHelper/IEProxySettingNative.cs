using System;
using System.Runtime.InteropServices;

namespace InsuranceClient
{
    /// <summary>
    /// wininet 的代理设置 (INTERNET_PER_CONN_OPTION_LIST), as IEProxySetting hands it over.
    /// </summary>
    public static class NativeMethod
    {
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool InternetSetOption(IntPtr hInternet, InternetOption dwOption, IntPtr lpBuffer, int dwBufferLength);
    }

    public enum InternetOption
    {
        INTERNET_OPTION_PER_CONNECTION_OPTION = 75
    }

    public enum PerConnOption
    {
        INTERNET_PER_CONN_FLAGS = 1,
        INTERNET_PER_CONN_PROXY_SERVER = 2,
        INTERNET_PER_CONN_PROXY_BYPASS = 3
    }

    /// <summary>
    /// The layout must match the native list structure. dwSize is the byte size of this structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct InternetPerConnOptionList
    {
        public int dwSize;
        public IntPtr szConnection;
        public int dwOptionCount;
        public int dwOptionError;
        /// <summary>
        /// Points to dwOptionCount InternetConnectionOption entries laid out one after another.
        /// </summary>
        public IntPtr options;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct InternetConnectionOption
    {
        public PerConnOption m_Option;
        public OptionValue m_Value;

        [StructLayout(LayoutKind.Explicit)]
        public struct OptionValue
        {
            /// <summary>
            /// m_Int and m_StringPtr share offset 0, like the native union. FLAGS uses the int,
            /// while PROXY_SERVER and PROXY_BYPASS use the string pointer.
            /// </summary>
            [FieldOffset(0)]
            public int m_Int;
            [FieldOffset(0)]
            public IntPtr m_StringPtr;
        }
    }
}
