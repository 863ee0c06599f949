/*
 * Declares the contracts of a job queue: submitting, deleting and listing jobs, switching between
 * enabled and disabled modes, and limits on how many cancelled, failed and completed jobs it
 * holds. Init takes the queue name, those three limits, a persistency directory and a flag about
 * completed jobs. Separate interfaces expose automatic disabling, the currently eligible job, and
 * events for eligible, added and removed jobs and for status changes.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Queue
{
    public enum JobStatus
    {
    }

    public enum DisablingMode
    {
    }

    /// <summary>
    /// A job of a job queue.
    /// </summary>
    public interface IJob
    {
    }

    /// <summary>
    /// Reports a job: the job that became eligible, was added or was removed.
    /// </summary>
    public delegate void JobQueueJobEventHandler(IJob job);

    /// <summary>
    /// Reports whether the job queue is disabled now.
    /// </summary>
    public delegate void JobQueueStatusEventHandler(bool isDisabled);

    public interface IJobQueue
    {
        void DeleteJob(IJob job);
        /// <summary>
        /// Has the same parameters as SubmitJob, except that the data object is named a context
        /// rather than parameters. Both return the created job, which is the handle DeleteJob later
        /// takes.
        /// </summary>
        IJob SubmitContextJob(string name, string type, IDataObject context, int priority, string submitter, string earliestDT, string latestDT, int retainTime);
        IJob SubmitJob(string name, string type, IDataObject parameters, int priority, string submitter, string earliestDT, string latestDT, int retainTime);
        void EnabledMode();
        void DisabledMode();
        DisablingMode DisablingMode { get; set; }
        int MaxNrCancelledJobs { get; }
        int MaxNrFailedJobs { get; }
        int MaxNrCompletedJobs { get; }
        IList GetJobs(string[] types, JobStatus[] states);
        IList AllJobs { get; }
        bool IsDisabled { get; }
        string JobQueueName { get; }
        string ID { get; }
        void Init(string name, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, bool redoCompletedJobs);
    }

    public interface IJobQueueAutoDisable
    {
        bool AutoDisabled { get; set; }
    }

    public interface IJobQueueSchedule
    {
        IJob EligibleJob { get; }
    }

    public interface IJobQueueEligibleJobEvents
    {
        event JobQueueJobEventHandler JobQueueEligibleJob;
    }

    public interface IJobQueueEvents
    {
        event JobQueueJobEventHandler JobQueueJobAdded;
        event JobQueueJobEventHandler JobQueueJobRemoved;
        event JobQueueStatusEventHandler JobQueueStatusChanged;
    }
}
