/*
 * Declares job-level contracts for cancellation, user progress notification and interactive data
 * exchange. ICancel separates requesting an abort or cancel from reading the resulting flags.
 * IInteractive lets a caller get and set data described by control objects, mark interaction done,
 * and check whether input is awaited.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Job
{
    public interface ICancel
    {
        void AbortRequest();
        void CancelRequest();
        bool AbortFlag { get; }
        bool CancelFlag { get; }
    }

    /// <summary>
    /// Reports the progress of a job to its user, described by a data object.
    /// </summary>
    public delegate void UserProgressEventHandler(IDataObject progressInfo);

    public interface IUserProgressEvents
    {
        event UserProgressEventHandler UserProgressChanged;
    }

    public interface IInteractive
    {
        IDataObject GetData(IDataObject controlDataObject);
        void SetData(IDataObject controlDataObject, IDataObject valueDataObject);
        void SetInteractiveDone();
        bool InteractiveDone { get; }
        bool IsWaitingForInput { get; }
    }
}
