/*
 * Declares the COM interface IPMSAuditTrail, whose pointer arguments each come with a Guid naming
 * the interface they carry.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit
{
    /// <summary>
    /// The COM interface IPMSAuditTrail.
    /// </summary>
    [ComVisible(true)]
    [Guid("A0F89F4E-8A10-42F3-A9E3-4CB53E3BB7E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSAuditTrail
    {
        void isAuditEnabled(out int pIsAuditEnabled);
        /// <summary>
        /// iid names the interface of dataObjectReadAccess.
        /// </summary>
        void audit(ref Guid iid, IntPtr dataObjectReadAccess);
        void getContext(ref Guid iid, out IntPtr ppDataObjectContext);
        void setContext(ref Guid iid, IntPtr dataObjectReadAccess);
    }
}
