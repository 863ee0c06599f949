/*
 * Declares COM interfaces for field service work. A state machine executes or checks field service
 * commands. A parameter function proxy is set up by Init with four names, loads and stores
 * parameters from a service or a file, and validates, continues or cancels. Event interfaces
 * report proxy changes and field service state changes as data objects. All are IUnknown-based, so
 * declaration order fixes the vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF
{
    /// <summary>
    /// The COM interface IPMSFSSystemStateMachine.
    /// </summary>
    [ComVisible(true)]
    [Guid("ACDDF7D1-B84B-4AE0-9193-0957D30C9F5E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSFSSystemStateMachine
    {
        void ManageFieldServiceCommand(ref Guid riid, IntPtr pIFSCommand);
        /// <summary>
        /// The command goes in as a pointer typed by riid, and the answer comes back as the
        /// interface resriid names, which the caller releases.
        /// </summary>
        void IsCommandAllowed(ref Guid riid, IntPtr pIFSCommand, ref Guid resriid, out IntPtr ppIResult);
    }

    /// <summary>
    /// The COM interface IPMSParameterFunctionProxy.
    /// </summary>
    [ComVisible(true)]
    [Guid("08FA3B6F-3F7D-4023-9ABD-44B9080057B3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSParameterFunctionProxy
    {
        void Init(string psiName, string fscName, string psName, string sessionId);
        void LoadFromService(int eRole);
        void StoreToService(int eRole);
        void LoadFromFile(string rsFileName);
        void StoreToFile(string rsFileName);
        void ValidateInService();
        void Continue();
        void Cancel();
        /// <summary>
        /// This is an ordinary vtable slot, not IDisposable, so a using statement does not call it.
        /// </summary>
        void Dispose();
    }

    /// <summary>
    /// The source interface of the COM events IPMSParameterFunctionProxyNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("43210844-83B9-441D-9B3C-97B6CE0334EF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSParameterFunctionProxyNotify
    {
        void OnParameterFunctionProxyChanged(IntPtr pIDataObject);
    }

    /// <summary>
    /// The source interface of the COM events IPMSFieldServiceStateChangedNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("2F3975E7-ED53-403A-A0A0-FE9103DC5E02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSFieldServiceStateChangedNotify
    {
        void OnFieldServiceStateChanged(IntPtr pIDataObject);
    }
}
