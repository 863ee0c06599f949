/*
 * Declares the COM contract of a job queue. The queue is set up by init with its limits and
 * persistence directory; it takes submitted jobs, lists them, and is enabled or disabled. Further
 * interfaces cover automatic disabling and picking an eligible job, and event interfaces report
 * added and removed jobs, eligible jobs and status changes. All are IUnknown-based, so method
 * declaration order fixes the vtable slots and must not change. IPMSJob adds no slots beyond
 * IUnknown.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue
{
    /// <summary>
    /// The COM interface IPMSJob.
    /// </summary>
    [ComVisible(true)]
    [Guid("AAFDAEF0-EA7E-481F-8C61-2F1BF0A193C4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJob
    {
    }

    /// <summary>
    /// The COM interface IPMSJobQueue.
    /// </summary>
    [ComVisible(true)]
    [Guid("BE3BF0A3-5D13-420C-AEF6-031C4C259106")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobQueue
    {
        void deleteJob(ref Guid riid, IntPtr pIJob);
        /// <summary>
        /// submitContextJob and submitJob share one signature. riid1 types the data object pointer
        /// passed in, and riid2 names the interface wanted for the returned job pointer, which the
        /// caller must release. The strings cross as BSTRs.
        /// </summary>
        void submitContextJob(string name, string type, ref Guid riid1, IntPtr pIDataObject, int priority, string submitter, string earliestDT, string latestDT, int retainTime, ref Guid riid2, out IntPtr ppIJob);
        void submitJob(string name, string type, ref Guid riid1, IntPtr pIDataObject, int priority, string submitter, string earliestDT, string latestDT, int retainTime, ref Guid riid2, out IntPtr ppIJob);
        void enabledMode();
        void disabledMode();
        void setDisablingMode(int mode);
        void getMaxNrCancelledJobs(out int pNrJobs);
        void getMaxNrFailedJobs(out int pNrJobs);
        void getMaxNrCompletedJobs(out int pNrJobs);
        /// <summary>
        /// SizeParamIndex counts parameters from zero, so types takes its length from nrJobTypes
        /// and states from nrJobStates; for example, two type names go with nrJobTypes 2. When a
        /// native caller calls a managed implementation, the marshaller builds each array with
        /// exactly that many elements.
        /// </summary>
        void getJobs(int nrJobTypes, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] string[] types, int nrJobStates, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] int[] states, ref Guid riid, out IntPtr ppIOrderedCollection);
        void getAllJobs(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getDisablingMode(out int pMode);
        void isDisabled(out int pFlag);
        void getJobQueueName(out string pName);
        void getID(out string pId);
        void init(string name, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, int redoCompletedJobs);
    }

    /// <summary>
    /// The COM interface IPMSJobQueueAutoDisable.
    /// </summary>
    [ComVisible(true)]
    [Guid("5C7A10F9-AD5D-42EA-A4EF-AB197A6D8BDA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobQueueAutoDisable
    {
        void isAutoDisabled(out int pIsAutoDisabled);
        void setAutoDisabled(int b);
    }

    /// <summary>
    /// The COM interface IPMSJobQueueSchedule.
    /// </summary>
    [ComVisible(true)]
    [Guid("E8FE7394-79B5-40B5-B597-58A4ABD64DDB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobQueueSchedule
    {
        void getEligibleJob(ref Guid riid, out IntPtr ppIJobOut);
    }

    /// <summary>
    /// The source interface of the COM events IPMSJobQueueEligibleJobNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("993723D6-50DA-47CD-9F72-81B61B45D7AC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobQueueEligibleJobNotify
    {
        /// <summary>
        /// pIJob is an in-parameter, so by COM convention the sender keeps ownership; a sink that
        /// stores the job beyond the call must AddRef it.
        /// </summary>
        void onJobQueueEligibleJobAvailable(IntPtr pIJob);
    }

    /// <summary>
    /// The source interface of the COM events IPMSJobQueueNotify.
    /// </summary>
    [ComVisible(true)]
    [Guid("2360EF67-3BE1-45BC-8DC6-FD7AFEC1BEE0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSJobQueueNotify
    {
        void onJobQueueJobAdded(IntPtr pIJob);
        void onJobQueueJobRemoved(IntPtr pIJob);
        void onJobQueueStatusChanged(int isDisabled);
    }
}
