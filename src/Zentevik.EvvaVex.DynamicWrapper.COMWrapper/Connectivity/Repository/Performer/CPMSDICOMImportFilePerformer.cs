/*
 * Exposes a .NET performer object to COM clients by forwarding every call on the COM interfaces to
 * the matching .NET interface on the wrapped object held in pureInnerObject. Each forwarding
 * method casts the inner object afresh, calls it, and converts the result: bools become 1 or 0,
 * enums become Int32, and object results are turned into a COM pointer for the interface the
 * caller names by riid. Failures are parsed, written to the exit log, and rethrown only after
 * logging finishes. Three public events hook adapters onto the inner object's events on first
 * subscription and unhook them when the last handler goes. The constructor picks the wrapped type
 * by name, and the static functions add or remove the COM registration.
 */
#region

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

#endregion

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
    #region Enumerations
    #endregion

    #region Public Interfaces
    #endregion

    #region Private Interfaces
    #endregion

    #region Public CoType Classes
    #endregion

    #region Public Co Class Interfaces
    #endregion

    #region Public Co Classes
    #endregion

    #region Private Co Class Interfaces
    #endregion

    #region Private Co Classes
    /// <summary>
    /// The Guid here is the same string passed to CustomRegistration in both registration functions
    /// below, so changing one without the other breaks registration. ClassInterface None means COM
    /// clients reach the object only through the interfaces it implements explicitly. The three
    /// ComSourceInterfaces line up one to one with the three public events further down:
    /// onPerformerChanged, onPerformerProgressChanged and onUserProgress.
    /// </summary>
    [Guid("2433D084-AF0A-11d3-8CCC-00C04F9DE824")]
    [ProgId("CPMSDICOMImportFilePerformer.EVM")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof (IPMSPerformerNotify), typeof (IPMSPerformerProgressNotify), typeof (IPMSUserProgressNotify))]
    [ComVisible(true)]
    public class CPMSDICOMImportFilePerformer : ComBaseWrapper, IPMSPerformer, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSCancel
    {
        /// <summary>
        /// Adapter that holds the combined COM handlers for onPerformerChanged. It is created by
        /// ConnectToPerformerNotify on the first subscription and set back to null when the last
        /// handler is removed, so a later subscription starts with a fresh adapter.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter;
        /// <summary>
        /// True while the adapter's AdoptedEvent is hooked to the inner object's PerformerChanged
        /// event. It stops a second subscriber from creating a second adapter or hooking the inner
        /// event twice.
        /// </summary>
        private bool performerConnected = false;
        /// <summary>
        /// Same lifecycle as performerNotifyAdapter, but it serves onPerformerProgressChanged and
        /// the inner PerformerProgressChanged event.
        /// </summary>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        /// <summary>
        /// Guards the hook on PerformerProgressChanged, just as performerConnected does for the
        /// performer event.
        /// </summary>
        private bool progressConnected = false;
        /// <summary>
        /// Unlike the other two adapters, this one stores its COM handlers in UserProgressDelegate
        /// and is hooked to the inner event through innerDelegate rather than AdoptedEvent.
        /// </summary>
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
        /// <summary>
        /// Guards the hook on the inner UserProgressChanged event, so at most one adapter is
        /// attached at a time.
        /// </summary>
        private bool userProgressConnected = false;

        #region IPMSCancel Members

        /// <summary>
        /// Evaluated with a fresh 'as' cast on every access and never cached. Each IPMSCancel
        /// method therefore casts twice, once to test for null and once to call. A wrapped object
        /// that does not implement ICancel yields null here, and the caller gets a FailException
        /// instead of an invalid-cast error.
        /// </summary>
        private ICancel ICancelRef
        {
            get { return pureInnerObject as ICancel; }
        }

        /// <summary>
        /// Forwards the abort request to ICancel.AbortRequest. Like every COM method in this class,
        /// it logs entry and exit only when EntryExitLogging enables it for the interface name.
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            // The exception is held in a local rather than rethrown inside the catch. That way the
            // finally block can pass it to LogExit, and it is thrown only once the exit record has
            // been written.
            Exception ex = null;
            // The logging switch is read once per call and keyed by the COM interface name, so the
            // entry and exit records of a single call are either both written or both skipped.
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
                }
                if (null != ICancelRef)
                {
                    ICancelRef.AbortRequest();
                }
                else
                {
                    // This FailException is raised inside the try block, so it goes through
                    // ParseException and the exit log exactly like a failure from the inner
                    // object.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception exc)
            {
                // What gets thrown is the result of ParseException, not the raw exception, so COM
                // callers see the translated form.
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", ex);
                }
            }
            // Rethrown after the finally block. When the call succeeds, ex stays null and the
            // method returns normally.
            if (ex != null) throw ex;
        }

        /// <summary>
        /// pAbortFlag is set to 0 before anything can fail. A caller that ignores the error
        /// therefore reads "not aborted" rather than an unassigned value.
        /// </summary>
        void IPMSCancel.getAbortFlag(out Int32 pAbortFlag)
        {
            pAbortFlag = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
                }
                if (null != ICancelRef)
                {
                    // The bool is mapped to the COM integer convention. For example, AbortFlag
                    // true gives 1 and false gives 0; no other value is produced.
                    pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Separate from abortRequest: it calls ICancel.CancelRequest, and its state is read back
        /// through getCancelFlag, not getAbortFlag.
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
                }
                if (null != ICancelRef)
                {
                    ICancelRef.CancelRequest();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Reports ICancel.CancelFlag as 1 or 0. The out value stays 0 when the inner object does
        /// not support ICancel or the read throws.
        /// </summary>
        void IPMSCancel.getCancelFlag(out Int32 pCancelFlag)
        {
            pCancelFlag = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
                }
                if (null != ICancelRef)
                {
                    pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", ex);
                }
            }
            if (ex != null) throw ex;
        }

        #endregion

        #region IPMSDataAttributeFactory Members

        /// <summary>
        /// Recomputed on each access by casting pureInnerObject. It is null when the wrapped object
        /// is not an IDataAttributeFactory.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef
        {
            get { return pureInnerObject as IDataAttributeFactory; }
        }

        /// <summary>
        /// Creates an attribute through the inner factory and returns it as a raw COM pointer for
        /// the interface the caller names in riid. ppIDataAttribute is cleared first, so any
        /// failure leaves the caller holding IntPtr.Zero.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(Int32 Tag, Int32 dorlelioRepresentation, Int32 dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            ppIDataAttribute = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                Object pureresult = null;
                if (null != IDataAttributeFactoryRef)
                {
                    // The tag arrives as a signed Int32 over COM and is reinterpreted as UInt32.
                    // In the default unchecked context a value of -2 becomes 4294967294, so tags
                    // with the high bit set keep their bit pattern. The two representation
                    // arguments and type are passed through unchanged.
                    pureresult = IDataAttributeFactoryRef.CreateDataAttribute((UInt32) Tag, dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // Turns the .NET result into a pointer for riid and writes it into the out
                // parameter by ref. It runs only after the factory call succeeded.
                ComUtils.returnPureAsRequestedCOMInterface(pureresult, riid, ref ppIDataAttribute);
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", ex);
                }
            }
            if (ex != null) throw ex;
        }

        #endregion

        #region IPMSDataAttributeValueFactory Members

        /// <summary>
        /// Fresh cast on each access. It is null when the wrapped object is not an
        /// IDataAttributeValueFactory.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get { return pureInnerObject as IDataAttributeValueFactory; }
        }

        /// <summary>
        /// The argument order differs from createDataAttribute: the representation comes first and
        /// Tag second. Both are Int32, so swapping them would compile and silently pass the wrong
        /// values.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(Int32 dorlelioRepresentation, Int32 Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                Object pureresult = null;
                if (null != IDataAttributeValueFactoryRef)
                {
                    // Tag gets the same signed-to-unsigned reinterpretation as in
                    // createDataAttribute. Note that the inner call takes the representation first
                    // and the tag second.
                    pureresult = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (UInt32) Tag, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // Converts the created value to the COM interface requested by riid. It is skipped
                // when creation throws, which leaves ppIDataAttributeValue at IntPtr.Zero.
                ComUtils.returnPureAsRequestedCOMInterface(pureresult, riid, ref ppIDataAttributeValue);
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", ex);
                }
            }
            if (ex != null) throw ex;
        }

        #endregion

        #region IPMSDataObjectFactory Members

        /// <summary>
        /// Fresh cast on each access. It is null when the wrapped object is not an
        /// IDataObjectFactory.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef
        {
            get { return pureInnerObject as IDataObjectFactory; }
        }

        /// <summary>
        /// The type string is handed to IDataObjectFactory.CreateDataObject unchanged. The result
        /// is returned as a pointer for riid, and the pointer stays IntPtr.Zero on any failure.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                Object pureresult = null;
                if (null != IDataObjectFactoryRef)
                {
                    pureresult = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureresult, riid, ref ppIDataObject);
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", ex);
                }
            }
            if (ex != null) throw ex;
        }

        #endregion

        #region IPMSGetDataDictionary Members

        /// <summary>
        /// Backs both IPMSGetDataDictionary methods. It is null when the wrapped object is not an
        /// IGetDataDictionary.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get { return pureInnerObject as IGetDataDictionary; }
        }

        /// <summary>
        /// Reads the inner Dictionary property and converts it to the COM interface requested by
        /// riid. The out pointer is cleared first so failures return IntPtr.Zero.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                Object pureresult = null;
                if (null != IGetDataDictionaryRef)
                {
                    pureresult = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureresult, riid, ref ppIDataDictionary);
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Returns the three identifying strings of the dictionary through out parameters, read
        /// from three separate inner properties.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outs start as null. They are filled in the order version, issuer,
            // modality, so if a later property throws, the earlier outs already hold their values
            // when the exception is rethrown.
            pbstrModality = pbstrIssuer = pbstrVersion = null;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (null != IGetDataDictionaryRef)
                {
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", ex);
                }
            }
            if (ex != null) throw ex;
        }

        #endregion

        #region IPMSPerformer Members

        /// <summary>
        /// Backs every IPMSPerformer method. It is recast on each access and is null when the
        /// wrapped object is not an IPerformer.
        /// </summary>
        private IPerformer IPerformerRef
        {
            get { return pureInnerObject as IPerformer; }
        }

        /// <summary>
        /// Forwards to IPerformer.Destroy. The wrapper keeps its pureInnerObject reference and its
        /// event hooks; only the inner object is told to destroy.
        /// </summary>
        void IPMSPerformer.destroy()
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.Destroy();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Forwards to IPerformer.EnabledMode. Its counterpart is disabledMode, and the resulting
        /// state can be read back through isDisabled.
        /// </summary>
        void IPMSPerformer.enabledMode()
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.EnabledMode();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Forwards to IPerformer.DisabledMode. The effect can be observed through isDisabled,
        /// which reports 1 while the inner performer says it is disabled.
        /// </summary>
        void IPMSPerformer.disabledMode()
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.DisabledMode();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Forwards to IPerformer.Resume with no arguments. Any precondition on the performer's
        /// state is enforced by the inner object, not here.
        /// </summary>
        void IPMSPerformer.resume()
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.Resume();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Forwards to IPerformer.Start. Setup values reach the inner performer separately, through
        /// init and setStartValues, which take a data object.
        /// </summary>
        void IPMSPerformer.start()
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.Start();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// The COM integer is cast straight to PerformerRunMode. C# enum casts do not check range,
        /// so a number with no named member is still stored as that number.
        /// </summary>
        void IPMSPerformer.setRunMode(Int32 mode)
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
                }
                if (null != IPerformerRef)
                {
                    // Assigned through the RunMode property setter, so getRunMode reads back
                    // whatever the inner performer keeps.
                    IPerformerRef.RunMode = (PerformerRunMode) mode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Inverse of setRunMode: the enum is cast back to Int32, so a value set as 3 is reported
        /// as 3. pMode stays 0 on failure.
        /// </summary>
        void IPMSPerformer.getRunMode(out Int32 pMode)
        {
            pMode = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
                }
                if (null != IPerformerRef)
                {
                    pMode = (Int32) IPerformerRef.RunMode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Completion is copied through as an Int32 with no scaling or clamping. The out value
        /// stays 0 if the inner object lacks IPerformer or the read throws.
        /// </summary>
        void IPMSPerformer.getCompletion(out Int32 pCompletion)
        {
            pCompletion = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
                }
                if (null != IPerformerRef)
                {
                    pCompletion = IPerformerRef.Completion;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Progress is passed through unchanged. It is separate from Completion and from the
        /// progress value that setStartValues supplies.
        /// </summary>
        void IPMSPerformer.getProgress(out Int32 pProgress)
        {
            pProgress = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
                }
                if (null != IPerformerRef)
                {
                    pProgress = IPerformerRef.Progress;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Reports IPerformer.IsHanging as 1 for true and 0 for false, matching the 0/1 convention
        /// of the cancel flags.
        /// </summary>
        void IPMSPerformer.isHanging(out Int32 pFlag)
        {
            pFlag = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
                }
                if (null != IPerformerRef)
                {
                    pFlag = IPerformerRef.IsHanging ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Reports IPerformer.IsDisabled as 1 or 0. It reflects whatever enabledMode and
        /// disabledMode left in the inner performer.
        /// </summary>
        void IPMSPerformer.isDisabled(out Int32 pFlag)
        {
            pFlag = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
                }
                if (null != IPerformerRef)
                {
                    pFlag = IPerformerRef.IsDisabled ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// The status enum is cast to Int32 for COM, so callers compare against the numeric values
        /// of the .NET enum.
        /// </summary>
        void IPMSPerformer.getStatus(out Int32 pStatus)
        {
            pStatus = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
                }
                if (null != IPerformerRef)
                {
                    pStatus = (Int32) IPerformerRef.Status;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Returns the inner performer's OutParameters object as a pointer for riid. The out
        /// pointer stays IntPtr.Zero if the property read or the conversion throws.
        /// </summary>
        void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
                }
                Object pureresult = null;
                if (null != IPerformerRef)
                {
                    pureresult = IPerformerRef.OutParameters;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureresult, riid, ref ppIDataObject);
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Mirror of getOutParameters for the InParameters property, with the same conversion
        /// through riid.
        /// </summary>
        void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
                }
                Object pureresult = null;
                if (null != IPerformerRef)
                {
                    pureresult = IPerformerRef.InParameters;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureresult, riid, ref ppIDataObject);
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Passes a data object, a progress value and a run mode to the inner performer. The raw
        /// COM pointer is first wrapped as a .NET object.
        /// </summary>
        void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, Int32 progress, Int32 mode)
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
                }
                // riid must be the IPMSDataObject GUID. The check runs before the pointer is
                // wrapped and before IPerformerRef is tested, so a wrong GUID fails even when the
                // inner object is not an IPerformer.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Wraps the incoming pointer using the "CPMSDataObject" name. The following 'as
                // IDataObject' passes null to the performer if the wrapper does not implement
                // IDataObject.
                Object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (null != IPerformerRef)
                {
                    // Mode gets the same unvalidated int-to-enum cast as in setRunMode. Progress
                    // is forwarded as is.
                    IPerformerRef.SetStartValues(dataObject as IDataObject, progress, (PerformerRunMode) mode);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", ex);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Same GUID check and pointer wrapping as setStartValues, then the wrapped data object is
        /// handed to IPerformer.Init.
        /// </summary>
        void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
                }
                // This runs first, so a mismatched interface id is rejected before any wrapper is
                // created for the pointer.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                Object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (null != IPerformerRef)
                {
                    IPerformerRef.Init(dataObject as IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception exc)
            {
                ex = ComUtils.ParseException(exc);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", ex);
                }
            }
            if (ex != null) throw ex;
        }

        #endregion

        #region Performer Connectable Notifications

        // Connectable Component Notification Point: Performer 
        public event COMPerformerEventHandler onPerformerChanged
        {
            // ConnectToPerformerNotify must run before the combine, because it is where the
            // adapter is created on first subscription. Later subscriptions find the flag set and
            // only add their handler to ValueChangedDelegate.
            add
            {
                ConnectToPerformerNotify();
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
            }
            remove
            {
                // Delegate.Remove returns null once the last handler is gone.
                // DisconnectFromPerformerNotify relies on that null to decide whether to unhook,
                // so removal has to come first.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerNotify();
            }
        }

        /// <summary>
        /// Idempotent while connected. The inner event gets a single adapter handler no matter how
        /// many COM handlers subscribe.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            if (!performerConnected)
            {
                IPerformerEvents castInnerObject = pureInnerObject as IPerformerEvents;
                // When the wrapped object does not raise IPerformerEvents, nothing is hooked and
                // performerConnected stays false.
                if (null != castInnerObject)
                {
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    // The adapter's AdoptedEvent becomes the one handler on the inner event. COM
                    // handlers are kept in the adapter's ValueChangedDelegate, not on the inner
                    // event.
                    castInnerObject.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }
            }
        }

        /// <summary>
        /// Unhooks only when a connection exists and no COM handler is left. Removing one of
        /// several handlers leaves the inner hook in place.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerEvents castInnerObject = pureInnerObject as IPerformerEvents;
                if (null != castInnerObject)
                {
                    castInnerObject.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                    // Dropping the adapter and clearing the flag together lets the next
                    // subscription go through the full connect path again.
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Called on every removal, whether or not an unhook happened.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region PerformerProgress Connectable Notifications

        // Connectable Component Notification Point: PerformerProgress 
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            // Same connect-then-combine order as onPerformerChanged, here for the progress
            // adapter.
            add
            {
                ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
            }
            remove
            {
                // The last removal leaves ValueChangedDelegate null, which is the condition
                // DisconnectFromPerformerProgressNotify tests.
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerProgressNotify();
            }
        }

        /// <summary>
        /// Hooks the progress adapter to the inner PerformerProgressChanged event once. The hook is
        /// skipped if the inner object is not an IPerformerProgressEvents.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (!progressConnected)
            {
                IPerformerProgressEvents castInnerObject = pureInnerObject as IPerformerProgressEvents;
                if (null != castInnerObject)
                {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    castInnerObject.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches from PerformerProgressChanged only when connected and without handlers, then
        /// clears the adapter and the flag.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerProgressEvents castInnerObject = pureInnerObject as IPerformerProgressEvents;
                if (null != castInnerObject)
                {
                    castInnerObject.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }
            }
            // Runs after every progress unsubscription, as in the performer case.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region UserProgress Connectable Notifications

        // Connectable Component Notification Point: UserProgress 
        public event COMUserProgressEventHandler onUserProgress
        {
            // Same connect-then-combine order, but handlers go into UserProgressDelegate.
            add
            {
                ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
            }
            remove
            {
                // A null UserProgressDelegate after this removal is what lets
                // DisconnectToUserProgressNotify unhook.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
		        DisconnectToUserProgressNotify();
            }
        }

        /// <summary>
        /// Hooks the adapter's innerDelegate, not an AdoptedEvent member, to the inner
        /// UserProgressChanged event, and only once while connected.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (!userProgressConnected)
            {
                IUserProgressEvents castInnerObject = pureInnerObject as IUserProgressEvents;
                if (null != castInnerObject)
                {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    castInnerObject.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        /// <summary>
        /// Unhooks innerDelegate when no user-progress handler remains, then clears the adapter and
        /// the flag so a later subscription reconnects.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
            {
                IUserProgressEvents castInnerObject = pureInnerObject as IUserProgressEvents;
                if (null != castInnerObject)
                {
                    castInnerObject.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
            // Called on each user-progress removal, whether or not the inner event was unhooked.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region Extra code
        // Component constructor
        public CPMSDICOMImportFilePerformer()
        {
            // The wrapped type is resolved from a fully qualified name string through AssemblyUtil
            // rather than referenced directly. Renaming or moving that class requires updating the
            // string.
            try
            {
                Type cDORLELIOTransferPerformerType = null;
                cDORLELIOTransferPerformerType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");

                // The inner object is created here only when the call context is external COM
                // activation. For other activations this constructor leaves PureDotnetObject
                // unassigned.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    // If the name lookup returned null, Activator.CreateInstance throws
                    // ArgumentNullException. The catch below handles that like any other
                    // construction failure.
                    PureDotnetObject = Activator.CreateInstance(cDORLELIOTransferPerformerType);
                }
            }
            catch (Exception exc)
            {
                // Construction failures are passed to LogUnexpectedError, and the exception it
                // returns is thrown out of the constructor.
                throw ComUtils.LogUnexpectedError(exc, true);
            }
        }

        /// <summary>
        /// Runs during COM registration. It passes true together with this class's GUID, a second
        /// GUID and a description string to CustomRegistration.
        /// </summary>
        [ComRegisterFunctionAttribute()]
        public static void COMRegisterFunction(Type type)
        {
            // The first GUID must match the Guid attribute on the class, as the registration is
            // keyed by it.
            CustomRegistration.ComRegisterFunction(true, "{2433D084-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}" ,"DICOMMedia application");
        }

        /// <summary>
        /// Unregistration uses the same ComRegisterFunction entry point with false and identical
        /// arguments. Any change to the GUIDs or description must be made in both functions.
        /// </summary>
        [ComUnregisterFunctionAttribute()]
        public static void COMUnregisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(false, "{2433D084-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}" ,"DICOMMedia application");
        }

        #endregion
    }
    #endregion

}
