/*
 * Declares the binary COM contract for a performer: a factory that creates one from a type string,
 * the performer's control and query methods, and two event interfaces that report its status and
 * its progress and completion. Each interface is IUnknown-based, so its methods take vtable slots
 * in declaration order after QueryInterface, AddRef and Release. Reordering, inserting or removing
 * a method breaks every caller built against that layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer
{
    /// <summary>
    /// The COM interface IPMSPerformer.
    /// </summary>
    [ComVisible(true)]
    [Guid("760D7422-479E-44FB-97DB-401DAFC95337")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPerformer
    {
        void destroy();
        void enabledMode();
        void disabledMode();
        void resume();
        void start();
        void setRunMode(int mode);
        void getRunMode(out int pMode);
        void getCompletion(out int pCompletion);
        void getProgress(out int pProgress);
        void isHanging(out int pFlag);
        void isDisabled(out int pFlag);
        void getStatus(out int pStatus);
        /// <summary>
        /// Data objects cross as raw pointers, and riid names the interface of the returned
        /// pointer. By COM convention the caller owns that reference and must release it.
        /// </summary>
        void getOutParameters(ref Guid riid, out IntPtr ppIDataObject);
        void getInParameters(ref Guid riid, out IntPtr ppIDataObject);
        /// <summary>
        /// Hands over the data object, typed by riid, together with a progress and a mode in one
        /// call.
        /// </summary>
        void setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSPerformerFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("F3AA582E-4268-46A0-B68C-151ADA09FA99")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPerformerFactory
    {
        void createPerformerOfType(string performerType, ref Guid riid, out IntPtr ppIPerformer);
    }

    /// <summary>
    /// The source interface of the COM events IPMSPerformerNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("152EFAB1-00B7-4577-8B35-5AB3D1FE8C51")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPerformerNotify
    {
        void onPerformerChanged(int status);
    }

    /// <summary>
    /// The source interface of the COM events IPMSPerformerProgressNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("EED3F953-5AB1-4F54-A8D1-32B31126679E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPerformerProgressNotify
    {
        /// <summary>
        /// Carries the same two quantities that getProgress and getCompletion report.
        /// </summary>
        void onPerformerProgressChanged(int progress, int completion);
    }
}
