/*
 * Declares COM interfaces a job can offer. IPMSCancel pairs the abort and cancel requests with
 * getters for the matching flags, IPMSInteractive exchanges data while a job waits for input, and
 * IPMSUserProgressNotify reports progress as a data object. All are IUnknown-based, so method
 * order fixes the vtable layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job
{
    /// <summary>
    /// The COM interface IPMSCancel.
    /// </summary>
    [ComVisible(true)]
    [Guid("70D2F361-AC11-47A3-8EBC-C327ED576F2D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSCancel
    {
        void abortRequest();
        void getAbortFlag(out int pAbortFlag);
        void cancelRequest();
        void getCancelFlag(out int pCancelFlag);
    }

    /// <summary>
    /// The COM interface IPMSInteractive.
    /// </summary>
    [ComVisible(true)]
    [Guid("3E88230C-FA0C-42AA-BC88-17C0B47A3017")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSInteractive
    {
        void isWaitingForInput(out int pWaitingForInput);
        void getInteractiveDone(out int pInteractiveDone);
        void setInteractiveDone();
        /// <summary>
        /// In both getData and setData, riid1 types the control data object. In getData, riid2
        /// names the interface of the returned pointer; in setData, it types the value pointer
        /// passed in.
        /// </summary>
        void getData(ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, out IntPtr ppDataObject);
        void setData(ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, IntPtr valueDataObject);
    }

    /// <summary>
    /// The source interface of the COM events IPMSUserProgressNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("E33095BB-9E0D-4D60-8735-63FA1A53ACF1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSUserProgressNotify
    {
        void onUserProgress(IntPtr pIDataObject);
    }
}
