/*
 * Declares the COM contract of a job scheduler, which is set up by init with a maximum concurrency
 * and a retry count, takes queues through addQueue, and maps jobs to performers and back. It
 * reports its disabled state through IPMSJobSchedulerNotify. Both interfaces are IUnknown-based,
 * so method order fixes the vtable layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler
{
    /// <summary>
    /// The COM interface IPMSJobScheduler.
    /// </summary>
    [ComVisible(true)]
    [Guid("666513AA-7169-4D40-877A-1989D8478C18")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobScheduler
    {
        void enabledMode();
        void disabledMode();
        void setDisablingMode(int mode);
        void getNrJobs(int status, out int pNrJobs);
        void getMaxConcurrency(out int pMaxConcur);
        void getDisablingMode(out int pMode);
        void isDisabled(out int pFlag);
        /// <summary>
        /// Each lookup takes the known object as a pointer typed by riid1 and returns the other as
        /// the interface riid2 names; the caller owns the returned reference.
        /// </summary>
        void getJob(ref Guid riid1, IntPtr pIPerformer, ref Guid riid2, out IntPtr ppIJob);
        void getPerformer(ref Guid riid1, IntPtr pIJob, ref Guid riid2, out IntPtr ppIPerformer);
        void getPerformers(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getQueues(ref Guid riid, out IntPtr ppIOrderedCollection);
        void addQueue(ref Guid riid, IntPtr pIJobQueue);
        void init(int maxConcurrency, int maxRetryCount);
    }

    /// <summary>
    /// The source interface of the COM events IPMSJobSchedulerNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("5D586DB8-928F-43AC-9123-4B408DEC5EE9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobSchedulerNotify
    {
        void onJobSchedulerChanged(int isDisabled);
    }
}
