/*
 * Forwards events of pure .NET objects to COM subscribers. Each adapter has a public delegate
 * field, which the wrapper fills with its COM event, and a handler method to attach to the pure
 * object's event. The handler converts the argument and then invokes the delegate if anyone is
 * subscribed. Enums become int, bool becomes 1 or 0, and objects become interface pointers through
 * EventArgument.Pass.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters
{
    // The COM events of the wrappers: each signature is that of the source-interface method of the same name.
    public delegate void COMPerformerEventHandler(int status);
    public delegate void COMPerformerProgressEventHandler(int progress, int completion);
    /// <summary>
    /// IntPtr parameters carry interface pointers that are valid only for the duration of the call.
    /// A subscriber that keeps one must add its own reference.
    /// </summary>
    public delegate void COMUserProgressEventHandler(IntPtr pIDataObject);
    public delegate void COMJobQueueEligibleJobEventHandler(IntPtr pIJob);
    public delegate void COMJobQueueJobEventHandler(IntPtr pIJob);
    /// <summary>
    /// isDisabled arrives as 1 or 0, converted from bool by the adapters.
    /// </summary>
    public delegate void COMJobQueueStatusEventHandler(int isDisabled);
    public delegate void COMJobSchedulerEventHandler(int isDisabled);
    public delegate void COMFieldServiceStateChangedEventHandler(IntPtr pIDataObject);
    public delegate void COMParameterFunctionProxyEventHandler(IntPtr pIDataObject);

    // Each adapter is attached to an event of the pure object and forwards it to the COM subscribers
    // of the wrapper's event, the .NET values turned into COM ones.

    public class PerformerNotifyAdapter
    {
        /// <summary>
        /// Null while no COM subscriber is attached; the ?. call then makes the event a no-op.
        /// </summary>
        public COMPerformerEventHandler ValueChangedDelegate;

        public void AdoptedEvent(PerformerStatus status)
        {
            // The PerformerStatus value is passed as its underlying int.
            ValueChangedDelegate?.Invoke((int)status);
        }
    }

    public class PerformerProgressNotifyAdapter
    {
        public COMPerformerProgressEventHandler ValueChangedDelegate;

        public void AdoptedEvent(int progress, int completion)
        {
            ValueChangedDelegate?.Invoke(progress, completion);
        }
    }

    public class UserProgressNotifyAdapter
    {
        public COMUserProgressEventHandler UserProgressDelegate;

        public void innerDelegate(IDataObject progressInfo)
        {
            // A null progressInfo still raises the event, with a zero pointer.
            EventArgument.Pass(progressInfo, ComUtils.IPMSDataObjectGuid, pointer => UserProgressDelegate?.Invoke(pointer));
        }
    }

    public class JobQueueEligibleJobNotifyAdapter
    {
        public COMJobQueueEligibleJobEventHandler EligibleJobDelegate;

        public void AoptedEvent(IJob job)
        {
            // Same path as the other object events: converted to IPMSJob, raised, then released.
            EventArgument.Pass(job, ComUtils.IPMSJobGuid, pointer => EligibleJobDelegate?.Invoke(pointer));
        }
    }

    public class JobQueueNotifyAdapter
    {
        public COMJobQueueJobEventHandler JobQueueJobAddedDelegate;
        public COMJobQueueJobEventHandler JobQueueJobRemovedDelegate;
        public COMJobQueueStatusEventHandler JobQueueStatusDelegate;

        public void AdoptedJobAddedEvent(IJob job)
        {
            EventArgument.Pass(job, ComUtils.IPMSJobGuid, pointer => JobQueueJobAddedDelegate?.Invoke(pointer));
        }

        public void AdoptedJobRemovedEvent(IJob job)
        {
            EventArgument.Pass(job, ComUtils.IPMSJobGuid, pointer => JobQueueJobRemovedDelegate?.Invoke(pointer));
        }

        public void AdoptedJobStatusEvent(bool isDisabled)
        {
            // The bool becomes the COM-style 1 or 0.
            JobQueueStatusDelegate?.Invoke(isDisabled ? 1 : 0);
        }
    }

    public class JobSchedulerNotifyAdapter
    {
        public COMJobSchedulerEventHandler JobSchedulerChangedDelegate;

        public void AdoptedEvent(bool isDisabled)
        {
            JobSchedulerChangedDelegate?.Invoke(isDisabled ? 1 : 0);
        }
    }

    public class FieldServiceStateChangedNotifyAdapter
    {
        public COMFieldServiceStateChangedEventHandler ValueChangedDelegate;

        public void AdoptedFieldServiceStateChanged(IDataObject state)
        {
            EventArgument.Pass(state, ComUtils.IPMSDataObjectGuid, pointer => ValueChangedDelegate?.Invoke(pointer));
        }
    }

    public class ParameterFunctionProxyNotifyAdapter
    {
        public COMParameterFunctionProxyEventHandler ValueChangedProxyDelegate;

        public void AdoptedProxyChangedEvent(IDataObject status)
        {
            EventArgument.Pass(status, ComUtils.IPMSDataObjectGuid, pointer => ValueChangedProxyDelegate?.Invoke(pointer));
        }
    }

    internal static class EventArgument
    {
        // Hands the object to the COM subscribers as a pointer to its COM interface riid, valid during the call.
        internal static void Pass(object pureObject, Guid riid, Action<IntPtr> raise)
        {
            // Stays zero for a null object, so the Release below does nothing.
            IntPtr pointer = IntPtr.Zero;
            // If the conversion throws, raise is never called and the exception goes back to the
            // source of the event.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref pointer);
            try
            {
                // The pointer is released in the finally even when a subscriber throws, so the
                // reference taken by QueryInterface never outlives the call.
                raise(pointer);
            }
            finally
            {
                ComUtils.Release(pointer);
            }
        }
    }
}
