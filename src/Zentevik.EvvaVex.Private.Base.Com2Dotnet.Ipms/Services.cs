/*
 * Declares an IUnknown-based COM interface for reading and writing data. Both methods take a type
 * info pointer typed by riid; GetData returns the value as resriid's interface, and SetData passes
 * a value in.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services
{
    /// <summary>
    /// The COM interface IPMSDataControl.
    /// </summary>
    [ComVisible(true)]
    [Guid("000E4A91-C940-4B40-A159-1D3EE0CE228D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataControl
    {
        void GetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, out IntPtr ppIResult);
        void SetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, IntPtr pIDataValue);
    }
}
