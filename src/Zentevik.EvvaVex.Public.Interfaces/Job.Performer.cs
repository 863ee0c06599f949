/*
 * Declares the contract for a performer, its status and progress notifications, and a factory that
 * creates performers from a type name. A performer is set up through Init and SetStartValues,
 * offers Start, Resume and enabled or disabled modes, and exposes its status, progress, completion
 * and in and out parameters. The event interfaces deliver status changes and progress and
 * completion pairs.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job.Performer
{
    public enum PerformerRunMode
    {
    }

    public enum PerformerStatus
    {
    }

    /// <summary>
    /// Reports the new status of a performer.
    /// </summary>
    public delegate void PerformerEventHandler(PerformerStatus status);

    /// <summary>
    /// Reports the progress and the completion of a performer.
    /// </summary>
    public delegate void PerformerProgressEventHandler(int progress, int completion);

    public interface IPerformer
    {
        void Destroy();
        void EnabledMode();
        void DisabledMode();
        void Resume();
        void Start();
        PerformerRunMode RunMode { get; set; }
        int Completion { get; }
        int Progress { get; }
        bool IsHanging { get; }
        bool IsDisabled { get; }
        PerformerStatus Status { get; }
        IDataObject OutParameters { get; }
        IDataObject InParameters { get; }
        /// <summary>
        /// Takes a progress value and run mode along with the start values, so a caller sets the
        /// starting point in one call, although RunMode also has its own setter.
        /// </summary>
        void SetStartValues(IDataObject startValues, int progress, PerformerRunMode mode);
        void Init(IDataObject initializationData);
    }

    public interface IPerformerEvents
    {
        event PerformerEventHandler PerformerChanged;
    }

    public interface IPerformerProgressEvents
    {
        event PerformerProgressEventHandler PerformerProgressChanged;
    }

    public interface IPerformerFactory
    {
        IPerformer CreatePerformerOfType(string performerType);
    }
}
