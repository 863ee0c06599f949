/*
 * Exposes a pure .NET DICOM media repository object to COM clients by implementing eight COM
 * interfaces and forwarding each call to the inherited pureInnerObject through the matching .NET
 * interface. Every forwarding method follows the same shape: it resets its out values, logs entry
 * when logging is switched on for that interface, casts the inner object to the needed interface,
 * converts COM pointers into .NET wrappers on the way in and .NET results into requested COM
 * interfaces on the way out, then logs exit and rethrows any captured failure. The constructor
 * picks the .NET type by name and creates it only on external COM activation, and the static
 * registration functions add or remove the COM registry entries.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Ipms = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

//*********************************************************************************
// CPMSDataRepositoryDicomFile Class
//*********************************************************************************
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Piim
{
    #region Custom Attributes

    /// <summary>
    /// List of supported COM interfaces
    /// </summary>
    [ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        Guid("2433D082-AF0A-11d3-8CCC-00C04F9DE824"),
        ProgId("CPMSDataRepository.DICOMFile.EVM")]
    #endregion

    public class CPMSDataRepositoryDICOMFile : ComBaseWrapper, Ipms.Services.ComponentControl.IPMSComponentConfig, Ipms.Services.ComponentControl.IPMSComponentConfigEx, Ipms.DataAccess.Repository.IPMSDataRepository, Ipms.DataAccess.Repository.IPMSDataSink, Ipms.DataAccess.Repository.IPMSDataSource, Ipms.DataAccess.InformationModels.IPMSGetDataDictionary, Ipms.DataAccess.Repository.IPMSGetVolumeLabel, Ipms.DataAccess.Repository.IPMSVerifyUsability
    {
        #region interface IPMSComponentConfig

        /// <summary>
        /// Unlike the other interface accessors in this class, this one throws a FailException when
        /// the inner object lacks IComponentConfig instead of returning null, so the config methods
        /// need no null check of their own.
        /// </summary>
        private IComponentConfig IComponentConfigRef
        {
            get
            {
                // An 'is' test also fails when pureInnerObject is null, but building the message
                // then calls GetType() on null, which raises a NullReferenceException in place of
                // the FailException.
                if (!(pureInnerObject is IComponentConfig))
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + "does not support Interface IComponentConfig");
                }
                // The 'is' test above has already passed, so this 'as' cast cannot yield null.
                return pureInnerObject as IComponentConfig;
            }
        }

        /// <summary>
        /// Returns the inner component's version to COM; any failure reaches the caller as whatever
        /// ComUtils.ParseException builds from the caught exception.
        /// </summary>
        void Ipms.Services.ComponentControl.IPMSComponentConfig.getVersion(out UInt64 version)
        {
            // The out value is set before the try so a COM caller still gets a defined value of
            // zero when the call fails.
            version = 0;
            Exception ex = null;
            // Whether to log is read once per call, using the interface name as the switch, so
            // entry and exit logging stay paired even if the setting changes mid-call.
            bool logging = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getVersion");
                // An exception from the accessor or from Version lands in the catch below and is
                // not thrown straight to COM.
                version = IComponentConfigRef.Version;
            }
            catch (System.Exception x)
            {
                // The exception is stored rather than rethrown here so the finally block can pass
                // it to LogExit before it leaves the method.
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                // LogExit receives ex, which is null on success, so one exit record covers both
                // outcomes.
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getVersion", ex);
            }
            // Rethrowing only after finally means the exit has already been logged when the
            // exception crosses the COM boundary.
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as getVersion; name starts as an empty string, not null, so a failed call
        /// still hands COM an empty string.
        /// </summary>
        void Ipms.Services.ComponentControl.IPMSComponentConfig.getName(out string name)
        {
            name = "";
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getName");
                name = IComponentConfigRef.Name;
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getName", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSComponentConfig


        #region interface IPMSComponentConfigEx

        /// <summary>
        /// Wraps the incoming COM data object, asks the inner component for details on it, and
        /// hands the result back as the COM interface named by resriid through ppIResult.
        /// </summary>
        void Ipms.Services.ComponentControl.IPMSComponentConfigEx.getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object result = null;
            Exception ex = null;
            // The logging switch and log labels use the IPMSComponentConfig name, so this Ex
            // method is logged under the same setting as the base config interface.
            bool logging = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getDetails");
                // riid must name the data-object interface; any other GUID throws before the
                // pointer is wrapped, so details is never treated as the wrong interface type.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Turns the raw COM pointer into a .NET wrapper object; the string names the COM
                // class the pointer is expected to come from.
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(details, "CPMSDataObject");
                // If the wrapper does not implement IDataObject, the 'as' cast passes null on to
                // GetDetails rather than failing here.
                result = IComponentConfigRef.GetDetails(dataObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                // ppIResult stays IntPtr.Zero unless this conversion succeeds, because it was
                // cleared at the top of the method.
                ComUtils.returnPureAsRequestedCOMInterface(result, resriid, ref ppIResult);
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getDetails", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSComponentConfigEx


        #region interface IPMSDataRepository

        /// <summary>
        /// Returns null when the inner object lacks IDataRepository; each caller checks for null
        /// and throws its own FailException.
        /// </summary>
        private IDataRepository IDataRepositoryRef
        {
            get
            {
                return pureInnerObject as IDataRepository;
            }
        }

        /// <summary>
        /// Opens a connection on the inner repository and returns it to COM as the interface
        /// requested by riid; the connection object comes from ConnectToRepository and is not kept
        /// by this wrapper.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
        {
            ppIDataRepositoryConnection = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository");
                object result = null;

                // The property performs a fresh cast on every read, so this check and the call
                // below each repeat the 'as' cast.
                if (IDataRepositoryRef != null)
                {
                    result = IDataRepositoryRef.ConnectToRepository();
                }
                else
                {
                    // Thrown inside the try, so it goes through ParseException and exit logging
                    // like any other failure.
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }

// Runs only when ConnectToRepository returned without throwing; a null result is still passed on
// for conversion.
ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataRepositoryConnection);
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Initialises the inner repository with a COM data object; riid must be the data-object
        /// GUID, checked before the pointer is touched.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init");
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // This call passes "unknown" as the expected COM class name, while the other init
                // methods and getDetails pass "CPMSDataObject".
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");

                if (IDataRepositoryRef != null)
                {
                    IDataRepositoryRef.Init(dataObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSDataRepository


        #region interface IPMSDataSink

        /// <summary>
        /// Null-returning accessor for the sink side of the inner object, checked by both sink
        /// methods.
        /// </summary>
        private IDataSink IDataSinkRef
        {
            get
            {
                return pureInnerObject as IDataSink;
            }
        }

        /// <summary>
        /// Sink counterpart of connectToRepository: gets a sink connection from the inner object
        /// and returns it as the COM interface named by riid.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataSink.connectToSink(ref Guid riid, out IntPtr ppIDataSinkConnection)
        {
            ppIDataSinkConnection = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataSink");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.connectToSink");
                object result = null;

                if (IDataSinkRef != null)
                {
                    result = IDataSinkRef.ConnectToSink();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
                }

ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataSinkConnection);
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.connectToSink", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Initialises the inner object as a sink from a COM data object after confirming riid is
        /// the data-object GUID.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataSink.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataSink");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.init");
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // A wrapper that is not an IDataObject reaches Init as null through the 'as' cast
                // below.
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                if (IDataSinkRef != null)
                {
                    IDataSinkRef.Init(dataObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
                }
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSink.init", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSDataSink


        #region interface IPMSDataSource

        /// <summary>
        /// Null-returning accessor for the source side of the inner object; one object can act as
        /// repository, sink and source at once.
        /// </summary>
        private IDataSource IDataSourceRef
        {
            get
            {
                return pureInnerObject as IDataSource;
            }
        }

        /// <summary>
        /// Source counterpart of connectToSink: the connection returned by ConnectToSource is
        /// converted to the COM interface named by riid.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataSource.connectToSource(ref Guid riid, out IntPtr ppIDataSourceConnection)
        {
            ppIDataSourceConnection = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataSource");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.connectToSource");
                object result = null;

                if (IDataSourceRef != null)
                {
                    result = IDataSourceRef.ConnectToSource();
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
                }

ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataSourceConnection);
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.connectToSource", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Initialises the inner object as a data source; same GUID check and wrapping steps as the
        /// sink and repository init methods.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataSource.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataSource");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.init");
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                if (IDataSourceRef != null)
                {
                    IDataSourceRef.Init(dataObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
                }
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.init", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSDataSource


        #region interface IPMSGetDataDictionary

        /// <summary>
        /// Null-returning accessor for dictionary access on the inner object.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return pureInnerObject as IGetDataDictionary;
            }
        }

        /// <summary>
        /// Returns the inner object's data dictionary as the COM interface requested by riid;
        /// ppIDataDictionary is left at IntPtr.Zero on any failure.
        /// </summary>
        void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
                object result = null;

                if (IGetDataDictionaryRef != null)
                {
                    // Dictionary is read as a property; any exception from its getter goes to the
                    // shared catch block.
                    result = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }

// The riid check for this result happens inside returnPureAsRequestedCOMInterface, not in this
// method.
ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataDictionary);
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills all three identifying strings of the data dictionary from the inner object.
        /// </summary>
        void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outs start as null, so after a failure partway through COM never sees
            // stale values.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");

                if (IGetDataDictionaryRef != null)
                {
                    // Each explicit string cast turns a null property value into null and throws
                    // InvalidCastException for a non-string value; such a throw is caught below,
                    // leaving later outs null.
                    pbstrVersion = (string)IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = (string)IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = (string)IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }

            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSGetDataDictionary


        #region interface IPMSGetVolumeLabel

        /// <summary>
        /// Null-returning accessor for volume-label support on the inner object.
        /// </summary>
        private IGetVolumeLabel IGetVolumeLabelRef
        {
            get
            {
                return pureInnerObject as IGetVolumeLabel;
            }
        }

        /// <summary>
        /// Passes the inner object's volume label to COM as a string, null if the lookup fails.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSGetVolumeLabel.getVolumeLabel(out string bstrVolLabel)
        {
            bstrVolLabel = null;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetVolumeLabel");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel");

                if (IGetVolumeLabelRef != null)
                {
                    // The label is assigned directly, so a null VolumeLabel reaches the COM caller
                    // as null.
                    bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
                }

            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSGetVolumeLabel


        #region interface IPMSVerifyUsability

        /// <summary>
        /// Null-returning accessor for the usability check on the inner object.
        /// </summary>
        private IVerifyUsability IVerifyUsabilityRef
        {
            get
            {
                return pureInnerObject as IVerifyUsability;
            }
        }

        /// <summary>
        /// Runs the inner usability check and converts its .NET results into the integer out values
        /// that the COM signature uses.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSVerifyUsability.verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText)
        {
            // All outs are cleared first so a failed call reports not usable, status 0 and no
            // text.
            pStatusText = null;
            pStatusCode = 0;
            pUsableResult = 0;
            Exception ex = null;
            bool logging = ComUtils.EntryExitLogging("IPMSVerifyUsability");
            try
            {
                if (logging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSVerifyUsability.verifyUsability");
                // Local holders are needed because the .NET call returns an unsigned status and a
                // bool, which differ from the COM out types.
                UInt32 statusCode = 0;
                bool usabilityResult = false;

                if (IVerifyUsabilityRef != null)
                {
                    // pStatusText is filled straight by the inner call; the other two values are
                    // converted below.
                    usabilityResult = IVerifyUsabilityRef.VerifyUsability(out statusCode, out pStatusText);
                }
                else
                {
                    throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
                }

                // true becomes 1 and false becomes 0; these two are the only values pUsableResult
                // can take on success.
                pUsableResult = usabilityResult ? 1 : 0;
                // In the default unchecked context a status above int.MaxValue wraps negative, for
                // example 0x80000000 becomes -2147483648, so the bit pattern is kept.
                pStatusCode = (int)statusCode;
            }
            catch (System.Exception x)
            {
                ex = ComUtils.ParseException(x);
            }
            finally
            {
                if (logging)
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSVerifyUsability.verifyUsability", ex);
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        #endregion // interface IPMSVerifyUsability

        #region Constructor
        //=========================================
        // Constructor
        //=========================================
        public CPMSDataRepositoryDICOMFile()
        {
            // Any failure while finding or creating the inner object is logged and rethrown as a
            // construction error.
            try
            {
                //  .Net Type of the pure .Net class
                Type typeDotNet = null;
                // The inner type is looked up by its full name at run time, so this assembly needs
                // no compile-time reference to it.
                typeDotNet = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Piim.PMSDICOMMediaDataRepository");

                // PureDotnetObject is created only when COM activates the object from outside;
                // otherwise the constructor leaves it unset.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    // initialize pure .Net member object
                    PureDotnetObject = System.Activator.CreateInstance(typeDotNet);
                }
            }
            catch (System.Exception x)
            {
                // The result of LogUnexpectedError is thrown, so the caller sees that exception
                // rather than x itself.
                throw ComUtils.LogUnexpectedError(x, true);
            }
        }
        #endregion

        #region InteropServices
        //=========================================
        // Registration Functions
        //=========================================
        [ComRegisterFunction]
        public static void COMRegisterFunction(System.Type type)
        {
            // Called on COM registration; passes true with the class GUID, a second GUID and a
            // description to CustomRegistration.
            CustomRegistration.ComRegisterFunction(true, "{2433D082-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }

        /// <summary>
        /// Runs on unregistration and reuses the same helper with false and the same GUIDs and
        /// description, so registration and removal work on the same entries.
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(System.Type type)
        {
            CustomRegistration.ComRegisterFunction(false, "{2433D082-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
        #endregion
    }
}
