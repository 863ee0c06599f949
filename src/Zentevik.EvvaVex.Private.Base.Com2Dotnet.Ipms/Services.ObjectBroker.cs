/*
 * Declares an IUnknown-based COM object broker: given a describing data object typed by riid, it
 * returns the object as the interface resriid names.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker
{
    /// <summary>
    /// The COM interface IPMSObjectBroker.
    /// </summary>
    [ComVisible(true)]
    [Guid("29F041DC-2CBF-4111-B65B-EED5F7EE2DD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSObjectBroker
    {
        void getObject(ref Guid riid, IntPtr pDataObjectInfo, ref Guid resriid, out IntPtr ppObject);
    }
}
