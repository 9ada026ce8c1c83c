using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace UnityObjects
{
    /// <summary>
    /// Because no InterfaceType is given, the runtime treats this as a dual interface and calls
    /// members through vtable slots in declaration order, so members must keep the order and
    /// DispIds of the COM definition; reordering or inserting one misroutes calls.
    /// </summary>
    [ComImport]
    [Guid("2CA7467C-17A1-414C-ABA5-262D8B8ABD38")]
    [TypeIdentifier]
    public interface IUnityApplication
    {
        [DispId(13)]
        int CurrentFirm
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void Disconnect();

        /// <summary>
        /// The default PeriodNr of 0 is compiled into each caller, so calls that omit it pass 0
        /// across the COM boundary.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        bool CompanyLogin([In] int FirmNr, [In] int PeriodNr = 0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void CompanyLogout();

        /// <summary>
        /// The BSTR from the COM side is turned into a managed string, and the interop marshaller
        /// frees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Version();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        int GetLastError();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        bool Login([In][MarshalAs(UnmanagedType.BStr)] string UserName, [In][MarshalAs(UnmanagedType.BStr)] string Password, [In] int FirmNr, [In] int PeriodNr = 0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Data NewDataObject([In] DataObjectType DataObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastErrorString();

        /// <summary>
        /// Unlike Login, this takes a BSTR key in place of a period number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        bool LoginEx([In][MarshalAs(UnmanagedType.BStr)] string UserName, [In][MarshalAs(UnmanagedType.BStr)] string Password, [In] int FirmNr, [In][MarshalAs(UnmanagedType.BStr)] string key);

        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetPID();

        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetMemUsageKB();
    }
}
