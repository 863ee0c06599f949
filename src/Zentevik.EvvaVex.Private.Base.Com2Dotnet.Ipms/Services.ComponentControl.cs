/*
 * Declares COM interfaces for controlling a component: reading its name and version, querying
 * details, reading its current state, and the calls initialize, activate, deactivate and shutdown.
 * All are IUnknown-based, so method order fixes the vtable layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl
{
    /// <summary>
    /// The COM interface IPMSComponentConfig.
    /// </summary>
    [ComVisible(true)]
    [Guid("67E1787F-13E0-4DEB-B608-85A0C0C08AA9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSComponentConfig
    {
        /// <summary>
        /// version crosses as an unsigned 64-bit value, and name as a BSTR.
        /// </summary>
        void getVersion(out ulong version);
        void getName(out string name);
    }

    /// <summary>
    /// The COM interface IPMSComponentConfigEx.
    /// </summary>
    [ComVisible(true)]
    [Guid("780BF864-A95C-4B5F-AFCC-A6F92BBD1F38")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSComponentConfigEx
    {
        void getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult);
    }

    /// <summary>
    /// The COM interface IPMSComponentControl.
    /// </summary>
    [ComVisible(true)]
    [Guid("F829397E-F20D-4737-BA23-A09C892C88A2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSComponentControl
    {
        void getComponentState(out int eCurrentState);
        /// <summary>
        /// Every state call has the same shape: a data set typed by riid goes in, and a result
        /// comes back as the interface resriid names, owned by the caller.
        /// </summary>
        void deactivate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
        void activate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
        void shutdown(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
        void initialize(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
    }
}
