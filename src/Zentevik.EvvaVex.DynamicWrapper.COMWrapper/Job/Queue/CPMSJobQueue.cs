/*
 * Exposes a .NET job queue object to COM callers by forwarding each COM interface method to the
 * matching .NET interface on pureInnerObject, the object held by ComBaseWrapper. Every forwarding
 * method follows one shape: it decides once whether to log entry and exit, clears its out
 * parameters, casts pureInnerObject to the needed interface, converts COM-style values (ints used
 * as flags or enums, raw interface pointers with GUIDs) to .NET values and back, and turns every
 * failure into the exception returned by ComUtils.ParseException. That exception is rethrown only
 * after the exit has been logged. Event subscriptions from COM are routed through adapter objects
 * that attach to the inner object's .NET events on the first subscription and detach once no COM
 * handlers remain. The constructor resolves the inner job queue type by name and creates an
 * instance only when the object is being activated from outside through COM.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.Job;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Queue
{
    /// <summary>
    /// CPMSJobQueue generated .Net implementation of the MIP COM DORLELIOJobQueue class
    /// </summary>
    [Guid("3FFB4832-B9AE-11D2-98AE-0060080C2762"),
     ClassInterface(ClassInterfaceType.None),
     ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobQueueEligibleJobNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobQueueNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    [ProgId("CPMSJobQueue.EVM")]
    [ComVisible(true)]
    public class CPMSJobQueue : ComBaseWrapper,IPMSDataAttributeFactory,IPMSDataAttributeValueFactory,IPMSDataObjectFactory,IPMSGetDataDictionary,IPMSJobQueue,IPMSJobQueueAutoDisable,IPMSJobQueueSchedule
    {
        #region IPMSDataAttributeFactory
        /// <summary>
        /// Recomputed on every access by casting pureInnerObject, so it is null whenever the inner
        /// object does not implement IDataAttributeFactory; the method below checks for that and
        /// raises a FailException instead of calling through a null reference.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef { get { return (pureInnerObject as IDataAttributeFactory); } }
        /// <summary>
        /// Creates a data attribute through the inner factory and hands it back as the COM
        /// interface named by riid; Tag arrives as a signed COM int and is reinterpreted as uint
        /// before the .NET call.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref System.Guid riid, out System.IntPtr ppIDataAttribute)
        {
            // Holds the translated exception so that the finally block can pass it to LogExit and
            // the method can rethrow it only after the exit line has been written.
            System.Exception unwrappedCOMException = null;
            // Read once per call and keyed by the interface name, so the entry and exit log lines
            // of one call are either both written or both skipped.
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            // The out pointer is cleared before any work, so every failing path leaves the COM
            // caller with a null pointer and never an unassigned one.
            ppIDataAttribute = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");

                // Stays null until the inner factory returns; the FailException branch skips the
                // hand-back entirely.
                object resultPureDotnet = null;
                if (IDataAttributeFactoryRef != null)
                {
                    // In the default unchecked context the (uint) cast keeps the bit pattern, so a
                    // Tag of -1 reaches CreateDataAttribute as 4294967295 instead of raising an
                    // overflow.
                    resultPureDotnet = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");

                // Turns the .NET result into a pointer for the interface the caller asked for in
                // riid and writes it into ppIDataAttribute; this only runs when no exception
                // occurred earlier in the try block.
                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIDataAttribute);
            }
            catch (System.Exception ex)
            {
                // Every exception, including the FailException raised just above, goes through
                // ComUtils.ParseException, and the object it returns is what the COM caller
                // eventually receives.
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                // The exit is logged together with the translated exception, which is null on
                // success, so failures are recorded even though the rethrow happens after this
                // block.
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", unwrappedCOMException);
            }
            // Rethrowing outside the try block keeps the translated exception from being caught
            // and translated a second time by the catch above.
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        #endregion //IPMSDataAttributeFactory

        #region IPMSDataAttributeValueFactory
        /// <summary>
        /// Same per-access cast as the attribute factory property; null means the inner object does
        /// not implement IDataAttributeValueFactory.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef { get { return (pureInnerObject as IDataAttributeValueFactory); } }
        /// <summary>
        /// The COM parameter order puts the representation before the Tag, and the .NET call keeps
        /// that order; Tag is again reinterpreted as uint.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref System.Guid riid, out System.IntPtr ppIDataAttributeValue)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            ppIDataAttributeValue = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");

                object resultPureDotnet = null;
                if (IDataAttributeValueFactoryRef != null)
                {
                    // Arguments stay in the COM order, representation first and then tag, and are
                    // not reordered for the .NET call.
                    resultPureDotnet = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");

                // The created value object is returned as the interface identified by riid through
                // ppIDataAttributeValue.
                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIDataAttributeValue);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        #endregion //IPMSDataAttributeValueFactory

        #region IPMSDataObjectFactory
        /// <summary>
        /// Null when the inner object cannot create data objects, which createDataObject reports as
        /// a FailException.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef { get { return (pureInnerObject as IDataObjectFactory); } }
        /// <summary>
        /// Creates a data object of the given type name and returns it as the COM interface named
        /// by riid; the type string is passed through unchanged.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            ppIDataObject = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");

                object resultPureDotnet = null;
                if (IDataObjectFactoryRef != null)
                {
                    resultPureDotnet = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");

                // Runs only after CreateDataObject returned; its result is written to
                // ppIDataObject as the interface the caller requested.
                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIDataObject);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        #endregion //IPMSDataObjectFactory

        #region IPMSGetDataDictionary
        /// <summary>
        /// The cast target is the public IGetDataDictionary interface, written out in full, and it
        /// is shared by both dictionary methods below.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef { get { return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary); } }
        /// <summary>
        /// Returns the inner object's Dictionary property as the COM interface named by riid; no
        /// argument from the caller reaches the .NET side.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out System.IntPtr ppIDataDictionary)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            ppIDataDictionary = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");

                object resultPureDotnet = null;
                if (IGetDataDictionaryRef != null)
                {
                    // A property read rather than a method call; whatever it returns, null
                    // included, is passed to the hand-back step unchanged.
                    resultPureDotnet = IGetDataDictionaryRef.Dictionary;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");

                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIDataDictionary);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Reads the version, issuer and modality of the data dictionary from three separate
        /// properties of the same inner interface and returns them as COM strings.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out System.String pbstrVersion, out System.String pbstrIssuer, out System.String pbstrModality)
        {
            // All three out strings start as null, so each one is assigned on every path,
            // including when the inner object lacks the interface.
            pbstrVersion = pbstrIssuer = null; pbstrModality = null; System.Exception unwrappedCOMException = null;

            System.Boolean logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");

                if (IGetDataDictionaryRef != null)
                {
                    // The properties are read one after another; if a later read throws, the
                    // values already assigned stay in their out parameters while the call still
                    // fails.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        #endregion //IPMSGetDataDictionary

        #region IPMSJobQueue
        /// <summary>
        /// Cast shared by every IPMSJobQueue method; null means the inner object is not an
        /// IJobQueue.
        /// </summary>
        private IJobQueue IJobQueueRef { get { return (pureInnerObject as IJobQueue); } }
        /// <summary>
        /// Deletes a job that the COM caller passes as a raw interface pointer; riid must identify
        /// the job interface, and the pointer is mapped back to its .NET wrapper before the queue
        /// sees it.
        /// </summary>
        void IPMSJobQueue.deleteJob(ref System.Guid riid, System.IntPtr pIJob)
        {
            System.Exception unwrappedCOMException = null;

            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.deleteJob");

                // The interface id is checked before pIJob is touched, so a mismatched riid is
                // rejected by the exception CheckGUIDAndThrowException raises, without converting
                // the pointer.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSJobGuid);

                // The pointer is converted to a .NET wrapper through PureDotnetWrapperFactory
                // under the name "CPMSJob", and this happens before the check that the inner
                // object supports IJobQueue.
                object pureIJob = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob");

                if (IJobQueueRef != null)
                {
                    // The `as IJob` cast yields null rather than throwing when the wrapper does
                    // not implement IJob, so DeleteJob can receive null.
                    IJobQueueRef.DeleteJob(pureIJob as IJob);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.deleteJob", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Submits a job that carries a data object; riid1 describes the incoming data object
        /// pointer and must equal IPMSDataObjectGuid, while riid2 chooses the interface of the
        /// returned job. The name, type, submitter and the two date strings pass through unparsed.
        /// </summary>
        void IPMSJobQueue.submitContextJob(System.String name, System.String type, ref System.Guid riid1, System.IntPtr pIDataObject, System.Int32 priority, System.String submitter, System.String earliestDT, System.String latestDT, System.Int32 retainTime, ref System.Guid riid2, out System.IntPtr ppIJob)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            ppIJob = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.submitContextJob");

                // Only the incoming interface id is checked here; riid2 is not checked in this
                // method and is passed to the hand-back step as given.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);

                // The data object pointer is mapped to its .NET wrapper under the name
                // "CPMSDataObject" and later passed as IDataObject, which is null when the wrapper
                // lacks that interface.
                object pureIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                object resultPureDotnet = null;
                if (IJobQueueRef != null)
                {
                    // priority and retainTime are passed as the same ints the caller supplied,
                    // with no range check in this method.
                    resultPureDotnet = IJobQueueRef.SubmitContextJob(name, type, pureIDataObject as IDataObject, priority, submitter, earliestDT, latestDT, retainTime);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");

                // The new job returned by the queue is exposed to the caller as the interface
                // named by riid2.
                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid2, ref ppIJob);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.submitContextJob", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }

        /// <summary>
        /// Same steps and checks as submitContextJob; the only difference is that the queue's
        /// SubmitJob is called instead of SubmitContextJob.
        /// </summary>
        void IPMSJobQueue.submitJob(System.String name, System.String type, ref System.Guid riid1, System.IntPtr pIDataObject, System.Int32 priority, System.String submitter, System.String earliestDT, System.String latestDT, System.Int32 retainTime, ref System.Guid riid2, out System.IntPtr ppIJob)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            ppIJob = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.submitJob");

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);

                // The same "CPMSDataObject" wrapper lookup as in submitContextJob, done before the
                // queue interface is checked.
                object pureIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                object resultPureDotnet = null;

                if (IJobQueueRef != null)
                {
                    resultPureDotnet = IJobQueueRef.SubmitJob(name, type, pureIDataObject as IDataObject, priority, submitter, earliestDT, latestDT, retainTime);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");

                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid2, ref ppIJob);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.submitJob", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Forwards to EnabledMode with no arguments; the only possible result is success or a
        /// translated exception.
        /// </summary>
        void IPMSJobQueue.enabledMode()
        {
            System.Exception unwrappedCOMException = null;

            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.enabledMode");

                if (IJobQueueRef != null)
                {
                    IJobQueueRef.EnabledMode();
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.enabledMode", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Forwards to DisabledMode; like enabledMode it returns nothing beyond a possible
        /// translated exception.
        /// </summary>
        void IPMSJobQueue.disabledMode()
        {
            System.Exception unwrappedCOMException = null;

            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.disabledMode");

                if (IJobQueueRef != null)
                {
                    IJobQueueRef.DisabledMode();
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.disabledMode", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
            {
                throw unwrappedCOMException;
            }
            return;
        }
        /// <summary>
        /// Sets the queue's disabling mode from a COM int by casting it to the DisablingMode enum.
        /// </summary>
        void IPMSJobQueue.setDisablingMode(System.Int32 mode)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.setDisablingMode");

                if (IJobQueueRef != null)
                {
                    // C# enum casts do not validate, so any int is stored as a DisablingMode value
                    // even when it matches no named member.
                    IJobQueueRef.DisablingMode = (DisablingMode)mode;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.setDisablingMode", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
            {
                throw unwrappedCOMException;
            }
            return;
        }
        /// <summary>
        /// Returns the queue's MaxNrCancelledJobs limit through pNrJobs.
        /// </summary>
        void IPMSJobQueue.getMaxNrCancelledJobs(out System.Int32 pNrJobs)
        {
            // Preset to 0 so that the out value is defined on the failure paths.
            pNrJobs = 0;
            System.Exception unwrappedCOMException = null;

            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getMaxNrCancelledJobs");

                if (IJobQueueRef != null)
                {
                    pNrJobs = IJobQueueRef.MaxNrCancelledJobs;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getMaxNrCancelledJobs", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)  throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Same pattern as getMaxNrCancelledJobs, reading MaxNrFailedJobs; pNrJobs stays 0 when the
        /// call fails before the read.
        /// </summary>
        void IPMSJobQueue.getMaxNrFailedJobs(out System.Int32 pNrJobs)
        {
            pNrJobs = 0;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getMaxNrFailedJobs");

                if (IJobQueueRef != null)
                {
                    pNrJobs = IJobQueueRef.MaxNrFailedJobs;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getMaxNrFailedJobs", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Same pattern again for MaxNrCompletedJobs; the three limits are the values supplied to
        /// init.
        /// </summary>
        void IPMSJobQueue.getMaxNrCompletedJobs(out System.Int32 pNrJobs)
        {
            pNrJobs = 0;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getMaxNrCompletedJobs");

                if (IJobQueueRef != null)
                {
                    pNrJobs = IJobQueueRef.MaxNrCompletedJobs;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getMaxNrCompletedJobs", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Filters the queue's jobs by type names and job states and returns the resulting
        /// collection as the interface named by riid; the type array goes through as is, while the
        /// state ints are converted one by one.
        /// </summary>
        void IPMSJobQueue.getJobs(System.Int32 nrJobTypes, string[] types, System.Int32 nrJobStates, System.Int32[] states, ref System.Guid riid, out System.IntPtr ppIOrderedCollection)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            ppIOrderedCollection = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getJobs");

                object resultPureDotnet = null;
                if (IJobQueueRef != null)
                {
                    // The array is sized from nrJobStates and not from states.Length; 0 gives an
                    // empty array, a negative count makes the allocation throw OverflowException,
                    // and a count larger than states.Length makes the loop throw
                    // IndexOutOfRangeException, all translated by the catch.
                    JobStatus[] states2 = new JobStatus[nrJobStates]; 
                    // Example: nrJobStates = 2 and states = {3, 5} give states2 = {(JobStatus)3,
                    // (JobStatus)5}; each value is cast without checking that it names a JobStatus
                    // member.
                    for (int i = 0; i < nrJobStates; i++)
                        states2[i] = (JobStatus)states[i];
                    // The converted arrays are handed to GetJobs in one call; any filtering
                    // happens in the inner queue.
                    resultPureDotnet = IJobQueueRef.GetJobs(types, states2);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");

                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIOrderedCollection);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getJobs", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Returns every job through the AllJobs property as the collection interface named by
        /// riid, without any filter.
        /// </summary>
        void IPMSJobQueue.getAllJobs(ref System.Guid riid, out System.IntPtr ppIOrderedCollection)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            ppIOrderedCollection = System.IntPtr.Zero;
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getAllJobs");

                object resultPureDotnet = null;
                if (IJobQueueRef != null)
                {
                    resultPureDotnet = IJobQueueRef.AllJobs;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");

                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIOrderedCollection);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getAllJobs", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Reads the disabling mode and returns the enum as its underlying int, the reverse of the
        /// cast done in setDisablingMode.
        /// </summary>
        void IPMSJobQueue.getDisablingMode(out System.Int32 pMode)
        {
            // 0 is also what callers see when the inner object lacks IJobQueue, because the out
            // value is set before the FailException is thrown.
            pMode = 0;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getDisablingMode");

                if (IJobQueueRef != null)
                {
                    pMode = (int)IJobQueueRef.DisablingMode;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getDisablingMode", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Reports whether the queue is disabled as a COM int flag.
        /// </summary>
        void IPMSJobQueue.isDisabled(out System.Int32 pFlag)
        {
            pFlag = 0;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.isDisabled");

                if (IJobQueueRef != null)
                {
                    // Maps the .NET bool to 1 for true and 0 for false; no other values are
                    // produced.
                    pFlag = IJobQueueRef.IsDisabled ? 1 : 0;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.isDisabled", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Returns the queue name as given to init; pName starts as null, so a failing call yields
        /// null.
        /// </summary>
        void IPMSJobQueue.getJobQueueName(out System.String pName)
        {
            pName = null;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getJobQueueName");

                if (IJobQueueRef != null)
                {
                    pName = IJobQueueRef.JobQueueName;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getJobQueueName", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Returns the queue's ID string; pId stays null when the call fails.
        /// </summary>
        void IPMSJobQueue.getID(out System.String pId)
        {
            pId = null;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getID");

                if (IJobQueueRef != null)
                {
                    pId = IJobQueueRef.ID;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.getID", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Initialises the inner queue with its name, the three job limits, a persistency directory
        /// and a redo flag; everything except the flag is passed through unchanged.
        /// </summary>
        void IPMSJobQueue.init(System.String name, System.Int32 maxNrCompletedJobs, System.Int32 maxNrCancelledJobs, System.Int32 maxNrFailedJobs, System.String persistencyDir, System.Int32 redoCompletedJobs)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueue");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.init");

                // COM has no bool here, so any non-zero redoCompletedJobs counts as true: 1, 2 and
                // -1 all become true, and only 0 gives false.
                bool bredoCompletedJobs = false;
                if (redoCompletedJobs != 0)
                    bredoCompletedJobs = true;
                if (IJobQueueRef != null)
                {
                    IJobQueueRef.Init(name, maxNrCompletedJobs, maxNrCancelledJobs, maxNrFailedJobs, persistencyDir, bredoCompletedJobs);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueue.init", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        #endregion //IPMSJobQueue

        #region IPMSJobQueueAutoDisable
        /// <summary>
        /// Separate cast for the auto-disable feature; an inner object can implement IJobQueue
        /// without IJobQueueAutoDisable, in which case both methods below fail.
        /// </summary>
        private IJobQueueAutoDisable IJobQueueAutoDisableRef { get { return (pureInnerObject as IJobQueueAutoDisable); } }
        /// <summary>
        /// Returns the AutoDisabled property as a COM flag, 1 for true and 0 for false, with 0 also
        /// left in place on failure.
        /// </summary>
        void IPMSJobQueueAutoDisable.isAutoDisabled(out System.Int32 pIsAutoDisabled)
        {
            pIsAutoDisabled = 0;
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueueAutoDisable");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.isAutoDisabled");

                if (IJobQueueAutoDisableRef != null)
                {
                    pIsAutoDisabled = IJobQueueAutoDisableRef.AutoDisabled ? 1 : 0;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueAutoDisableRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.isAutoDisabled", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Sets AutoDisabled from a COM int flag.
        /// </summary>
        void IPMSJobQueueAutoDisable.setAutoDisabled(System.Int32 b)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueueAutoDisable");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.setAutoDisabled");

                // As with init, any non-zero b means true, so 1 and -1 both enable the setting.
                bool autoDisabled = false;
                if (b != 0)
                    autoDisabled = true;

                if (IJobQueueAutoDisableRef != null)
                {
                    IJobQueueAutoDisableRef.AutoDisabled = autoDisabled;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueAutoDisableRef ");
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueAutoDisable.setAutoDisabled", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        #endregion //IPMSJobQueueAutoDisable

        #region IPMSJobQueueSchedule
        /// <summary>
        /// Null when the inner object does not implement IJobQueueSchedule, which getEligibleJob
        /// reports with a FailException.
        /// </summary>
        private IJobQueueSchedule IJobQueueScheduleRef { get { return (pureInnerObject as IJobQueueSchedule); } }
        /// <summary>
        /// Returns the job the queue currently considers eligible, as the interface named by riid.
        /// </summary>
        void IPMSJobQueueSchedule.getEligibleJob(ref System.Guid riid, out System.IntPtr ppIJobOut)
        {
            System.Exception unwrappedCOMException = null;
            System.Boolean logging = ComUtils.EntryExitLogging("IPMSJobQueueSchedule");
            ppIJobOut = System.IntPtr.Zero;

            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueSchedule.getEligibleJob");
                
                object resultPureDotnet = null;

                if (IJobQueueScheduleRef != null)
                {
                    // EligibleJob is read once, and the same object is both null-checked and
                    // handed back.
                    resultPureDotnet = IJobQueueScheduleRef.EligibleJob;
                    // A missing eligible job is not returned as a null pointer; a JobException is
                    // thrown instead and goes through ParseException like any other failure.
                    if (resultPureDotnet == null)
                        throw new JobException();
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IJobQueueScheduleRef ");

                ComUtils.returnPureAsRequestedCOMInterface(resultPureDotnet, riid, ref ppIJobOut);
            }
            catch (System.Exception ex)
            {
                unwrappedCOMException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobQueueSchedule.getEligibleJob", unwrappedCOMException);
            }
            if (unwrappedCOMException != null)
                throw unwrappedCOMException;
            return;
        }
        /// <summary>
        /// Holds the COM-side handlers for the eligible-job event; it is created on the first
        /// successful connect and set back to null on disconnect.
        /// </summary>
        private JobQueueEligibleJobNotifyAdapter eligibleJobNotifyAdapter;
        /// <summary>
        /// True while the adapter's AoptedEvent handler is attached to the inner object's
        /// JobQueueEligibleJob event; it guards against attaching twice.
        /// </summary>
        private bool eligibleConnected = false;
        /// <summary>
        /// Attaches at most once; if the inner object does not implement
        /// IJobQueueEligibleJobEvents, nothing is attached, the flag stays false and the adapter
        /// stays null.
        /// </summary>
        void ConnectToJobQueueEligibleJobNotify()
        {
            if (!eligibleConnected)
            {
                IJobQueueEligibleJobEvents eligibleJobEvents = pureInnerObject as IJobQueueEligibleJobEvents;
                if (eligibleJobEvents != null)
                {
                    eligibleJobNotifyAdapter = new JobQueueEligibleJobNotifyAdapter();
                    // A single handler on the inner event feeds every COM subscriber, because
                    // those subscribers are combined into the adapter's EligibleJobDelegate.
                    eligibleJobEvents.JobQueueEligibleJob += eligibleJobNotifyAdapter.AoptedEvent;
                    eligibleConnected = true;
                }
            }
        }
        /// <summary>
        /// Detaches from the inner event only when a connection exists and no COM handler remains
        /// in EligibleJobDelegate.
        /// </summary>
        void DisconnectToJobQueueEligibleJobNotify()
        {
            // Short-circuit evaluation means the adapter is only dereferenced after
            // eligibleConnected confirms that it was created.
            if (eligibleConnected && eligibleJobNotifyAdapter.EligibleJobDelegate == null)
            {
                IJobQueueEligibleJobEvents eligibleJobEvents = pureInnerObject as IJobQueueEligibleJobEvents;
                if (eligibleJobEvents != null)
                {
                    eligibleJobEvents.JobQueueEligibleJob -= eligibleJobNotifyAdapter.AoptedEvent;
                    // Dropping the adapter means the next subscription creates a fresh adapter and
                    // reattaches it through ConnectToJobQueueEligibleJobNotify.
                    eligibleJobNotifyAdapter = null;
                    eligibleConnected = false;
                }
            }
            // Called on every removal, including removals that leave the subscription in place
            // because handlers remain.
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }
        /// <summary>
        /// COM subscriptions enter through these accessors: add makes sure the adapter is connected
        /// before it stores the handler, and remove drops the handler before it tries to
        /// disconnect.
        /// </summary>
        public event COMJobQueueEligibleJobEventHandler onJobQueueEligibleJobAvailable
        {
            add
            {
                ConnectToJobQueueEligibleJobNotify();
                // Delegate.Combine with a null first argument returns value itself, so the first
                // subscriber becomes the whole delegate.
                eligibleJobNotifyAdapter.EligibleJobDelegate = (COMJobQueueEligibleJobEventHandler)System.Delegate.Combine(eligibleJobNotifyAdapter.EligibleJobDelegate, value);
            }
            remove
            {
                // Delegate.Remove takes out the last matching entry, so a handler added twice must
                // be removed twice before the delegate becomes null and the disconnect below
                // detaches.
                eligibleJobNotifyAdapter.EligibleJobDelegate = (COMJobQueueEligibleJobEventHandler)System.Delegate.Remove(eligibleJobNotifyAdapter.EligibleJobDelegate, value);
                DisconnectToJobQueueEligibleJobNotify();
            }
        }
        #endregion //IPMSJobQueueSchedule

        #region IPMSJobQueueNotify
        /// <summary>
        /// Shared by all three job queue events below; one adapter carries a separate delegate for
        /// each of them.
        /// </summary>
        JobQueueNotifyAdapter jobQueueNotifyAdapter;
        /// <summary>
        /// True while the adapter's three handlers are attached to the inner object's added,
        /// removed and status events.
        /// </summary>
        bool jobQueueConnected = false;

        /// <summary>
        /// Attaches all three inner events together on the first subscription to any one of them,
        /// provided the inner object implements IJobQueueEvents.
        /// </summary>
        void ConnectToJobQueueNotify()
        {
            if (!jobQueueConnected)
            {
                IJobQueueEvents jobQueueEvents = pureInnerObject as IJobQueueEvents;
                if (jobQueueEvents != null)
                {
                    jobQueueNotifyAdapter = new JobQueueNotifyAdapter();
                    jobQueueEvents.JobQueueJobAdded += jobQueueNotifyAdapter.AdoptedJobAddedEvent;
                    jobQueueEvents.JobQueueJobRemoved += jobQueueNotifyAdapter.AdoptedJobRemovedEvent;
                    jobQueueEvents.JobQueueStatusChanged += jobQueueNotifyAdapter.AdoptedJobStatusEvent;
                    jobQueueConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches only when all three delegates are empty. Example: once every status handler is
        /// removed, an onJobQueueJobAdded handler that remains still keeps all three inner
        /// subscriptions attached.
        /// </summary>
        void DisconnectToJobQueueNotify()
        {
            if (jobQueueConnected &&
                jobQueueNotifyAdapter.JobQueueJobAddedDelegate == null &&
                jobQueueNotifyAdapter.JobQueueJobRemovedDelegate == null &&
                jobQueueNotifyAdapter.JobQueueStatusDelegate == null)
            {
                IJobQueueEvents jobQueueEvents = pureInnerObject as IJobQueueEvents;
                if (jobQueueEvents != null)
                {
                    // The same three adapter methods that were attached in ConnectToJobQueueNotify
                    // are removed here, leaving the inner object without references to this
                    // adapter.
                    jobQueueEvents.JobQueueJobAdded -= jobQueueNotifyAdapter.AdoptedJobAddedEvent;
                    jobQueueEvents.JobQueueJobRemoved -= jobQueueNotifyAdapter.AdoptedJobRemovedEvent;
                    jobQueueEvents.JobQueueStatusChanged -= jobQueueNotifyAdapter.AdoptedJobStatusEvent;
                    jobQueueNotifyAdapter = null;
                    jobQueueConnected = false;
                    // The immediate cleanup call runs only when a detach actually happened, while
                    // the plain SuggestCleanup below runs on every removal.
                    Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanupNow();
                }
            }
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Status-change subscription; it shares the connection with the added and removed events,
        /// so adding here also attaches those inner events.
        /// </summary>
        public event COMJobQueueStatusEventHandler onJobQueueStatusChanged
        {
            add
            {
                ConnectToJobQueueNotify();
                // Same Combine pattern as the eligible-job event, stored in the adapter's status
                // delegate.
                jobQueueNotifyAdapter.JobQueueStatusDelegate = (COMJobQueueStatusEventHandler)System.Delegate.Combine(jobQueueNotifyAdapter.JobQueueStatusDelegate, value);
            }
            remove
            {
                // After removal the disconnect check sees whether all three adapter delegates are
                // now null.
                jobQueueNotifyAdapter.JobQueueStatusDelegate = (COMJobQueueStatusEventHandler)System.Delegate.Remove(jobQueueNotifyAdapter.JobQueueStatusDelegate, value);
                DisconnectToJobQueueNotify();
            }
        }

        /// <summary>
        /// Job-added subscription, routed through JobQueueJobAddedDelegate on the shared adapter.
        /// </summary>
        public event COMJobQueueJobEventHandler onJobQueueJobAdded
        {
            add
            {
                ConnectToJobQueueNotify();
                jobQueueNotifyAdapter.JobQueueJobAddedDelegate = (COMJobQueueJobEventHandler)System.Delegate.Combine(jobQueueNotifyAdapter.JobQueueJobAddedDelegate, value);
            }
            remove
            {
                jobQueueNotifyAdapter.JobQueueJobAddedDelegate = (COMJobQueueJobEventHandler)System.Delegate.Remove(jobQueueNotifyAdapter.JobQueueJobAddedDelegate, value);
                DisconnectToJobQueueNotify();
            }
        }

        /// <summary>
        /// Job-removed subscription, using the same COMJobQueueJobEventHandler delegate type as
        /// onJobQueueJobAdded but a separate delegate on the adapter.
        /// </summary>
        public event COMJobQueueJobEventHandler onJobQueueJobRemoved
        {
            add
            {
                ConnectToJobQueueNotify();
                jobQueueNotifyAdapter.JobQueueJobRemovedDelegate = (COMJobQueueJobEventHandler)System.Delegate.Combine(jobQueueNotifyAdapter.JobQueueJobRemovedDelegate, value);
            }
            remove
            {
                jobQueueNotifyAdapter.JobQueueJobRemovedDelegate = (COMJobQueueJobEventHandler)System.Delegate.Remove(jobQueueNotifyAdapter.JobQueueJobRemovedDelegate, value);
                DisconnectToJobQueueNotify();
            }
        }
        #endregion //IPMSJobQueueNotify

        /// <summary>
        /// Creates the wrapper. The inner job queue type is looked up by its full name on every
        /// construction, and an instance is created only for external COM activation.
        /// </summary>
        public CPMSJobQueue()
            : base()
        {
            try
            {
                System.Type cl = null;

                // The type is resolved through AssemblyUtil.GetType from a string instead of a
                // compile-time reference, so this assembly does not reference the implementing
                // type directly.
                cl = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Base.Job.Queue.JobQueue");

                // When the call context is not an external COM activation, no inner object is
                // created here and PureDotnetObject keeps whatever the base constructor left in
                // it.
                if (ComUtils.callContextIsExternalCOMActivation())
                    PureDotnetObject = System.Activator.CreateInstance(cl);
            }
            catch (System.Exception e)
            {
                // Any failure in the lookup or the construction is passed to LogUnexpectedError,
                // and the exception it returns is thrown from the constructor, so creation fails.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }
        #region COMRegisterFunction

        /// <summary>
        /// Called to register the Com Wrapper for a job queue (internal mip public instance)
        /// </summary>
        /// <param name="type">ignored</param>
        [ComRegisterFunction]
        public static void COMRegisterFunction(System.Type type)
        {
            // Registration delegates to CustomRegistration with true, the same class GUID as the
            // Guid attribute, a second GUID and a description string; the type parameter is not
            // used.
            CustomRegistration.ComRegisterFunction(true, "{3FFB4832-B9AE-11D2-98AE-0060080C2762}", "{6A8EE921-643B-11d3-8C9F-00C04F9DE824}", "JobHandling application");
        }

        [ComUnregisterFunction]
        public static void COMUnregisterFunction(System.Type type)
        {
            // Unregistration calls the same CustomRegistration.ComRegisterFunction with identical
            // arguments except for the leading false.
            CustomRegistration.ComRegisterFunction(false, "{3FFB4832-B9AE-11D2-98AE-0060080C2762}", "{6A8EE921-643B-11d3-8C9F-00C04F9DE824}", "JobHandling application");
        }
        #endregion //COMRegisterFunction

    }
}
