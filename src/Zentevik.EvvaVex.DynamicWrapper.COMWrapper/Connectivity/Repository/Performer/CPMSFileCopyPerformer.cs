/*
 * Exposes a .NET file-copy performer, whose type is looked up by name when this class is
 * constructed, to COM clients as a COM-creatable class. Each COM interface method casts the inner
 * object to the matching .NET interface, forwards the call, and turns the result into COM form:
 * booleans and enums become ints, and returned objects become interface pointers for the requested
 * IID. Every method follows the same frame: optional entry/exit logging, conversion of any failure
 * by ComUtils.ParseException, and a rethrow only after the exit log is written. Three event
 * channels connect an adapter to the inner object's .NET events when the first handler is added.
 * They drop it again once the adapter holds no handlers. Static hooks add and remove the extra
 * registry entries during COM registration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
    /// <summary>
    /// COM-facing class registered under the Guid as its CLSID and under the ProgId.
    /// ClassInterfaceType.None means no class interface is generated, so COM clients reach it only
    /// through the implemented IPMS interfaces. The three names in ComSourceInterfaces are
    /// separated by "\0" and form its event source interfaces. The runtime matches their methods by
    /// name to the public events declared further down. Each interface section pairs a private cast
    /// property with explicit implementations that forward to it.
    /// </summary>
    [ComVisible(true)]
    [Guid("5218D982-2B56-4f93-A699-9E87A7CB2906")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(
        "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" +
        "\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" +
        "\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    [ProgId("CPMSFileCopyPerformer.EVM")]
    public class CPMSFileCopyPerformer: ComBaseWrapper
        , IPMSCancel
        , IPMSDataAttributeFactory
        , IPMSDataAttributeValueFactory
        , IPMSDataObjectFactory
        , IPMSGetDataDictionary
        , IPMSPerformer
    {
        #region Private interface property definitions
        /// <summary>
        /// Recomputed on every access by an `as` cast of the inner object, so it is null rather
        /// than throwing when the object does not implement ICancel; each cancel method treats that
        /// null as "unsupported".
        /// </summary>
        private Public.Interfaces.Job.ICancel ICancelRef
        {
            get
            {
                return pureInnerObject as Public.Interfaces.Job.ICancel;
            }
        }
        #endregion
        #region Public interface method definitions
        /// <summary>
        /// Forwards an abort request. When the inner object lacks ICancel, a FailException is
        /// raised, caught by the same catch block and passed through ParseException like any other
        /// error.
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            // Holds the converted failure so it can be rethrown after the finally block has logged
            // the exit with it attached.
            Exception exception = null;
            // Read once per call so the entry and the exit log lines are either both written or
            // both skipped, even if the setting changes during the call.
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
                // The property does a fresh cast each time; the null test and the call below each
                // evaluate it separately.
                if (ICancelRef != null)
                {
                    ICancelRef.AbortRequest();
                }
                else
                {
                    // The message names the runtime type of the inner object so the log shows
                    // which implementation lacked the interface.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                // Any exception, including the FailException above, is replaced by whatever
                // ComUtils.ParseException returns; that value is what reaches the caller.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Runs on success and failure alike; exception is null on success, so the exit
                // entry tells the two apart.
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", exception);
            }
            // Thrown outside try/finally so the exit has already been logged; with no failure the
            // method simply returns.
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Reports the abort flag as a COM int instead of a bool.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
            // Set before the try so the out value is defined (0, not aborted) even when the call
            // fails.
            pAbortFlag = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
                if (ICancelRef != null)
                {
                    // Maps the bool to 1 or 0, e.g. an AbortFlag of true yields pAbortFlag = 1.
                    pAbortFlag = ICancelRef.AbortFlag  ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Forwards a cancel request using the same frame as abortRequest.
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
                if (ICancelRef != null)
                {
                    ICancelRef.CancelRequest();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Cancel counterpart of getAbortFlag: 0 on failure, otherwise 1 or 0 from CancelFlag.
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
            pCancelFlag = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
                if (ICancelRef != null)
                {
                    // True becomes 1 and false becomes 0; a COM caller can test the value as a
                    // boolean.
                    pCancelFlag = ICancelRef.CancelFlag  ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion
        #region Private interface property definitions
        /// <summary>
        /// Cast view of the inner object for attribute creation; null when that factory interface
        /// is not implemented.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
            }
        }
        #endregion
        #region Public interface method definitions
        /// <summary>
        /// Creates a data attribute through the inner factory and returns it as the COM interface
        /// the caller names in riid.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation,
            string type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            // Cleared first so a failure before the hand-back below leaves the caller IntPtr.Zero
            // rather than an undefined pointer.
            ppIDataAttribute = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                object returnValue = null;
                if (IDataAttributeFactoryRef != null)
                {
                    // The COM int tag is cast to the uint the .NET factory takes; in C#'s default
                    // unchecked context a value such as -1 becomes 4294967295. The two
                    // representation ints and the type string pass through unchanged.
                    returnValue = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation,
                        dicomRepresentation, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // Writes the created object into the out pointer as the interface identified by
                // riid; this only runs after the factory call succeeded.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttribute);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion
        #region Private interface property definitions
        /// <summary>
        /// Cast view for value creation; a null result means the inner object offers no value
        /// factory.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
            }
        }
        #endregion
        #region Public interface method definitions
        /// <summary>
        /// The COM signature takes the representation before the tag. The .NET factory is called in
        /// that same order, unlike createDataAttribute.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type,
            ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                object returnValue = null;
                if (IDataAttributeValueFactoryRef != null)
                {
                    // The tag goes through the same int-to-uint cast as in createDataAttribute.
                    returnValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag,
                        type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // Returns the new value object as the interface requested by riid; an exception
                // here is converted and rethrown like any other.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttributeValue);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion
        #region Private interface property definitions
        /// <summary>
        /// Cast view for creating data objects by type name.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
            }
        }
        #endregion
        #region Public interface method definitions
        /// <summary>
        /// Creates a data object of the named type and hands it back as the requested interface.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                object returnValue = null;
                if (IDataObjectFactoryRef != null)
                {
                    // The type string is passed through unchanged; what a null or unknown type
                    // does is up to the inner factory.
                    returnValue = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                // Hands the created object out as the interface named by riid, leaving IntPtr.Zero
                // when an earlier step failed.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion
        #region Private interface property definitions
        /// <summary>
        /// Cast view for reading the data dictionary and its identity; both getDictionary and
        /// getDataDictionaryId depend on it.
        /// </summary>
        private Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return pureInnerObject as Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
            }
        }
        #endregion
        #region Public interface method definitions
        /// <summary>
        /// Returns the inner object's dictionary as the COM interface named by riid.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                object returnValue = null;
                if (IGetDataDictionaryRef != null)
                {
                    // A property read rather than a factory call; whatever it returns, including
                    // null, is passed on to the COM conversion.
                    returnValue = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataDictionary);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Returns the three identifying strings of the data dictionary through separate out
        /// parameters.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outputs start as null so a failed call leaves them defined for the COM
            // caller.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                if (IGetDataDictionaryRef != null)
                {
                    // Each string is read from its own property. If a later read throws, the
                    // strings already assigned keep their values while the exception is still
                    // raised.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion ;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion
        #region Private interface property definitions
        /// <summary>
        /// Cast view for the performer lifecycle and status; every IPMSPerformer method below goes
        /// through it.
        /// </summary>
        private Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            get
            {
                return pureInnerObject as Public.Interfaces.Job.Performer.IPerformer;
            }
        }
        #endregion
        #region Public interface method definitions
        /// <summary>
        /// Forwards Destroy; what that releases is decided by the inner performer.
        /// </summary>
        void IPMSPerformer.destroy()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
                if (IPerformerRef != null)
                {
                    IPerformerRef.Destroy();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Forwards EnabledMode with no arguments or result; any failure is logged and rethrown.
        /// </summary>
        void IPMSPerformer.enabledMode()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
                if (IPerformerRef != null)
                {
                    IPerformerRef.EnabledMode();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Forwards DisabledMode; the disabled state can be read back through isDisabled.
        /// </summary>
        void IPMSPerformer.disabledMode()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
                if (IPerformerRef != null)
                {
                    IPerformerRef.DisabledMode();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Forwards Resume to the inner performer.
        /// </summary>
        void IPMSPerformer.resume()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
                if (IPerformerRef != null)
                {
                    IPerformerRef.Resume();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Forwards Start; configuration through init or setStartValues is handled by separate
        /// calls.
        /// </summary>
        void IPMSPerformer.start()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
                if (IPerformerRef != null)
                {
                    IPerformerRef.Start();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Sets the run mode from a raw COM int.
        /// </summary>
        void IPMSPerformer.setRunMode(int mode)
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
                if (IPerformerRef != null)
                {
                    // A C# enum cast accepts any int, so a value outside PerformerRunMode's
                    // defined members reaches the performer unchanged.
                    IPerformerRef.RunMode = (Public.Interfaces.Job.Performer.PerformerRunMode)mode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Reads the run mode back as an int; 0 is returned when the call fails.
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode)
        {
            pMode = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
                if (IPerformerRef != null)
                {
                    // The enum's underlying value is returned as is, the reverse of the cast in
                    // setRunMode.
                    pMode =(int) IPerformerRef.RunMode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Returns the performer's Completion value unchanged, or 0 on failure.
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion)
        {
            pCompletion = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
                if (IPerformerRef != null)
                {
                    pCompletion = IPerformerRef.Completion;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Returns the Progress value as reported by the inner performer; the range is set there,
        /// not here.
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress)
        {
            pProgress = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
                if (IPerformerRef != null)
                {
                    pProgress = IPerformerRef.Progress;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Reports IsHanging as 1 or 0, with 0 also used when the call fails.
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag)
        {
            pFlag = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
                if (IPerformerRef != null)
                {
                    // Same bool-to-int mapping as the cancel flags: true gives 1.
                    pFlag = IPerformerRef.IsHanging  ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Reports IsDisabled as 1 or 0; the state follows enabledMode and disabledMode calls only
        /// as far as the inner performer ties them together.
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag)
        {
            pFlag = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
                if (IPerformerRef != null)
                {
                    pFlag = IPerformerRef.IsDisabled  ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Returns the performer status enum as its underlying int value.
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus)
        {
            pStatus = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
                if (IPerformerRef != null)
                {
                    // The integer values come from the status enum, so callers must use the same
                    // numbering.
                    pStatus =(int) IPerformerRef.Status;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Returns the performer's output parameter object as the COM interface requested by riid.
        /// </summary>
        void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
                object returnValue = null;
                if (IPerformerRef != null)
                {
                    // Read after the null check; if the performer returns null, that null goes to
                    // the COM conversion.
                    returnValue = IPerformerRef.OutParameters;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Mirror of getOutParameters for the input parameter object.
        /// </summary>
        void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
                object returnValue = null;
                if (IPerformerRef != null)
                {
                    returnValue = IPerformerRef.InParameters;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Passes a data object, a progress value and a run mode to the performer together.
        /// </summary>
        void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode)
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
                // Any riid other than the data-object IID is rejected before the pointer is
                // touched, so a wrong IID fails even when the inner object lacks IPerformer.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Wraps the raw COM pointer in a .NET wrapper created for the "CPMSDataObject"
                // class name.
                object param_0 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null)
                {
                    // The `as` cast yields null if the wrapper is not an IDataObject. The mode int
                    // goes through the same unchecked enum cast as setRunMode.
                    IPerformerRef.SetStartValues(param_0 as Public.Interfaces.DataAccess.DataObject.IDataObject, progress,
                        (Public.Interfaces.Job.Performer.PerformerRunMode)mode);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exception);
            }
            if (exception != null) throw exception;
        }
        /// <summary>
        /// Initialises the performer from a data object passed as a raw COM pointer.
        /// </summary>
        void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
                // Accepts only the data-object IID; the check runs before wrapping, as in
                // setStartValues.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Builds the .NET view of the COM data object that Init receives.
                object param_0 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null)
                {
                    IPerformerRef.Init(param_0 as Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Holds the handler list shared by all onPerformerChanged subscribers; it exists only
        /// while connected to the inner event.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter = null;
        /// <summary>
        /// Guards against subscribing the adapter to the inner event twice.
        /// </summary>
        private bool performerConnected = false;
        #endregion
        #region Private Event Methods
        /// <summary>
        /// Subscribes a fresh adapter to the inner PerformerChanged event on first use; later calls
        /// do nothing while already connected.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            if (!performerConnected)
            {
                // If the inner object has no IPerformerEvents, nothing is created and the
                // connected flag stays false.
                Public.Interfaces.Job.Performer.IPerformerEvents ipmsPerformerEvents = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
                if (ipmsPerformerEvents != null)
                {
                    // A new adapter per connection, so handlers from a previous connection do not
                    // carry over.
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    ipmsPerformerEvents.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    // Set only after the subscription succeeded, so a failed cast leaves a later
                    // add free to retry.
                    performerConnected = true;
                }
            }
        }

        /// <summary>
        /// Undoes the subscription once no handlers remain on the adapter.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            // With no connection there is nothing to undo; the cleanup suggestion below still
            // runs.
            if (performerConnected)
            {
                // If there is no registered delegate, we can disconnect
                if (performerNotifyAdapter.ValueChangedDelegate == null)
                {
                    Public.Interfaces.Job.Performer.IPerformerEvents ipmsPerformerEvents = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
                    if (ipmsPerformerEvents != null)
                    {
                        // The same adapter method instance used in the += is removed, so the inner
                        // event no longer references the adapter.
                        ipmsPerformerEvents.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;

                        performerNotifyAdapter = null;
                        performerConnected = false;
                    }
                }
            }
            // Called on every removal, whether or not the connection was dropped.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region Public Event Methods
        /// <summary>
        /// Handlers are kept in the adapter, not in this class; the adapter is what the inner event
        /// calls.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            // Connects before combining so the adapter exists for the first handler. E.g. adding A
            // then B connects once and leaves A+B in the adapter.
            add
            {
                // Connect if this is the first
                ConnectToPerformerNotify();
                // Combine returns a new delegate, so the result is stored back into the adapter's
                // property.
                PerformerNotifyAdapter temp = performerNotifyAdapter;
                temp.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(temp.ValueChangedDelegate, value);
            }
            // Removes one handler. E.g. with A+B, removing A leaves B and the connection stays;
            // removing B leaves null and the disconnect step unsubscribes.
            remove
            {
                PerformerNotifyAdapter temp = performerNotifyAdapter;
                // Delegate.Remove yields null when the last handler goes, which is the condition
                // DisconnectFromPerformerNotify tests.
                temp.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(temp.ValueChangedDelegate, value);
                // Disconnect if there is no more registration
                DisconnectFromPerformerNotify();
            }
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Adapter and flag for the progress channel; same lifecycle as the performer-changed pair.
        /// </summary>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
        private bool progressConnected = false;
        #endregion
        #region Private Event Methods
        /// <summary>
        /// Subscribes a new progress adapter to PerformerProgressChanged the first time a handler
        /// is added, if the inner object offers that event interface.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (!progressConnected)
            {
                Public.Interfaces.Job.Performer.IPerformerProgressEvents ipmsPerformerProgressEvents = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (ipmsPerformerProgressEvents != null)
                {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    ipmsPerformerProgressEvents.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }

        /// <summary>
        /// Unsubscribes the progress adapter only when its handler list has become null.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            if (progressConnected)
            {
                // If there is no registered delegate, we can disconnect
                if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
                {
                    Public.Interfaces.Job.Performer.IPerformerProgressEvents ipmsPerformerProgressEvents = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                    if (ipmsPerformerProgressEvents != null)
                    {
                        ipmsPerformerProgressEvents.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;

                        performerProgressNotifyAdapter = null;
                        progressConnected = false;
                    }
                }
            }
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region Public Event Methods
        /// <summary>
        /// Progress counterpart of onPerformerChanged: connect on add, combine into the adapter,
        /// remove and maybe disconnect on remove.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                // Connect if this is the first
                ConnectToPerformerProgressNotify();
                PerformerProgressNotifyAdapter temp = performerProgressNotifyAdapter;
                // Stores the combined list back in the adapter; the adapter passes the inner event
                // on to these handlers.
                temp.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(temp.ValueChangedDelegate, value);
            }
            remove
            {
                PerformerProgressNotifyAdapter temp = performerProgressNotifyAdapter;
                temp.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(temp.ValueChangedDelegate, value);
                // Disconnect if there is no more registration
                DisconnectFromPerformerProgressNotify();
            }
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Adapter and flag for the user-progress channel, which listens to IUserProgressEvents
        /// instead of a performer interface.
        /// </summary>
        private UserProgressNotifyAdapter userProgressNotifyAdapter = null;
        private bool userProgressConnected = false;
        #endregion
        #region Private Event Methods
        /// <summary>
        /// Connects the user-progress adapter; unlike the other two channels it hooks the adapter's
        /// innerDelegate rather than an AdoptedEvent method.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (!userProgressConnected)
            {
                Public.Interfaces.Job.IUserProgressEvents ipmsUserProgressEvents = pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
                if (ipmsUserProgressEvents != null)
                {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // The same innerDelegate instance must be used for -= later, which is why the
                    // adapter is kept in a field.
                    ipmsUserProgressEvents.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        /// <summary>
        /// Unsubscribes innerDelegate once UserProgressDelegate holds no handlers, then suggests a
        /// cleanup either way.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            if (userProgressConnected)
            {
                // If there is no registered delegate, we can disconnect
                if (userProgressNotifyAdapter.UserProgressDelegate == null)
                {
                    Public.Interfaces.Job.IUserProgressEvents ipmsUserProgressEvents = pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
                    if (ipmsUserProgressEvents != null)
                    {
                        ipmsUserProgressEvents.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;

                        userProgressNotifyAdapter = null;
                        userProgressConnected = false;
                    }
                }
            }
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region Public Event Methods
        /// <summary>
        /// User-progress event for COM subscribers; handlers go into the adapter's
        /// UserProgressDelegate.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                // Connect if this is the first
                ConnectToUserProgressNotify();
                UserProgressNotifyAdapter temp = userProgressNotifyAdapter;
                temp.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(temp.UserProgressDelegate, value);
            }
            remove
            {
                UserProgressNotifyAdapter temp = userProgressNotifyAdapter;
                temp.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(temp.UserProgressDelegate, value);
                // Disconnect if there is no more registration
                DisconnectToUserProgressNotify();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves the performer type by its full name and builds an instance only for external
        /// COM activation; in any other call context this constructor assigns no inner object.
        /// </summary>
        public CPMSFileCopyPerformer()
        {
            try
            {
                // Get the type or the class this wrapper is wrapping and instantiate an object of this type.
                System.Type innerType = null;
                // Looked up by name through AssemblyUtil, so no compile-time reference to the
                // performer assembly is needed. A type that cannot be found is reported through
                // the catch below.
                innerType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.FileCopyPerformer");
                // Creation depends on how the call was activated, as ComUtils reports it; the
                // parameterless constructor of the resolved type is used.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    PureDotnetObject = Activator.CreateInstance(innerType);
                }
            }
            catch (Exception e)
            {
                // Every constructor failure goes through LogUnexpectedError with true, and the
                // exception it returns is the one thrown to the activator.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }
        #endregion

        #region Custom registration
        /// <summary>
        /// Run by the registration tool when the assembly is registered for COM; the type argument
        /// is not used.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            // Passes true for registration, with this class's CLSID (the same value as the Guid
            // attribute), a second GUID and a display string.
            CustomRegistration.ComRegisterFunction(true, "{5218D982-2B56-4f93-A699-9E87A7CB2906}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "File application");
        }

        /// <summary>
        /// Counterpart run at unregistration; it calls the same helper with the same arguments.
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            // The false flag tells the helper to remove the entries added at registration.
            CustomRegistration.ComRegisterFunction(false, "{5218D982-2B56-4f93-A699-9E87A7CB2906}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "File application");
        }
        #endregion
    }
}
