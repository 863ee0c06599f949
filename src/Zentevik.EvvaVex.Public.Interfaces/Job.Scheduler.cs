/*
 * Declares the contract of a job scheduler working over job queues and performers. Queues are
 * registered through AddQueue, and GetJob and GetPerformer look up a job and its performer in
 * either direction. Init takes a concurrency limit and a retry count, and an event reports whether
 * the scheduler is disabled.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler
{
    /// <summary>
    /// Reports whether the job scheduler is disabled now.
    /// </summary>
    public delegate void JobSchedulerEventHandler(bool isDisabled);

    public interface IJobScheduler
    {
        void EnabledMode();
        void DisabledMode();
        DisablingMode DisablingMode { get; set; }
        int get_NrJobs(int status);
        int MaxConcurrency { get; }
        bool IsDisabled { get; }
        IJob GetJob(IPerformer performer);
        IPerformer GetPerformer(IJob job);
        IList Performers { get; }
        IList Queues { get; }
        void AddQueue(IJobQueue queue);
        void Init(int maxConcurrency, int maxRetryCount);
    }

    public interface IJobSchedulerEvents
    {
        event JobSchedulerEventHandler JobSchedulerChanged;
    }
}
