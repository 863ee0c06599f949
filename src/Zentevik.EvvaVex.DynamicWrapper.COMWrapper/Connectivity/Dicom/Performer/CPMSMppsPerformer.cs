/*
 * Exposes a .NET performer object to COM clients. Each COM interface method casts the wrapped
 * pureInnerObject to the matching .NET interface and forwards the call. It turns bools, enums and
 * returned objects into COM-friendly ints and interface pointers. Every method has the same shape:
 * an optional entry log, then the forwarded call or a FailException when the cast fails, then
 * conversion of any exception by ComUtils.ParseException, an exit log with that exception, and a
 * rethrow. Three notification events are bridged through adapters that are hooked to the inner
 * object on the first subscription and unhooked once no subscriber remains. The constructor
 * creates the inner object only under external COM activation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
  /// <summary>
  /// Summary description for PMSDICOM_MppsPerformer.
  /// </summary>
  [
  GuidAttribute("D3C36142-C53C-11D4-BE52-00B0D038BBD4"),
  ClassInterface(ClassInterfaceType.None),
  ComSourceInterfacesAttribute("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5"),  
  ProgId("CPMSMppsPerformer.EVM"),
  ComVisible(true)
  ]
    public class CPMSMppsPerformer :
                ComBaseWrapper 
                ,IPMSCancel
                , IPMSDataAttributeFactory
                , IPMSDataAttributeValueFactory
                , IPMSDataObjectFactory
                , IPMSGetDataDictionary
                , IPMSPerformer
    {
        #region Interface IPMSCancel

        /// <summary>
        /// Re-casts pureInnerObject on every read, so it yields null whenever the inner object does
        /// not implement ICancel. The IPMSCancel methods below treat null as an unsupported
        /// interface and fail rather than silently doing nothing.
        /// </summary>
        private ICancel ICancelRef
        {
            get
            {
                return (pureInnerObject as ICancel);
            }
        }

        /// <summary>
        /// Forwards an abort request to the inner object. The local lastException collects any
        /// failure so the exit log in finally can record it before it is rethrown to the COM
        /// caller.
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            Exception lastException = null;
            // EntryExitLogging is read once per call and kept in a local, so the entry and exit
            // logs are written as a pair even if the logging setting changes while the call runs.
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
                }
                // The interface check runs on every call, not once at construction, so the outcome
                // follows whatever object pureInnerObject holds at that moment.
                if (ICancelRef != null)
                {
                    ICancelRef.AbortRequest();
                }
                else
                {
                    // An unsupported interface is reported as a FailException naming the inner
                    // object's runtime type, so the caller can see which implementation lacked
                    // ICancel.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }

            catch (Exception ex)
            {
                // The exception is not rethrown here. It is converted and stored so the finally
                // block can log it first, and whatever ParseException returns is what the caller
                // finally receives.
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.abortRequest", lastException);
                }
            }

            if (lastException != null)
            {
                // Raised only after the exit log, so a failed call still leaves a matching entry
                // and exit record.
                throw lastException;
            }
        }

        /// <summary>
        /// Reports the inner object's abort flag as an int because the COM signature carries no
        /// bool: true becomes 1 and false becomes 0.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
            // Assigned before the try because the compiler cannot see that the catch path always
            // ends in a throw, and without this default the method would not compile. A failed
            // call therefore leaves 0 here.
            pAbortFlag = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
                }
                if (ICancelRef != null)
                {
                    pAbortFlag = (ICancelRef.AbortFlag ? 1 : 0);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.getAbortFlag", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Same forwarding shape as abortRequest but calls CancelRequest. The cancel and abort
        /// states are read back separately through getCancelFlag and getAbortFlag.
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
                }
                if (ICancelRef != null)
                {
                    ICancelRef.CancelRequest();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.cancelRequest", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Mirror of getAbortFlag for the cancel state: a true CancelFlag yields 1, false yields 0,
        /// and 0 also remains when the call fails.
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
            pCancelFlag = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSCancel");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
                }
                if (ICancelRef != null)
                {
                    pCancelFlag = (ICancelRef.CancelFlag ? 1 : 0);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.getCancelFlag", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }


        #endregion Interface IPMSCancel

        #region Interface IPMSDataAttributeFactory

        /// <summary>
        /// Cast on each access, like ICancelRef; null means the inner object cannot create data
        /// attributes.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return (pureInnerObject as IDataAttributeFactory);
            }
        }

        /// <summary>
        /// Creates a data attribute through the inner factory and hands it back as a raw COM
        /// pointer for the interface the caller asked for in riid.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref System.Guid riid,out IntPtr  ppIDataAttribute)
        {
            // Starts as IntPtr.Zero, so a failure before returnPureAsRequestedCOMInterface runs
            // leaves the caller with a null pointer.
            ppIDataAttribute = IntPtr.Zero;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                object objRetVal = null;
                if (IDataAttributeFactoryRef != null)
                {
                        // The COM side passes the tag as a signed int while the .NET factory takes
                        // uint. In the default unchecked context the cast keeps the bit pattern,
                        // so 0x00100010 stays 0x00100010 and -1 becomes 0xFFFFFFFF.
                        objRetVal = IDataAttributeFactoryRef.CreateDataAttribute((uint)(Tag), dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // Runs only after a successful create. It fills ppIDataAttribute from objRetVal
                // according to riid, so the requested interface id decides which interface pointer
                // the caller receives.
                ComUtils.returnPureAsRequestedCOMInterface(objRetVal,riid,ref ppIDataAttribute);
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataAttributeFactory.createDataAttribute", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        #endregion Interface IPMSDataAttributeFactory

        #region Interface IPMSDataAttributeValueFactory

        /// <summary>
        /// Null when the inner object lacks IDataAttributeValueFactory, which makes
        /// createDataAttributeValue fail.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return (pureInnerObject as IDataAttributeValueFactory);
            }
        }

        /// <summary>
        /// The argument order differs from createDataAttribute: the representation comes before Tag
        /// here, and that order is kept when forwarding to CreateDataAttributeValue.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref System.Guid riid,out IntPtr  ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                object objRetVal = null;
                if (IDataAttributeValueFactoryRef != null)
                {
                        // Tag goes through the same int-to-uint cast as in createDataAttribute.
                        objRetVal = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)(Tag), type);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // Marshals the new value object into ppIDataAttributeValue for the interface named
                // by riid.
                ComUtils.returnPureAsRequestedCOMInterface(objRetVal,riid,ref ppIDataAttributeValue);
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        #endregion Interface IPMSDataAttributeValueFactory

        #region Interface IPMSDataObjectFactory

        /// <summary>
        /// Null when the inner object cannot create data objects.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return (pureInnerObject as IDataObjectFactory);
            }
        }

        /// <summary>
        /// Creates a data object of the named type and returns it as a COM pointer for riid. type
        /// is passed through unchanged, so any check on it is left to the inner factory.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref System.Guid riid,out IntPtr  ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSDataObjectFactory");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                object objRetVal = null;
                if (IDataObjectFactoryRef != null)
                {
                        objRetVal = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                // Reached only when CreateDataObject returned without throwing.
                ComUtils.returnPureAsRequestedCOMInterface(objRetVal,riid,ref ppIDataObject);
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataObjectFactory.createDataObject", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        #endregion Interface IPMSDataObjectFactory

        #region Interface IPMSGetDataDictionary

        /// <summary>
        /// Shared by getDictionary and getDataDictionaryId; both fail with FailException when the
        /// inner object does not implement IGetDataDictionary.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return (pureInnerObject as IGetDataDictionary);
            }
        }

        /// <summary>
        /// Returns the inner object's Dictionary property as a COM pointer for riid.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref System.Guid riid,out IntPtr  ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                object objRetVal = null;
                if (IGetDataDictionaryRef != null)
                {
                        // The property is read once per call, so each getDictionary call returns
                        // whatever Dictionary yields at that moment.
                        objRetVal = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                // Converts the dictionary object into ppIDataDictionary for the requested
                // interface id.
                ComUtils.returnPureAsRequestedCOMInterface(objRetVal,riid,ref ppIDataDictionary);
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSGetDataDictionary.getDictionary", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Returns the three parts of the data dictionary id in one COM call by reading three
        /// separate properties of the inner object.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three strings start as null so the method compiles, and so any part not yet read
            // stays null if a later read throws.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (IGetDataDictionaryRef != null)
                {
                        // Read in the order version, issuer, modality. If the issuer read throws,
                        // pbstrVersion already holds its value, but the exception is still
                        // rethrown after logging.
                        pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                        pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                        pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        #endregion Interface IPMSGetDataDictionary

        #region Interface IPMSPerformer

        /// <summary>
        /// Null when the inner object does not implement the public IPerformer interface; every
        /// IPMSPerformer method below then fails with FailException.
        /// </summary>
        private Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            get
            {
                return (pureInnerObject as Public.Interfaces.Job.Performer.IPerformer);
            }
        }

        /// <summary>
        /// Forwards Destroy to the inner performer. The event adapters held by this wrapper are not
        /// touched here; they are unhooked only through the event remove accessors.
        /// </summary>
        void IPMSPerformer.destroy()
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
                }
                if (IPerformerRef != null)
                {
                    IPerformerRef.Destroy();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.destroy", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Forwards EnabledMode unchanged; the resulting state can be read back through isDisabled.
        /// </summary>
        void IPMSPerformer.enabledMode()
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
                }
                if (IPerformerRef != null)
                {
                    IPerformerRef.EnabledMode();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.enabledMode", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Counterpart of enabledMode. The wrapper keeps no state of its own, so isDisabled reports
        /// whatever the inner object's IsDisabled returns.
        /// </summary>
        void IPMSPerformer.disabledMode()
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
                }
                if (IPerformerRef != null)
                {
                    IPerformerRef.DisabledMode();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.disabledMode", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Forwards Resume to the inner performer unchanged; the wrapper adds only logging and
        /// exception conversion.
        /// </summary>
        void IPMSPerformer.resume()
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
                }
                if (IPerformerRef != null)
                {
                    IPerformerRef.Resume();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.resume", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Forwards Start. The wrapper enforces no call order, so any requirement that init or
        /// setStartValues run first rests with the inner performer.
        /// </summary>
        void IPMSPerformer.start()
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
                }
                if (IPerformerRef != null)
                {
                    IPerformerRef.Start();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.start", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Passes the COM int straight into PerformerRunMode. A C# enum cast does not check that
        /// the value names a defined member, so an undefined number such as 99 reaches the inner
        /// performer as is.
        /// </summary>
        void IPMSPerformer.setRunMode(int mode)
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
                }
                if (IPerformerRef != null)
                {
                        IPerformerRef.RunMode = (Public.Interfaces.Job.Performer.PerformerRunMode)mode;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.setRunMode", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Returns the run mode as its underlying int, the reverse of the cast in setRunMode, so a
        /// value set there reads back as the same number.
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode)
        {
            pMode = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
                }
                if (IPerformerRef != null)
                {
                        pMode = (int)(IPerformerRef.RunMode);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getRunMode", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Completion is passed through as an int, without scaling or range checks.
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion)
        {
            pCompletion = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
                }
                if (IPerformerRef != null)
                {
                        pCompletion = IPerformerRef.Completion;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getCompletion", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Progress, like Completion, is copied as it is; 0 is also what a caller sees when the
        /// call fails.
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress)
        {
            pProgress = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
                }
                if (IPerformerRef != null)
                {
                        pProgress = IPerformerRef.Progress;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getProgress", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// IsHanging is flattened to 1 or 0 for COM.
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag)
        {
            pFlag = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
                }
                if (IPerformerRef != null)
                {
                        pFlag = (IPerformerRef.IsHanging ? 1 : 0);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.isHanging", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// IsDisabled is flattened to 1 or 0 for COM, the same way as in isHanging.
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag)
        {
            pFlag = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
                }
                if (IPerformerRef != null)
                {
                        pFlag = (IPerformerRef.IsDisabled ? 1 : 0);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.isDisabled", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Status is an enum on the .NET side and is returned as its underlying int.
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus)
        {
            pStatus = 0;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
                }
                if (IPerformerRef != null)
                {
                        pStatus = (int)(IPerformerRef.Status);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getStatus", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Returns the inner performer's OutParameters object as a COM pointer for riid.
        /// </summary>
        void IPMSPerformer.getOutParameters(ref System.Guid riid,out IntPtr  ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
                }
                object objRetVal = null;
                if (IPerformerRef != null)
                {
                        objRetVal = IPerformerRef.OutParameters;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(objRetVal,riid,ref ppIDataObject);
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getOutParameters", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Returns InParameters the same way getOutParameters returns OutParameters.
        /// </summary>
        void IPMSPerformer.getInParameters(ref System.Guid riid,out IntPtr  ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
                }
                object objRetVal = null;
                if (IPerformerRef != null)
                {
                        objRetVal = IPerformerRef.InParameters;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(objRetVal,riid,ref ppIDataObject);
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getInParameters", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Accepts a raw COM data object pointer, a progress value and an int run mode. It unwraps
        /// the pointer to a .NET data object and passes all three to SetStartValues.
        /// </summary>
        void IPMSPerformer.setStartValues(ref System.Guid riid, IntPtr pIDataObject,int  progress,int mode)
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
                }
                // riid must match IPMSDataObjectGuid, or the call fails before the pointer is
                // used. This check and the unwrapping run before the IPerformerRef test, so a
                // wrong riid is reported even when the inner object is not a performer.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Wraps the incoming pointer in a .NET wrapper for CPMSDataObject. The as-cast
                // below yields null if that wrapper is not an IDataObject, and the null is
                // forwarded.
                object objpIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null)
                {
                        // mode gets the same unchecked enum cast as in setRunMode.
                        IPerformerRef.SetStartValues(objpIDataObject as IDataObject, progress, (Public.Interfaces.Job.Performer.PerformerRunMode)mode);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.setStartValues", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// Initialises the inner performer from a COM data object, using the same riid check and
        /// pointer unwrapping as setStartValues.
        /// </summary>
        void IPMSPerformer.init(ref System.Guid riid, IntPtr pIDataObject)
        {
            Exception lastException = null;
            bool blnLoggingWasEnabled = ComUtils.EntryExitLogging("IPMSPerformer");

            try
            {
                if (blnLoggingWasEnabled)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object objpIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null)
                {
                        IPerformerRef.Init(objpIDataObject as IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }

            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if ( blnLoggingWasEnabled)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.init", lastException);
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }


        #endregion Interface IPMSPerformer


    /// <summary>
    /// Bridge for the performer-changed notification. It is non-null only while performerConnected
    /// is true, that is, while its AdoptedEvent is hooked to the inner object's PerformerChanged.
    /// </summary>
    private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter performerNotifyAdapter;
    /// <summary>
    /// Guards against hooking the adapter twice when several COM sinks subscribe.
    /// </summary>
    private bool performerConnected = false;
        #region IPMSPerformerNotify
        /// <summary>
        /// Creates the adapter and hooks it to the inner object once; later calls do nothing. If
        /// the inner object does not implement IPerformerEvents, nothing is hooked and the flag
        /// stays false.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            if (performerConnected == false)
            {
                IPerformerEvents nativePerformer = pureInnerObject as IPerformerEvents;
                if (nativePerformer != null)
                {
                    performerNotifyAdapter = new Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter();
                    // The inner object holds only the adapter's AdoptedEvent, never a COM
                    // subscriber, so subscribers can come and go without touching the inner event.
                    nativePerformer.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }
            }
        }

        /// <summary>
        /// Unhooks only when the adapter has no subscribers left, so removing one of several
        /// handlers keeps the bridge alive. The adapter is then dropped, so the next subscription
        /// builds a fresh one.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            // The flag test comes first, so the adapter is never dereferenced when it was never
            // created.
            if (performerConnected == true && performerNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerEvents nativePerformer = pureInnerObject as IPerformerEvents;
                if (nativePerformer != null)
                {
                    nativePerformer.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Called on every removal, whether or not the adapter was unhooked.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Custom accessors route subscriptions through the adapter instead of storing handlers on
        /// this class. The event name is what links it to the IPMSPerformerNotify source interface
        /// listed in the class attributes.
        /// </summary>
        public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler onPerformerChanged
		{
			add {
			    // Connect must run before the += below, because the adapter is created there.
			    ConnectToPerformerNotify();
			    performerNotifyAdapter.ValueChangedDelegate += value;
			    }
			remove 
			    {
			        // The handler is removed before the disconnect check. After the last removal
			        // ValueChangedDelegate is null, so the adapter is then unhooked.
			        performerNotifyAdapter.ValueChangedDelegate -= value;
			        DisconnectFromPerformerNotify();

	    }
		}       
    #endregion
        
    #region IPMSPerformerProgressNotify
    /// <summary>
    /// Bridge for progress notifications, managed like performerNotifyAdapter but against
    /// IPerformerProgressEvents.
    /// </summary>
    private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        /// <summary>
        /// True only while the progress adapter is hooked to PerformerProgressChanged.
        /// </summary>
        private bool progressConnected =false;
        /// <summary>
        /// Hooks the progress adapter once; a second subscriber reuses the existing hook.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (progressConnected == false)
            {
                IPerformerProgressEvents nativePerformerProgress = pureInnerObject as IPerformerProgressEvents;
                if (nativePerformerProgress != null)
                {
                    performerProgressNotifyAdapter= new Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter();
                    nativePerformerProgress.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }
        /// <summary>
        /// Unhooks and drops the progress adapter only after its last handler has been removed.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            if (progressConnected == true && performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerProgressEvents nativePerformerProgress = pureInnerObject as IPerformerProgressEvents;
                if (nativePerformerProgress != null)
                {
                    nativePerformerProgress.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }
            }
            GarbageCollector.SuggestCleanup();
        }

		/// <summary>
		/// Subscription entry point for IPMSPerformerProgressNotify sinks. add connects and then
		/// registers; remove unregisters and then tries to disconnect.
		/// </summary>
		public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler onPerformerProgressChanged
		{
			add {
			    ConnectToPerformerProgressNotify();
			    performerProgressNotifyAdapter.ValueChangedDelegate += value;
			    }
			remove 
			    {
			        performerProgressNotifyAdapter.ValueChangedDelegate -= value;
			        DisconnectFromPerformerProgressNotify();
	    }
		}
	    #endregion

    #region IPMSUserProgressNotify
    /// <summary>
    /// Bridge for user progress notifications. Unlike the other two adapters, it uses innerDelegate
    /// on the inner object's side and UserProgressDelegate for subscribers.
    /// </summary>
    private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter userProgressNotifyAdapter;
        /// <summary>
        /// True only while innerDelegate is attached to UserProgressChanged.
        /// </summary>
        private bool userProgressConnected =false;
        /// <summary>
        /// Same one-time hookup as the other Connect methods, but against IUserProgressEvents.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (userProgressConnected == false)
            {
                IUserProgressEvents nativeUserProgress = pureInnerObject as IUserProgressEvents;
                if (nativeUserProgress != null)
                {
                    userProgressNotifyAdapter = new Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter();
                    nativeUserProgress.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches innerDelegate once UserProgressDelegate is null, then drops the adapter so a
        /// later subscription creates a new one.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            if (userProgressConnected == true && userProgressNotifyAdapter.UserProgressDelegate == null)
            {
                IUserProgressEvents nativeUserProgress = pureInnerObject as IUserProgressEvents;
                if (nativeUserProgress != null)
                {
                    nativeUserProgress.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
          GarbageCollector.SuggestCleanup();
        }


		/// <summary>
		/// Subscribers are added to UserProgressDelegate. The connect-then-add and
		/// remove-then-disconnect order matches the other two events.
		/// </summary>
		public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler onUserProgress
		{
			add {
			    ConnectToUserProgressNotify();
			    userProgressNotifyAdapter.UserProgressDelegate += value;
			    }
			remove 
			    {
			        userProgressNotifyAdapter.UserProgressDelegate -= value;
			        DisconnectToUserProgressNotify();
			    }
		}
	    #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CPMSMppsPerformer()
        {
            // Builds the inner .NET object from a type name resolved at run time. PureDotnetObject
            // is assigned only when ComUtils reports an external COM activation; in any other call
            // context this constructor leaves it unset.
            try
            {
                System.Type type = null;
                type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.PMSDICOMMppsPerformer");
                if (ComUtils.callContextIsExternalCOMActivation() == true)
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // resolved type, and it throws if the type is null.
                    PureDotnetObject = Activator.CreateInstance(type);
                }
            }
            catch (Exception ex)
            {
                // Any exception from resolving or creating the type goes to LogUnexpectedError,
                // and whatever that returns is thrown, so construction fails instead of
                // completing.
                throw ComUtils.LogUnexpectedError(ex, true);
            }
        }

#pragma warning disable 108
	/// <summary>
	/// Invoked by the COM registration tooling when the assembly is registered. It passes true and
	/// the same class GUID as the GuidAttribute to CustomRegistration.
	/// </summary>
	[ComRegisterFunctionAttribute]
#pragma warning restore 108
	static public void COMRegisterFunction(Type type)
	{
            CustomRegistration.ComRegisterFunction(true, "{D3C36142-C53C-11D4-BE52-00B0D038BBD4}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}",       "DICOMNetwork application");
        }

#pragma warning disable 108
	/// <summary>
	/// Unregistration counterpart: the same call with false and otherwise identical arguments, so
	/// both directions use the same class id and description.
	/// </summary>
	[ComUnregisterFunctionAttribute]
#pragma warning restore 108
	static public void COMUnregisterFunction(Type type)
	{
            CustomRegistration.ComRegisterFunction(false, "{D3C36142-C53C-11D4-BE52-00B0D038BBD4}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }
    }
}
