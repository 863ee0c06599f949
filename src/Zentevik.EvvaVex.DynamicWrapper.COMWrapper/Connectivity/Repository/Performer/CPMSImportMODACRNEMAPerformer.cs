/*
 * Exposes a .NET performer object to COM clients through the IPMS interfaces listed on the class.
 * Each COM method casts the inner object held by ComBaseWrapper (pureInnerObject) to the matching
 * public .NET interface and forwards the call. Results are turned into COM form: bools become 1 or
 * 0, enums become ints, and objects become interface pointers for a requested IID. Every method
 * writes an optional entry log, captures any exception through ComUtils.ParseException, writes the
 * exit log in finally, and only then rethrows. The three events hook onto the inner object's .NET
 * events when the first COM handler is added and unhook once the last one is removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Exceptions;
using ICancel = Zentevik.EvvaVex.Public.Interfaces.Job.ICancel;
using IDataAttributeFactory = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
using IDataAttributeValueFactory = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
using IDataObjectFactory = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
using IGetDataDictionary = Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
using IPerformer = Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;
using System.Security.Permissions;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{

    /// <summary>
    /// The Guid string here is the same one passed to both registration functions at the end of the
    /// class, so the two must be changed together. ComSourceInterfaces takes several event source
    /// interfaces in one string, separated by null characters; there are three here, and each one
    /// pins its interface assembly by version and public key token. ClassInterfaceType.None
    /// generates no automatic class interface, so COM callers reach this object only through the
    /// interfaces in the base list.
    /// </summary>
    [Guid("E9DFB743-AF0B-11d3-8CCC-00C04F9DE824"),
    ProgId("CPMSImportMODACRNEMAPerformer.EVM"),
    ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" + "\0" + "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" + "\0" + "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    public class CPMSImportMODACRNEMAPerformer : ComBaseWrapper, Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel, Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory, Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory, Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory, Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary, Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer

    {


        #region Declare COM interface proxies


        /// <summary>
        /// Evaluated again on every access, so it always reflects what pureInnerObject holds at
        /// call time. The as cast yields null rather than throwing when the inner object does not
        /// implement ICancel, and each caller turns that null into a FailException.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.ICancel;
            }
        }

        #endregion


        /// <summary>
        /// Forwards an abort request to ICancel.AbortRequest. Like every COM method in this class,
        /// it never lets an exception escape before the exit log has been written.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest()
        {
            // Holds the exception to rethrow once logging is done. It stays null on success, so
            // the check at the end throws only on failure.
            Exception compException = null;
            // The logging switch is read once into a local. Because of that, the entry log and the
            // exit log are either both written or both skipped for this call.
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    // Identifies the call by assembly full name, runtime type name and the
                    // interface-qualified method name. LogExit in finally receives the same three
                    // values plus the captured exception.
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
                }

                if (ICancelRef != null)
                {
                    ICancelRef.AbortRequest(
                        );
                }
                else
                {
                    // Thrown inside the try on purpose. A missing interface therefore passes
                    // through ParseException and the exit log just like a failure raised by the
                    // inner object.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception Exception)
            {
                // Every exception, including the FailException above, is replaced by whatever
                // ParseException returns. That returned object, not the original exception, is
                // what reaches the COM caller.
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                // The finally block runs before the rethrow below, so the exit log always receives
                // the outcome: a null compException on success or the parsed exception on failure.
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", compException);
                }
            }
            // Throwing here, after finally, guarantees the exit log comes before the exception
            // leaves the method. When compException is still null the call returns normally.
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports ICancel.AbortFlag as an int out parameter, because the COM signature has no
        /// bool.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(
            out int /*System.Int32*/ pAbortFlag)
        {
            // C# requires out parameters to be assigned on every path, including the one where an
            // exception is captured and rethrown. Assigning first leaves pAbortFlag at 0 on that
            // path.
            pAbortFlag = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
                }

                if (ICancelRef != null)
                {
                    // Maps the bool to the COM int convention: a raised abort flag reads as 1 and
                    // a clear one reads as 0. No other values are produced.
                    pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Forwards to ICancel.CancelRequest. Abort and cancel are separate calls on the inner
        /// object, but the wrapper gives both the same logging and exception handling.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest()
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
                }

                if (ICancelRef != null)
                {
                    ICancelRef.CancelRequest(
                        );
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports ICancel.CancelFlag as 1 or 0 through pCancelFlag, using the same pattern as
        /// getAbortFlag.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(
            out int /*System.Int32*/ pCancelFlag)
        {
            // Assigned before the try so that the exception path also leaves pCancelFlag defined,
            // at 0.
            pCancelFlag = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
                }

                if (ICancelRef != null)
                {
                    // The same mapping as getAbortFlag: true becomes 1 and false becomes 0.
                    pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }

        #region Declare COM interface proxies


        /// <summary>
        /// Resolved fresh on each call. It is null whenever the inner object does not implement
        /// IDataAttributeFactory.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
            }
        }

        #endregion

        /// <summary>
        /// Creates a data attribute through the inner factory and returns it as a COM pointer for
        /// the interface named by riid. The tag arrives as a signed COM int and is cast to uint
        /// before forwarding. The two representation values and the type string are passed through
        /// unchanged.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(
              int /*System.Int32*/ Tag,
              int /*System.Int32*/ dorlelioRepresentation,
              int /*System.Int32*/ dicomRepresentation,
              string /*System.String*/ type,
              ref System.Guid riid,
              out IntPtr ppIDataAttribute)
        {
            // Starts as IntPtr.Zero, so the caller gets a zero pointer if anything before the
            // conversion step throws.
            ppIDataAttribute = default(IntPtr/* */);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }

                object returnValue = default(object);

                if (IDataAttributeFactoryRef != null)
                {
                    // The int-to-uint cast runs in the default unchecked context, so the bit
                    // pattern is kept. For example, a tag of 0x80000000 arrives as -2147483648 and
                    // is forwarded as 2147483648, and -1 becomes 4294967295. Non-negative tags
                    // pass through unchanged.
                    returnValue = IDataAttributeFactoryRef.CreateDataAttribute(
                                  (uint)Tag,
                                  dorlelioRepresentation,
                                  dicomRepresentation,
                                  type);

                }
                else
                {
                    // The message names both the .NET and the COM interface. Like the other
                    // FailExceptions, it is caught just below and rethrown after logging.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // Reached only after the factory returned. It writes the result into
                // ppIDataAttribute as the interface requested by riid, so a failed factory call
                // never reaches this conversion.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttribute);

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }

        #region Declare COM interface proxies


        /// <summary>
        /// Resolved fresh on each call. It is null whenever the inner object does not implement
        /// IDataAttributeValueFactory.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
            }
        }

        #endregion

        /// <summary>
        /// Creates a data attribute value and returns it for riid. Note that the COM parameter
        /// order here is representation first and Tag second, the reverse of createDataAttribute.
        /// The forwarding call keeps that same order.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(
              int /*System.Int32*/ dorlelioRepresentation,
              int /*System.Int32*/ Tag,
              string /*System.String*/ type,
              ref System.Guid riid,
              out IntPtr ppIDataAttributeValue)
        {
            // Zero until the conversion step succeeds, so any failure before it leaves a zero
            // pointer.
            ppIDataAttributeValue = default(IntPtr/* */);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }

                object returnValue = default(object);

                if (IDataAttributeValueFactoryRef != null)
                {
                    // Tag goes through the same unchecked int-to-uint cast as in
                    // createDataAttribute, so negative COM values become the high half of the uint
                    // range.
                    returnValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(
                                  dorlelioRepresentation,
                                  (uint)Tag,
                                  type);

                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // Conversion to the requested interface happens only on the success path, after
                // the value has been created.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttributeValue);

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }

        #region Declare COM interface proxies


        /// <summary>
        /// Resolved fresh on each call. It is null whenever the inner object does not implement
        /// IDataObjectFactory.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
            }
        }

        #endregion

        /// <summary>
        /// Creates a data object from a type string alone and returns it as the COM interface named
        /// by riid.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(
              string /*System.String*/ type,
              ref System.Guid riid,
              out IntPtr ppIDataObject)
        {
            ppIDataObject = default(IntPtr/* */);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSDataObjectFactory");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }

                object returnValue = default(object);

                if (IDataObjectFactoryRef != null)
                {
                    // The type string is forwarded exactly as received. Any check on it, such as
                    // for null or an unknown type, is left to the inner factory.
                    returnValue = IDataObjectFactoryRef.CreateDataObject(
                                  type);

                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                // The same success-only conversion as in the other factory methods. ppIDataObject
                // stays zero whenever an earlier step throws.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }

        #region Declare COM interface proxies


        /// <summary>
        /// Shared by getDictionary and getDataDictionaryId. It is resolved again for every use,
        /// including once per property read in the checks below.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
            }
        }

        #endregion

        /// <summary>
        /// Returns the inner object's Dictionary property as a COM pointer for riid.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(
              ref System.Guid riid,
              out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = default(IntPtr/* */);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }

                object returnValue = default(object);

                if (IGetDataDictionaryRef != null)
                {
                    // A property read rather than a method call. Any exception the getter throws
                    // is captured and rethrown like the others.
                    returnValue = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                // Converts the dictionary object into the requested COM interface. This step is
                // skipped if the property read threw.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataDictionary);

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Returns the dictionary's version, issuer and modality strings as three out parameters in
        /// a single COM call.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(
              out string /*System.String*/ pbstrVersion,
              out string /*System.String*/ pbstrIssuer,
              out string /*System.String*/ pbstrModality)
        {
            // All three strings start as null to satisfy C# definite assignment. The property
            // reads below run one after another, so if a later read throws, the earlier out values
            // have already been assigned.
            pbstrVersion = null;
            pbstrIssuer = null;
            pbstrModality = null;
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }

                if (IGetDataDictionaryRef != null)
                {
                    // Each string comes from a separate property read on the inner object. The
                    // three are not read as one atomic snapshot.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }

        #region Declare COM interface proxies


        /// <summary>
        /// Used by every IPMSPerformer method below. A null result means the inner object does not
        /// implement IPerformer.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;
            }
        }

        #endregion

        /// <summary>
        /// Forwards to IPerformer.Destroy. The wrapper itself releases nothing here and does not
        /// touch the event subscriptions.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy()
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
                }

                if (IPerformerRef != null)
                {
                    IPerformerRef.Destroy(
                        );
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Forwards to IPerformer.EnabledMode with no arguments and returns nothing.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode()
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
                }

                if (IPerformerRef != null)
                {
                    IPerformerRef.EnabledMode(
                        );
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Forwards to IPerformer.DisabledMode. Its counterpart in reading state is isDisabled.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode()
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
                }

                if (IPerformerRef != null)
                {
                    IPerformerRef.DisabledMode(
                        );
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Forwards to IPerformer.Resume. Any rules about the order of start and resume calls
        /// belong to the inner object.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume()
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
                }

                if (IPerformerRef != null)
                {
                    IPerformerRef.Resume(
                        );
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Forwards to IPerformer.Start. Any values it depends on are passed in beforehand through
        /// init or setStartValues.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start()
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
                }

                if (IPerformerRef != null)
                {
                    IPerformerRef.Start(
                        );
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Sets IPerformer.RunMode from the COM int.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(
              int /*System.Int32*/ mode)
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
                }

                if (IPerformerRef != null)
                {
                    // A C# enum cast never validates its input. A mode of 99, for example, is
                    // passed on even if PerformerRunMode defines no such member, and rejecting it
                    // is left to the inner object.
                    IPerformerRef.RunMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reads IPerformer.RunMode back as an int. This is the inverse cast of setRunMode, so the
        /// number returned is the enum's underlying value.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(
            out int /*System.Int32*/ pMode)
        {
            pMode = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
                }

                if (IPerformerRef != null)
                {
                    // The explicit enum-to-int cast yields the member's numeric value, not its
                    // name.
                    pMode = (int)IPerformerRef.RunMode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports IPerformer.Completion to COM as an int.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(
            out int /*System.Int32*/ pCompletion)
        {
            pCompletion = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
                }

                if (IPerformerRef != null)
                {
                    // The explicit int cast produces the COM-facing value from whatever type
                    // Completion has.
                    pCompletion = (int /*System.Int32*/)IPerformerRef.Completion;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports IPerformer.Progress as an int. setStartValues passes a progress value in the
        /// other direction.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(
            out int /*System.Int32*/ pProgress)
        {
            pProgress = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
                }

                if (IPerformerRef != null)
                {
                    // Cast to int for the COM out parameter. This is the only conversion applied.
                    pProgress = (int /*System.Int32*/)IPerformerRef.Progress;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports IPerformer.IsHanging as 1 or 0.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(
            out int /*System.Int32*/ pFlag)
        {
            pFlag = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
                }

                if (IPerformerRef != null)
                {
                    // A bool is mapped to the COM int: a hanging performer reads as 1, otherwise
                    // 0.
                    pFlag = IPerformerRef.IsHanging ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports IPerformer.IsDisabled as 1 or 0. It reflects the state changed by enabledMode
        /// and disabledMode only as far as the inner object tracks it.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(
            out int /*System.Int32*/ pFlag)
        {
            pFlag = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
                }

                if (IPerformerRef != null)
                {
                    // true becomes 1 and false becomes 0, matching the other flag getters.
                    pFlag = IPerformerRef.IsDisabled ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Reports IPerformer.Status as its numeric value.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(
            out int /*System.Int32*/ pStatus)
        {
            pStatus = default(int /*System.Int32*/);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
                }

                if (IPerformerRef != null)
                {
                    // The explicit int cast gives the status's underlying number, so COM callers
                    // compare against numbers rather than names.
                    pStatus = (int /*System.Int32*/)IPerformerRef.Status;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Returns IPerformer.OutParameters as the COM interface requested by riid.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(
              ref System.Guid riid,
              out IntPtr ppIDataObject)
        {
            ppIDataObject = default(IntPtr/* */);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
                }

                object returnValue = default(object);

                if (IPerformerRef != null)
                {
                    // Reads the property once. The object is then handed to the conversion below
                    // unchanged.
                    returnValue = IPerformerRef.OutParameters;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef ");
                }
                // Runs only on the success path. A null OutParameters is passed to the conversion
                // as is.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Returns IPerformer.InParameters as a COM pointer for riid. It mirrors getOutParameters.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(
              ref System.Guid riid,
              out IntPtr ppIDataObject)
        {
            ppIDataObject = default(IntPtr/* */);
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
                }

                object returnValue = default(object);

                if (IPerformerRef != null)
                {
                    // A single property read. What it returns depends on what init or
                    // setStartValues gave the inner object.
                    returnValue = IPerformerRef.InParameters;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef ");
                }
                // The same success-only conversion into ppIDataObject.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Hands the inner performer a data object plus a starting progress value and run mode. The
        /// COM data object pointer is first checked against the expected IID and then wrapped as a
        /// .NET object.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(
              ref System.Guid riid,
              IntPtr pIDataObject,
              int /*System.Int32*/ progress,
              int /*System.Int32*/ mode)
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
                }

                // riid must equal ComUtils.IPMSDataObjectGuid. This check runs before the pointer
                // is touched, and any exception it raises is captured and rethrown after the exit
                // log.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object iDORLELIODataObjectWrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");// Use the class name from Rose
                // The wrapper is obtained before this interface check. So the pointer is wrapped
                // even when the inner object turns out not to support IPerformer.
                if (IPerformerRef != null)
                {
                    // If the wrapper does not implement IDataObject, the as cast passes null
                    // instead of throwing. mode goes through an unchecked enum cast, so undefined
                    // values reach the inner object.
                    IPerformerRef.SetStartValues(iDORLELIODataObjectWrapper as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject,
                                  progress,
                                  (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        /// <summary>
        /// Initialises the inner performer with a COM data object. It uses the same IID check and
        /// wrapping as setStartValues but forwards only the data object.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(
              ref System.Guid riid,
              IntPtr pIDataObject)
        {
            Exception compException = null;
            bool EntryExitLoggingIsEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
                }

                // Rejects any riid other than ComUtils.IPMSDataObjectGuid before the pointer is
                // wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object iDORLELIODataObjectWrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");// Use the class name from Rose
                if (IPerformerRef != null)
                {
                    // A wrapper lacking IDataObject reaches Init as null through the as cast. No
                    // exception is raised by the wrapper in that case.
                    IPerformerRef.Init(iDORLELIODataObjectWrapper as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }

            }
            catch (Exception Exception)
            {
                compException = ComUtils.ParseException(Exception);
            }
            finally
            {
                if (EntryExitLoggingIsEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", compException);
                }
            }
            if (compException != null)
            {
                throw compException;
            }
        }


        #region Declare COM event proxies, that listen to events and propagate them to .NET
        #region Declare COM event proxies, that listen to events and propagate them to .NET

        /// <summary>
        /// Created only when the first COM handler is added and the inner object supports
        /// IPerformerEvents. It is set back to null once the last handler is gone.
        /// </summary>
        PerformerNotifyAdapter performerNotifyAdapter = null;
        /// <summary>
        /// Records whether the adapter is currently attached to the inner event. This keeps
        /// repeated adds from subscribing more than once.
        /// </summary>
        bool performerConnected = false;

        /// <summary>
        /// Attaches the adapter to the inner PerformerChanged event the first time it is called.
        /// Later calls do nothing while the flag stays true.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            if (!performerConnected)
            {
                // If the inner object lacks IPerformerEvents, nothing is attached and the flag
                // stays false. The adapter field keeps its previous value, which is null on first
                // use.
                Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents localInterface = (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents);
                if (localInterface != null)
                {
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    // The inner event now calls the adapter's AdoptedEvent. COM handlers
                    // themselves are kept in the adapter's ValueChangedDelegate, not on the inner
                    // event.
                    localInterface.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches from the inner event only when no COM handler is left on the adapter. It is
        /// called after every remove.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            if (performerConnected)
            {
                // A non-null delegate means other COM handlers still listen, so the subscription
                // is kept.
                if (performerNotifyAdapter.ValueChangedDelegate == null)
                {
                    Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents localInterface = (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents);
                    if (localInterface != null)
                    {
                        // Unhooks the adapter and drops it. The next add therefore creates a fresh
                        // adapter and subscribes again.
                        localInterface.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                        performerNotifyAdapter = null;
                        performerConnected = false;
                    }
                }
            }
            // Called on every remove, whether or not anything was disconnected.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Example: add A, then add B. The adapter is created and attached once, and it holds A+B.
        /// Removing A leaves B, so the wrapper stays attached. Removing B makes the delegate null,
        /// which detaches it and clears the adapter.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                ConnectToPerformerNotify();
                // On the first add the adapter's delegate is null, and Delegate.Combine with a
                // null first argument simply returns the new handler.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
            }
            remove
            {
                // Delegate.Remove returns the list unchanged if the handler is not in it, and
                // returns null after removing the last one. That null is what lets the disconnect
                // step proceed.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerNotify();
            }
        }
        #endregion Declare COM event proxies, that listen to events and propagate them to .NET
        #region Declare COM event proxies, that listen to events and propagate them to .NET

        /// <summary>
        /// Same lifecycle as the performer adapter, but for the inner PerformerProgressChanged
        /// event.
        /// </summary>
        PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
        /// <summary>
        /// Tracks whether the progress adapter is attached to the inner event. It is independent of
        /// the other two flags.
        /// </summary>
        bool progressConnected = false;

        /// <summary>
        /// Attaches once, and only if the inner object implements IPerformerProgressEvents.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (!progressConnected)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents localInterface = (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents);
                if (localInterface != null)
                {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    // Progress notifications from the inner object go to the adapter's
                    // AdoptedEvent, which holds the COM handlers in ValueChangedDelegate.
                    localInterface.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches only after the last progress handler has been removed.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            if (progressConnected)
            {
                // Other listeners are still registered while this delegate is non-null.
                if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
                {
                    Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents localInterface = (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents);
                    if (localInterface != null)
                    {
                        // Unsubscribe first, then drop the adapter and clear the flag, so the next
                        // add starts from a clean state.
                        localInterface.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                        performerProgressNotifyAdapter = null;
                        progressConnected = false;
                    }
                }
            }
            // Runs after every progress-handler removal.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Works the same way as onPerformerChanged, but for progress events and with a separate
        /// adapter and flag.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                ConnectToPerformerProgressNotify();
                // The first add combines with a null delegate, which yields just the added
                // handler.
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
            }
            remove
            {
                // Removing the final handler leaves null, which lets the disconnect below unhook
                // the inner event.
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerProgressNotify();
            }
        }
        #endregion Declare COM event proxies, that listen to events and propagate them to .NET
        #region Declare COM event proxies, that listen to events and propagate them to .NET

        /// <summary>
        /// Unlike the other two adapters, this one hooks through innerDelegate and stores COM
        /// handlers in UserProgressDelegate.
        /// </summary>
        UserProgressNotifyAdapter userProgressNotifyAdapter = null;
        /// <summary>
        /// Tracks whether userProgressNotifyAdapter is attached to the inner UserProgressChanged
        /// event.
        /// </summary>
        bool userProgressConnected = false;

        /// <summary>
        /// Attaches once, and only if the inner object implements IUserProgressEvents.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (!userProgressConnected)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents localInterface = (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents);
                if (localInterface != null)
                {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // The inner event is wired to the adapter's innerDelegate. Unsubscribing below
                    // has to use that same delegate.
                    localInterface.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches once UserProgressDelegate has become null.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            if (userProgressConnected)
            {
                if (userProgressNotifyAdapter.UserProgressDelegate == null)
                {
                    Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents localInterface = (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents);
                    if (localInterface != null)
                    {
                        // Removes the same innerDelegate that was added, then drops the adapter so
                        // a later add starts a new one.
                        localInterface.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                        userProgressNotifyAdapter = null;
                        userProgressConnected = false;
                    }
                }
            }
            // Called on every removal of a user-progress handler.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Lazy subscription as with the other events: the first add attaches to the inner object
        /// and removing the last handler detaches.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                ConnectToUserProgressNotify();
                // Handlers collect on the adapter's UserProgressDelegate, not on the inner event.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
            }
            remove
            {
                // A null result after removal is the signal for DisconnectToUserProgressNotify to
                // unhook.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
                DisconnectToUserProgressNotify();
            }
        }
        #endregion Declare COM event proxies, that listen to events and propagate them to .NET
        #endregion
        /// <summary>
        /// Create a wrapper with default constructor.
        /// </summary>
        public CPMSImportMODACRNEMAPerformer()
            : base()
        {
            try
            {
                Type type = null;
                // The inner type is looked up by full name before the activation check. A failed
                // lookup therefore throws on every construction path, not only for COM activation.
                type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");
                // The inner object is created only when ComUtils reports an external COM
                // activation. On any other path this constructor leaves PureDotnetObject
                // untouched.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // looked-up type. Its exceptions fall into the catch below and are rethrown
                    // through LogUnexpectedError.
                    PureDotnetObject = Activator.CreateInstance(type);
                }
            }
            catch (Exception exception)
            {
                //Throws an exception that will tell the client that
                //something went wrong
                throw ComUtils.LogUnexpectedError(exception, true);
            }
        }


        #region COM Registration Code


        /// <summary>
        /// Run when the assembly is registered for COM. It passes true, the class GUID from the
        /// Guid attribute, a second GUID and a descriptive string to CustomRegistration.
        /// </summary>
        [ComRegisterFunction()]
        public static void COMRegisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(true, "{E9DFB743-AF0B-11d3-8CCC-00C04F9DE824}", "{B12EC292-B2D8-11d3-8CCD-00C04F9DE824}", "ACRNEMA-MOD application");
        }

        [ComUnregisterFunction()]
        public static void COMUnregisterFunction(Type type)
        {
            // Calls the same CustomRegistration.ComRegisterFunction with false instead of true.
            // The remaining arguments must stay identical to those in COMRegisterFunction.
            CustomRegistration.ComRegisterFunction(false, "{E9DFB743-AF0B-11d3-8CCC-00C04F9DE824}", "{B12EC292-B2D8-11d3-8CCD-00C04F9DE824}", "ACRNEMA-MOD application");
        }
        #endregion
    }
}
