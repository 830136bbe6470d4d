using System;
using System.Runtime.InteropServices;

namespace MemberRiskClient
{
    /// <summary>
    /// Win32 消息常量
    /// </summary>
    public class MyNativeMethods
    {
        public const int WM_COPYDATA = 0x004A;
    }

    /// <summary>
    /// WM_COPYDATA 携带的数据 (COPYDATASTRUCT)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CopyDataStruct
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string m_szContent;
    }
}
