/*
 * Exposes a .NET performer object to COM clients under a fixed class GUID and ProgId, forwarding
 * each call on IPMSPerformer, IPMSCancel, the three data factory interfaces and
 * IPMSGetDataDictionary to the matching .NET interface of the wrapped object. Every forwarded call
 * casts the wrapped object afresh, converts COM-style values (int flags, int enums, GUID plus
 * IntPtr pointers) to .NET values and back, and rethrows failures only after the optional exit
 * log. Three COM event sources are bridged by adapters that are hooked to the wrapped object's
 * events on the first subscription and unhooked when the last subscriber leaves.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
    using DataAccess = Zentevik.EvvaVex.Public.Interfaces.DataAccess;
    /// <summary>
    /// Class wrapping a ref-counted COM class.
    /// </summary>
    [ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[Guid("1B4ECA25-B208-11d3-8CCD-00C04F9DE824")]
[ProgId("CPMSDICOMArchiveNetworkPerformer.EVM")]
[ComSourceInterfaces(typeof(IPMSPerformerNotify), typeof(IPMSPerformerProgressNotify), typeof(IPMSUserProgressNotify))]
    public class CPMSDICOMArchiveNetworkPerformer : ComBaseWrapper,
        IPMSPerformer, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary
    {
        #region Implementation of IPMSCancel
        /// <summary>
        /// View of the wrapped object as ICancel, or null when it does not implement that
        /// interface. The cast runs on every access and nothing is cached, so each IPMSCancel
        /// method tests it for null and then reads it again to make the call.
        /// </summary>
        private ICancel ICancelRef
        {
            get
            {
                return this.pureInnerObject as ICancel;
            }
        }

        /// <summary>
        /// Every COM method in this class follows the same shape: decide once whether to log, log
        /// entry, forward to the wrapped .NET interface or raise FailException if that interface is
        /// missing, catch any exception into a local, log exit with that exception in finally, and
        /// only then throw it. Keeping the throw outside try/finally is what guarantees the exit
        /// record is written before the caller sees the failure.
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            // Holds the exception to rethrow after logging; it stays null on success, which is
            // also what the exit log and the final check test for.
            System.Exception boxException = null;
            // The flag is computed once, keyed by the interface name, and reused in finally, so an
            // exit record is written exactly when an entry record was.
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel"+ ".abortRequest");
                if (this.ICancelRef != null)
                {
                    // Forwards to AbortRequest; this is a different call from CancelRequest below,
                    // and each has its own flag getter.
                    this.ICancelRef.AbortRequest();
                }
                else
                {
                    // Thrown inside try on purpose, so a missing interface is handled like any
                    // other failure: it passes through ParseException and appears in the exit log.
                    // The message names the wrapped object's runtime type and the property name,
                    // not the COM interface.
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                // Catches every exception type, including the FailException above. What is kept
                // and later thrown is the object ParseException returns, so callers may receive a
                // different exception than the one raised here.
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                // Passing boxException lets the exit record show the failure; on success it is
                // null.
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel" + ".abortRequest", boxException);
            }

            // Rethrows only after finally has run, so the exit log is always complete before
            // control leaves the method.
            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// COM callers get the abort state as an int: AbortFlag true becomes 1 and false becomes 0;
        /// no other value is produced.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
            // The catch block lets control reach the end of the method on a failure path, so the
            // out value must be assigned up front for the method to compile; if the forwarded read
            // fails, it is still 0 when the exception is thrown.
            pAbortFlag = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel"+ ".getAbortFlag");
                if (this.ICancelRef != null)
                {
                    pAbortFlag = this.ICancelRef.AbortFlag ? 1 : 0;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel" + ".getAbortFlag", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Forwards to CancelRequest on the wrapped object; getCancelFlag reports the matching
        /// CancelFlag, independent of the abort flag.
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel"+ ".cancelRequest");
                if (this.ICancelRef != null)
                {
                    this.ICancelRef.CancelRequest();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel" + ".cancelRequest", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
            pCancelFlag = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel"+ ".getCancelFlag");
                if (this.ICancelRef != null)
                {
                    // Same bool-to-int mapping as the abort flag: true gives 1, false gives 0.
                    pCancelFlag = this.ICancelRef.CancelFlag ? 1 : 0;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel" + ".getCancelFlag", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        #endregion

        #region Implementation of IPMSDataAttributeFactory
        /// <summary>
        /// Null when the wrapped object does not implement IDataAttributeFactory;
        /// createDataAttribute raises FailException in that case.
        /// </summary>
        private DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return this.pureInnerObject as DataAccess.DataObject.IDataAttributeFactory;
            }
        }

        /// <summary>
        /// COM factory method: builds a .NET data attribute, then hands it back as the interface
        /// pointer the caller asked for through riid. The COM argument order here is tag first,
        /// then dorlelioRepresentation and dicomRepresentation, unlike createDataAttributeValue.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(System.Int32 Tag, System.Int32 dorlelioRepresentation, System.Int32 dicomRepresentation, System.String type, ref System.Guid riid, out System.IntPtr ppIDataAttribute)
        {
            ppIDataAttribute = default(System.IntPtr);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory"+ ".createDataAttribute");
                object obj = null;
                if (this.IDataAttributeFactoryRef != null)
                {
                    // The signed COM tag is cast to uint; in the default unchecked context the
                    // bits are kept, so a tag of -1 arrives as 0xFFFFFFFF instead of failing.
                    obj = this.IDataAttributeFactoryRef.CreateDataAttribute(((uint) Tag), dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                    // The message lists two names as plain text; only IDataAttributeFactory was
                    // actually tested.
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataAttributeFactoryRef" + " or " + "IPMSDataAttributeFactoryRef");
                }
                // Runs inside try, so a failure while producing the requested interface pointer is
                // logged and rethrown like a failure in the factory itself. It is reached only
                // with obj assigned, since the else branch always throws.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataAttribute);
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory" + ".createDataAttribute", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        #endregion

        #region Implementation of IPMSDataAttributeValueFactory
        /// <summary>
        /// Null when the wrapped object does not implement IDataAttributeValueFactory.
        /// </summary>
        private DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return this.pureInnerObject as DataAccess.DataObject.IDataAttributeValueFactory;
            }
        }

        /// <summary>
        /// Unlike createDataAttribute, the COM order here is dorlelioRepresentation before Tag; the
        /// call below passes them in that same order, so both signatures must be changed together
        /// if either is.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(System.Int32 dorlelioRepresentation, System.Int32 Tag, System.String type, ref System.Guid riid, out System.IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = default(System.IntPtr);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory"+ ".createDataAttributeValue");
                object obj = null;
                if (this.IDataAttributeValueFactoryRef != null)
                {
                    // Tag goes through the same unchecked int-to-uint cast as in
                    // createDataAttribute; type is passed through unchanged.
                    obj = this.IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, ((uint) Tag), type);
                }
                else
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataAttributeValueFactoryRef" + " or " + "IPMSDataAttributeValueFactoryRef");
                }
                // Converts the new value object into the pointer requested by riid, inside try so
                // conversion errors follow the common failure path.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataAttributeValue);
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory" + ".createDataAttributeValue", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        #endregion

        #region Implementation of IPMSDataObjectFactory
        /// <summary>
        /// Null when the wrapped object does not implement IDataObjectFactory.
        /// </summary>
        private DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return this.pureInnerObject as DataAccess.DataObject.IDataObjectFactory;
            }
        }

        /// <summary>
        /// Creates a .NET data object from the type string, which is forwarded unchanged, and
        /// returns it through the COM interface requested by riid.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(System.String type, ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            ppIDataObject = default(System.IntPtr);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory"+ ".createDataObject");
                object obj = null;
                if (this.IDataObjectFactoryRef != null)
                {
                    obj = this.IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectFactoryRef" + " or " + "IPMSDataObjectFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataObject);
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory" + ".createDataObject", boxException);
            }
            if (boxException != null) { throw boxException; };
        }
        #endregion

        #region Implementation of IPMSGetDataDictionary
        /// <summary>
        /// Null when the wrapped object does not implement IGetDataDictionary; both dictionary
        /// methods depend on it.
        /// </summary>
        private DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return this.pureInnerObject as DataAccess.InformationModels.IGetDataDictionary;
            }
        }

        /// <summary>
        /// Reads the Dictionary property of the wrapped object and returns it through the requested
        /// interface pointer; nothing is created here.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out System.IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = default(System.IntPtr);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary"+ ".getDictionary");
                object obj = null;
                if (this.IGetDataDictionaryRef != null)
                {
                    obj = this.IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef" + " or " + "IPMSGetDataDictionaryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataDictionary);
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary" + ".getDictionary", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Reads the three identity strings through three separate property reads, each repeating
        /// the cast. If a later read throws, the earlier out values are already set, but the call
        /// still ends with the rethrown exception.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out System.String pbstrVersion, out System.String pbstrIssuer, out System.String pbstrModality)
        {
            // The chained assignment sets all three out strings to null so every path compiles.
            pbstrVersion = pbstrIssuer = pbstrModality = default(System.String);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary"+ ".getDataDictionaryId");
                if (this.IGetDataDictionaryRef != null)
                {
                    pbstrVersion = this.IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = this.IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = this.IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef" + " or " + "IPMSGetDataDictionaryRef");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary" + ".getDataDictionaryId", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        #endregion

        #region Implementation of IPMSPerformer
        /// <summary>
        /// Shared by all IPMSPerformer methods; null when the wrapped object does not implement
        /// IPerformer, which makes each of them raise FailException.
        /// </summary>
        private IPerformer IPerformerRef
        {
            get
            {
                return this.pureInnerObject as IPerformer;
            }
        }

        /// <summary>
        /// Only forwards Destroy; the event adapters held by this wrapper are not touched here and
        /// stay hooked until their subscribers are removed.
        /// </summary>
        void IPMSPerformer.destroy()
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".destroy");
                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.Destroy();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".destroy", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Forwards EnabledMode; the result can be observed through isDisabled.
        /// </summary>
        void IPMSPerformer.enabledMode()
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".enabledMode");
                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.EnabledMode();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".enabledMode", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Forwards DisabledMode; isDisabled reports the resulting IsDisabled state as 1 or 0.
        /// </summary>
        void IPMSPerformer.disabledMode()
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".disabledMode");
                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.DisabledMode();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".disabledMode", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Forwards Resume with no arguments and no state kept in the wrapper.
        /// </summary>
        void IPMSPerformer.resume()
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".resume");
                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.Resume();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".resume", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Forwards Start; progress and status are read later through getProgress, getCompletion
        /// and getStatus.
        /// </summary>
        void IPMSPerformer.start()
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".start");
                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.Start();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".start", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// The int is cast to PerformerRunMode without validation, so a value with no named member,
        /// for example 7, is still passed to the wrapped object as (PerformerRunMode)7.
        /// </summary>
        void IPMSPerformer.setRunMode(int mode)
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".setRunMode");
                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.RunMode = ((PerformerRunMode) mode);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".setRunMode", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Casts the enum back to int, so any value set through setRunMode comes back as the same
        /// number.
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode)
        {
            pMode = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".getRunMode");
                if (this.IPerformerRef != null)
                {
                    pMode = ((int) this.IPerformerRef.RunMode);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".getRunMode", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Completion is already an int and is returned unchanged.
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion)
        {
            pCompletion = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".getCompletion");
                if (this.IPerformerRef != null)
                {
                    pCompletion = this.IPerformerRef.Completion;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".getCompletion", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Progress is returned unchanged; setStartValues below is where a starting progress value
        /// is passed in.
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress)
        {
            pProgress = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".getProgress");
                if (this.IPerformerRef != null)
                {
                    pProgress = this.IPerformerRef.Progress;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".getProgress", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Maps IsHanging to 1 for true and 0 for false.
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag)
        {
            pFlag = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".isHanging");
                if (this.IPerformerRef != null)
                {
                    pFlag = this.IPerformerRef.IsHanging ? 1 : 0;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".isHanging", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Maps IsDisabled to 1 for true and 0 for false.
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag)
        {
            pFlag = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".isDisabled");
                if (this.IPerformerRef != null)
                {
                    pFlag = this.IPerformerRef.IsDisabled ? 1 : 0;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".isDisabled", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// The Status enum is returned as its underlying int value.
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus)
        {
            pStatus = default(int);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".getStatus");
                if (this.IPerformerRef != null)
                {
                    pStatus = ((int) this.IPerformerRef.Status);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".getStatus", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Returns the wrapped performer's OutParameters object through the interface requested by
        /// riid.
        /// </summary>
        void IPMSPerformer.getOutParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            ppIDataObject = default(System.IntPtr);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".getOutParameters");
                object obj = null;
                if (this.IPerformerRef != null)
                {
                    obj = this.IPerformerRef.OutParameters;
                }
                else
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataObject);
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".getOutParameters", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Returns InParameters the same way as getOutParameters.
        /// </summary>
        void IPMSPerformer.getInParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            ppIDataObject = default(System.IntPtr);
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".getInParameters");
                object obj = null;
                if (this.IPerformerRef != null)
                {
                    obj = this.IPerformerRef.InParameters;
                }
                else
                {
                    throw new Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataObject);
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".getInParameters", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Takes a COM data object pointer plus start progress and run mode. The GUID check comes
        /// first, so a pointer of the wrong interface is rejected before any wrapper is built for
        /// it.
        /// </summary>
        void IPMSPerformer.setStartValues(ref System.Guid riid, System.IntPtr pIDataObject, int progress, int mode)
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".setStartValues");
                // riid must equal ComUtils.IPMSDataObjectGuid; otherwise the check throws, and the
                // exception takes the common catch and exit-log path.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Builds a .NET wrapper for the incoming pointer using the "CPMSDataObject" name;
                // this happens before the IPerformer test, so it also runs when the forward later
                // fails.
                object pureDotnetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (this.IPerformerRef != null)
                {
                    // The `as` cast passes null if the wrapper is not an IDataObject; progress is
                    // passed raw, and mode gets the same unvalidated enum cast as setRunMode.
                    this.IPerformerRef.SetStartValues(pureDotnetObject as DataAccess.DataObject.IDataObject, progress, ((PerformerRunMode) mode));
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".setStartValues", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        /// <summary>
        /// Same GUID check and wrapping as setStartValues, then forwards the data object alone to
        /// Init.
        /// </summary>
        void IPMSPerformer.init(ref System.Guid riid, System.IntPtr pIDataObject)
        {
            System.Exception boxException = null;
            bool doEntryExitLogging= ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if(doEntryExitLogging) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer"+ ".init");
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object pureDotnetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (this.IPerformerRef != null)
                {
                    // Null is passed to Init when the wrapper does not implement IDataObject.
                    this.IPerformerRef.Init(pureDotnetObject as DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (System.Exception ex)
            {
                boxException = ComUtils.ParseException(ex);
            }
            finally
            {
                if(doEntryExitLogging) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer" + ".init", boxException);
            }

            if (boxException != null) { throw boxException; };
        }
        #endregion

        #region Fire events connection code

        #region IPMSPerformerNotify
        /// <summary>
        /// The adapter and the flag are shared by the event accessors and the connect and
        /// disconnect helpers; the flag is true only while the adapter is hooked to the wrapped
        /// object's PerformerChanged event.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter;
        private bool performerConnected = false;

        /// <summary>
        /// Hooks the adapter at most once, on the first subscription. If the wrapped object does
        /// not implement IPerformerEvents, nothing is created and the flag stays false.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            if (!this.performerConnected)
            {
                IPerformerEvents iPerformerEvents = this.pureInnerObject as IPerformerEvents;
                if (iPerformerEvents != null)
                {
                    this.performerNotifyAdapter = new PerformerNotifyAdapter();
                    // The adapter's AdoptedEvent receives the .NET event; the COM handlers are
                    // kept in its ValueChangedDelegate.
                    iPerformerEvents.PerformerChanged += this.performerNotifyAdapter.AdoptedEvent;
                    this.performerConnected = true;
                }
            }
        }

        /// <summary>
        /// Unhooks only when connected and no handler remains in the adapter. With two subscribers,
        /// removing the first leaves the link in place; removing the second leaves
        /// ValueChangedDelegate null, so the adapter is detached and dropped.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            if (this.performerConnected && this.performerNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerEvents iPerformerEvents = this.pureInnerObject as IPerformerEvents;
                if (iPerformerEvents != null)
                {
                    iPerformerEvents.PerformerChanged -= this.performerNotifyAdapter.AdoptedEvent;
                    this.performerNotifyAdapter = null;
                    this.performerConnected = false;
                }
            }
            // Runs on every removal, whether or not the adapter was detached.
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Event for the IPMSPerformerNotify source interface. Add connects before adding the
        /// handler so the adapter exists to receive it; remove takes the handler off before
        /// disconnecting so the emptiness check sees the removal.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                this.ConnectToPerformerNotify();
                this.performerNotifyAdapter.ValueChangedDelegate += value;
            }
            remove
            {
                this.performerNotifyAdapter.ValueChangedDelegate -= value;
                this.DisconnectFromPerformerNotify();
            }
        }

        #endregion

        #region IPMSPerformerProgressNotify
        /// <summary>
        /// Progress events use their own adapter and flag, so subscriptions to this event and to
        /// onPerformerChanged are connected and released independently.
        /// </summary>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        private bool progressConnected = false;

        /// <summary>
        /// Same once-only hooking as ConnectToPerformerNotify, but against
        /// IPerformerProgressEvents.PerformerProgressChanged.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (!this.progressConnected)
            {
                IPerformerProgressEvents iPerformerEvents = this.pureInnerObject as IPerformerProgressEvents;
                if (iPerformerEvents != null)
                {
                    this.performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    iPerformerEvents.PerformerProgressChanged += this.performerProgressNotifyAdapter.AdoptedEvent;
                    this.progressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches only when connected and the progress adapter has no handlers left.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            if (this.progressConnected && this.performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerProgressEvents iPerformerEvents = this.pureInnerObject as IPerformerProgressEvents;
                if (iPerformerEvents != null)
                {
                    iPerformerEvents.PerformerProgressChanged -= this.performerProgressNotifyAdapter.AdoptedEvent;
                    this.performerProgressNotifyAdapter = null;
                    this.progressConnected = false;
                }
            }
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Connect before add and remove before disconnect, for the same reason as
        /// onPerformerChanged.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                this.ConnectToPerformerProgressNotify();
                this.performerProgressNotifyAdapter.ValueChangedDelegate += value;
            }
            remove
            {
                this.performerProgressNotifyAdapter.ValueChangedDelegate -= value;
                this.DisconnectFromPerformerProgressNotify();
            }
        }

        #endregion

        #region IPMSUserProgressNotify
        /// <summary>
        /// The user progress adapter exposes different member names: innerDelegate is hooked to the
        /// wrapped object, and UserProgressDelegate holds the COM handlers.
        /// </summary>
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
        private bool userProgressConnected = false;

        /// <summary>
        /// Hooks innerDelegate to IUserProgressEvents.UserProgressChanged once, only if the wrapped
        /// object implements that interface.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (!this.userProgressConnected)
            {
                IUserProgressEvents iUserProgressEvents = this.pureInnerObject as IUserProgressEvents;
                if (iUserProgressEvents != null)
                {
                    this.userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    iUserProgressEvents.UserProgressChanged += this.userProgressNotifyAdapter.innerDelegate;
                    this.userProgressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches and drops the adapter once UserProgressDelegate is empty; cleanup is suggested
        /// on every call.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            if (this.userProgressConnected && this.userProgressNotifyAdapter.UserProgressDelegate == null)
            {
                IUserProgressEvents iUserProgressEvents = this.pureInnerObject as IUserProgressEvents;
                if (iUserProgressEvents != null)
                {
                    iUserProgressEvents.UserProgressChanged -= this.userProgressNotifyAdapter.innerDelegate;
                    this.userProgressNotifyAdapter = null;
                    this.userProgressConnected = false;
                }
            }
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Event for the IPMSUserProgressNotify source interface, with the same connect and
        /// disconnect order as the other two events.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                this.ConnectToUserProgressNotify();
                this.userProgressNotifyAdapter.UserProgressDelegate += value;
            }
            remove
            {
                this.userProgressNotifyAdapter.UserProgressDelegate -= value;
                this.DisconnectToUserProgressNotify();
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Resolves the wrapped type by its full name and creates an instance with its
        /// parameterless constructor, but only for external COM activation; in any other call
        /// context no inner object is created here.
        /// </summary>
        public CPMSDICOMArchiveNetworkPerformer()
        {
            try
            {
                 Type wrappedType = null;
                
                // The type is looked up by string, so renaming or moving the wrapped class breaks
                // only at run time, when this constructor runs.
                wrappedType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.ArchiveNetworkPerformer");
                    
                if (ComUtils.callContextIsExternalCOMActivation() )
                {
                    // The new instance is stored through PureDotnetObject; the forwarding methods
                    // read the wrapped object through pureInnerObject.
                    this.PureDotnetObject = System.Activator.CreateInstance(wrappedType);
                }
            }
            catch (Exception ex)
            {
                // Any failure during type lookup or creation is passed to LogUnexpectedError with
                // true, and its result is thrown, so construction fails.
                throw ComUtils.LogUnexpectedError(ex, true);
            }
        }
        #endregion

        #region COM registration
        /// <summary>
        /// Method to be called when registering the class
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        { 
            // The first GUID equals the class's Guid attribute, so both must change together; true
            // is passed here and false on unregistration, the only difference between the two
            // calls.
            CustomRegistration.ComRegisterFunction(true, "{1B4ECA25-B208-11d3-8CCD-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

        /// <summary>
        /// Method to be called when unregistering the class
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
	    {
	        // Uses the same helper and arguments as registration, with false as the first
	        // argument.
	        CustomRegistration.ComRegisterFunction(false, "{1B4ECA25-B208-11d3-8CCD-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }        
        #endregion

    }

}
