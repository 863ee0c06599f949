/*
 * Exposes a .NET performer object to COM clients under a fixed CLSID and ProgID. Each COM call on
 * the cancel, data-factory, data-dictionary and performer interfaces is forwarded to the matching
 * .NET interface of the inner object held by the ComBaseWrapper base. Every forwarding method has
 * the same shape: optional entry logging, a type test of the inner object, the forwarded call with
 * int, bool and enum conversions between COM and .NET types, then exit logging that records any
 * failure before it is rethrown. Objects going out are handed to
 * ComUtils.returnPureAsRequestedCOMInterface with the caller's interface id, and data-object
 * pointers coming in are checked and wrapped by PureDotnetWrapperFactory. Three event bridges
 * subscribe to the inner object's .NET events on the first COM listener and detach once no
 * listener remains.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.AcfieldService
{
	using String = System.String;
	using Int32 = System.Int32;
	using Int16 = System.Int16;
	using Int64 = System.Int64;
	using Byte = System.Byte;
	using Char = System.Char;
	using Single = System.Single;
	using Double = System.Double;
    using Boolean = System.Boolean;
	using Type = System.Type;
	using Exception = System.Exception;
	using SByte = System.SByte;
	using UInt16 = System.UInt16;
	using UInt32 = System.UInt32;
	using UInt64 = System.UInt64;
	using IntPtr = System.IntPtr;
	using Framework = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
	using Zentevik.EvvaVex.Private.Base.Utilities;
	using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.Job;
	using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// The GUID here must stay identical to the CLSID string passed in COMRegisterFunction and
    /// COMUnregisterFunction. ComSourceInterfaces lists three event source interfaces separated by
    /// \0, one for each of the three events declared near the end of the class. With
    /// ClassInterfaceType.None no automatic class interface is generated, so COM clients can reach
    /// this object only through the interfaces it implements explicitly. Each of those methods is a
    /// thin forwarder to pureInnerObject.
    /// </summary>
    [GuidAttribute("1B4ECA26-B208-11d3-8CCD-00C04F9DE824")]
    [ProgIdAttribute("CPMSDICOMNetworkFieldServicePerformer.EVM")]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	[ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class CPMSDICOMNetworkFieldServicePerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer
    {
        #region "interface "IPMSCancel" bases"

        /// <summary>
        /// The 'as' cast is re-evaluated on every access and yields null when the inner object does
        /// not implement ICancel. Each IPMSCancel method reads this property twice, once for the
        /// null test and once for the call.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef
        {
          get
          {
            return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.ICancel);
          }
        }

       /// <summary>
       /// The forwarding pattern in full, repeated by every COM method below: decide whether to
       /// log, log entry, test that the inner object supports the needed .NET interface, forward
       /// the call, catch and convert any exception, log exit together with that exception, and
       /// only then rethrow it. The method carries no state of its own; all effects belong to the
       /// inner object.
       /// </summary>
       void IPMSCancel.abortRequest()
        {
          // The failure is kept in this local rather than thrown from inside the catch, so that
          // the finally block can still pass it to LogExit.
          Exception exception = null;
          bool reportDebugInformation = false;
          // The logging decision is taken once per call and keyed by the COM interface name, so
          // the entry and exit logs of one call always come as a pair.
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSCancel");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
            }
            // A missing .NET interface is turned into a FailException that names the runtime type
            // of the inner object. It is caught just below and goes through ParseException like
            // any other failure.
            if (ICancelRef != null)
            {
                    ICancelRef.AbortRequest();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "  );
            }
          }
          catch (Exception ex)
          {
            // Every exception raised in the try block, including the FailException thrown above,
            // goes through ParseException. The object it returns is the one logged on exit and
            // thrown to the caller.
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", exception);
            }
          }

          // The rethrow comes after the finally block, so the exit log is written before control
          // leaves. Because this is 'throw exception' rather than a bare 'throw', the stack trace
          // of the thrown object starts here.
          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// The out value is set to 0 before anything else, so a caller that ignores the failure
       /// still reads 0. The .NET bool is mapped to a COM integer flag: AbortFlag true gives 1,
       /// false gives 0.
       /// </summary>
       void IPMSCancel.getAbortFlag(out System.Int32 pAbortFlag)
        {
			pAbortFlag = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSCancel");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
            }
            if (ICancelRef != null)
            {
							// The explicit '== true' check maps the bool onto exactly 1 or 0; no
							// other value can be returned.
							pAbortFlag = (ICancelRef.AbortFlag == true ? 1 : 0);
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Forwards a cancel request. Abort and cancel are separate requests on the inner object,
       /// each with its own flag reported by getAbortFlag and getCancelFlag.
       /// </summary>
       void IPMSCancel.cancelRequest()
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSCancel");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
            }
            if (ICancelRef != null)
            {
                    ICancelRef.CancelRequest();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Same mapping as getAbortFlag. pCancelFlag is 1 when the inner CancelFlag is true and 0
       /// otherwise, and it stays 0 when the call fails.
       /// </summary>
       void IPMSCancel.getCancelFlag(out System.Int32 pCancelFlag)
        {
			pCancelFlag = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSCancel");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
            }
            if (ICancelRef != null)
            {
							pCancelFlag = (ICancelRef.CancelFlag == true ? 1 : 0);
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

        #endregion "interface "IPMSCancel" bases"
        
        #region "interface "IPMSDataAttributeFactory" bases"

        /// <summary>
        /// Null when the inner object is not an IDataAttributeFactory. This is tested on each call
        /// and never cached.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
          get
          {
            return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory);
          }
        }

       /// <summary>
       /// Creates a data attribute through the inner factory and returns it as the COM interface
       /// named by riid. The out pointer is set to IntPtr.Zero first, so any failure leaves the
       /// caller with a null pointer. Note the parameter order: Tag comes first here, unlike
       /// createDataAttributeValue.
       /// </summary>
       void IPMSDataAttributeFactory.createDataAttribute(System.Int32 Tag, System.Int32 dorlelioRepresentation, System.Int32 dicomRepresentation, System.String type, ref System.Guid riid, out System.IntPtr ppIDataAttribute)
        {
            ppIDataAttribute = System.IntPtr.Zero;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSDataAttributeFactory");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
            }
          
            // This holds the .NET result until it is converted into the requested COM interface
            // pointer.
            object ppDataAttribute = null;

            if (IDataAttributeFactoryRef != null)
            {
                    // In the default unchecked context, the cast from int to uint keeps the bits
                    // unchanged. A tag such as 0x00100010 passes through as is, while a COM value
                    // of -1 arrives as 4294967295. The two representation values and the type
                    // string are passed unchanged.
                    ppDataAttribute = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
            }
            else 
            {
              // Only the .NET interface is tested. The message text names both interface forms.
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef"  );
            }

            // The conversion is reached only after a successful create. It receives the caller's
            // riid and the out pointer by ref; if anything earlier throws, the pointer stays at
            // IntPtr.Zero.
            ComUtils.returnPureAsRequestedCOMInterface(ppDataAttribute, riid, ref ppIDataAttribute);

          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

        #endregion "interface "IPMSDataAttributeFactory" bases"
        
        #region "interface "IPMSDataAttributeValueFactory" bases"

        /// <summary>
        /// Null when the inner object is not an IDataAttributeValueFactory. This is tested on each
        /// call.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
          get
          {
            return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory);
          }
        }

       /// <summary>
       /// Creates a data attribute value and returns it as the COM interface named by riid. Here
       /// the representation comes before Tag, both in the COM signature and in the .NET call. Keep
       /// that order when editing, because the sibling factory method puts Tag first.
       /// </summary>
       void IPMSDataAttributeValueFactory.createDataAttributeValue(System.Int32 dorlelioRepresentation, System.Int32 Tag, System.String type, ref System.Guid riid, out System.IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = System.IntPtr.Zero;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
            }
          
            object ppDataAttributeValue = null;

            if (IDataAttributeValueFactoryRef != null)
            {
                    // The int Tag is reinterpreted as uint exactly as in createDataAttribute, so
                    // negative COM values turn into large unsigned tags.
                    ppDataAttributeValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint) Tag, type);
            }
            else 
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef"  );
            }

            // The created value is returned as the interface selected by riid. A throw on any
            // earlier line leaves ppIDataAttributeValue at IntPtr.Zero.
            ComUtils.returnPureAsRequestedCOMInterface(ppDataAttributeValue, riid, ref ppIDataAttributeValue);

          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

        #endregion "interface "IPMSDataAttributeValueFactory" bases"
        
        #region "interface "IPMSDataObjectFactory" bases"

        /// <summary>
        /// Null when the inner object is not an IDataObjectFactory.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
          get
          {
            return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory);
          }
        }

       /// <summary>
       /// Creates a data object of the named type and returns it as the requested COM interface.
       /// The type string is passed on unchanged, so any check for null or empty names is left to
       /// the inner factory.
       /// </summary>
       void IPMSDataObjectFactory.createDataObject(System.String type, ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            ppIDataObject = System.IntPtr.Zero;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSDataObjectFactory");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
            }
          
            object ppDataObject = null;

            if (IDataObjectFactoryRef != null)
            {
                    // This is the only call into the factory. The type string is the sole input
                    // that selects what gets created.
                    ppDataObject = IDataObjectFactoryRef.CreateDataObject(type);
            }
            else 
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef"  );
            }

            // The new data object reaches COM only through this conversion. On failure the out
            // pointer keeps the IntPtr.Zero set at the top.
            ComUtils.returnPureAsRequestedCOMInterface(ppDataObject, riid, ref ppIDataObject);

          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

        #endregion "interface "IPMSDataObjectFactory" bases"
        
        #region "interface "IPMSGetDataDictionary" bases"

        /// <summary>
        /// Null when the inner object does not implement IGetDataDictionary. Both dictionary
        /// methods depend on it.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
          get
          {
            return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary);
          }
        }

       /// <summary>
       /// Reads the inner object's Dictionary property and returns it as the COM interface named by
       /// riid. No argument selects the dictionary; the inner object decides which one it returns.
       /// </summary>
       void IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out System.IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = System.IntPtr.Zero;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSGetDataDictionary");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
            }
          
            object ppDataDictionary = null;

            if (IGetDataDictionaryRef != null)
            {
                    // Reading a property is the only step here; the dictionary itself is produced
                    // by the inner object.
                    ppDataDictionary = IGetDataDictionaryRef.Dictionary;
            }
            else 
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef"  );
            }

            ComUtils.returnPureAsRequestedCOMInterface(ppDataDictionary, riid, ref ppIDataDictionary);

          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Returns the three identifying strings of the data dictionary. All three outs start as
       /// null, so a failed call hands back nulls.
       /// </summary>
       void IPMSGetDataDictionary.getDataDictionaryId(out System.String pbstrVersion, out System.String pbstrIssuer, out System.String pbstrModality)
        {
			pbstrVersion = pbstrIssuer = pbstrModality = null;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSGetDataDictionary");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
            }
            if (IGetDataDictionaryRef != null)
            {
							// The three properties are read in a fixed order: version, issuer,
							// modality. If one getter throws, the remaining properties are not
							// read.
							pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
							pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
							pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef"  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

        #endregion "interface "IPMSGetDataDictionary" bases"
        
        #region "interface "IPMSPerformer" bases"

        /// <summary>
        /// Null when the inner object does not implement IPerformer. Every IPMSPerformer method is
        /// gated on it.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
          get
          {
            return (pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer);
          }
        }

       /// <summary>
       /// Forwards destroy to the inner performer. The wrapper itself, its event subscriptions and
       /// its reference to the inner object are left untouched here.
       /// </summary>
       void IPMSPerformer.destroy()
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
            }
            if (IPerformerRef != null)
            {
                    IPerformerRef.Destroy();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Forwards enabledMode. Together with disabledMode it switches the state that isDisabled
       /// reports.
       /// </summary>
       void IPMSPerformer.enabledMode()
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
            }
            if (IPerformerRef != null)
            {
                    IPerformerRef.EnabledMode();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Forwards disabledMode. The result can be read back through isDisabled as a 1/0 flag.
       /// </summary>
       void IPMSPerformer.disabledMode()
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
            }
            if (IPerformerRef != null)
            {
                    IPerformerRef.DisabledMode();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Forwards resume to the inner performer. There is no pause method on this COM interface,
       /// so resume is the only control besides start, cancel and abort.
       /// </summary>
       void IPMSPerformer.resume()
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
            }
            if (IPerformerRef != null)
            {
                    IPerformerRef.Resume();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Forwards start. Any inputs the performer needs are expected to be supplied through init
       /// or setStartValues; this call passes nothing.
       /// </summary>
       void IPMSPerformer.start()
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
            }
            if (IPerformerRef != null)
            {
                    IPerformerRef.Start();
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// The COM integer is cast straight to PerformerRunMode. C# enum casts do not validate, so a
       /// value such as 7 is stored even when no enum member has that value.
       /// </summary>
       void IPMSPerformer.setRunMode(System.Int32 mode)
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
            }
            if (IPerformerRef != null)
            {
              IPerformerRef.RunMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// The reverse of setRunMode. The enum is cast back to its integer, so any value set through
       /// setRunMode reads back unchanged. The out value stays 0 on failure.
       /// </summary>
       void IPMSPerformer.getRunMode(out System.Int32 pMode)
        {
			pMode = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
            }
            if (IPerformerRef != null)
            {
              pMode = (int) IPerformerRef.RunMode;
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Completion is copied as an int with no scaling or clamping. The out value stays 0 on
       /// failure.
       /// </summary>
       void IPMSPerformer.getCompletion(out System.Int32 pCompletion)
        {
			pCompletion = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
            }
            if (IPerformerRef != null)
            {
							pCompletion = IPerformerRef.Completion;
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Progress is copied as an int with no scaling or clamping. setStartValues can seed this
       /// value from COM.
       /// </summary>
       void IPMSPerformer.getProgress(out System.Int32 pProgress)
        {
			pProgress = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
            }
            if (IPerformerRef != null)
            {
							pProgress = IPerformerRef.Progress;
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// The inner IsHanging bool is reported as 1 or 0, and as 0 when the call fails.
       /// </summary>
       void IPMSPerformer.isHanging(out System.Int32 pFlag)
        {
			pFlag = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
            }
            if (IPerformerRef != null)
            {
							pFlag = (IPerformerRef.IsHanging == true ? 1 : 0);
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// The inner IsDisabled bool is reported as 1 or 0, and as 0 when the call fails.
       /// </summary>
       void IPMSPerformer.isDisabled(out System.Int32 pFlag)
        {
			pFlag = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
            }
            if (IPerformerRef != null)
            {
							pFlag = (IPerformerRef.IsDisabled == true ? 1 : 0);
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// The Status enum is returned as its underlying integer. A failed call leaves 0, which a
       /// caller cannot tell apart from a status whose value is 0 unless it checks for the error.
       /// </summary>
       void IPMSPerformer.getStatus(out System.Int32 pStatus)
        {
			pStatus = 0;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
            }
            if (IPerformerRef != null)
            {
              pStatus = (int) IPerformerRef.Status;
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Returns the performer's OutParameters data object as the COM interface named by riid. On
       /// failure the pointer stays IntPtr.Zero.
       /// </summary>
       void IPMSPerformer.getOutParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            ppIDataObject = System.IntPtr.Zero;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
            }
          
            object ppDataObject = null;

            if (IPerformerRef != null)
            {
                    // This is a property read, so whatever object the performer currently holds is
                    // what gets returned.
                    ppDataObject = IPerformerRef.OutParameters;
            }
            else 
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }

            ComUtils.returnPureAsRequestedCOMInterface(ppDataObject, riid, ref ppIDataObject);

          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Returns the performer's InParameters data object as the COM interface named by riid. This
       /// mirrors getOutParameters.
       /// </summary>
       void IPMSPerformer.getInParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            ppIDataObject = System.IntPtr.Zero;

          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
            }
          
            object ppDataObject = null;

            if (IPerformerRef != null)
            {
                    // This is the current InParameters object of the inner performer, read at the
                    // moment of the call.
                    ppDataObject = IPerformerRef.InParameters;
            }
            else 
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }

            ComUtils.returnPureAsRequestedCOMInterface(ppDataObject, riid, ref ppIDataObject);

          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Seeds the performer with a data object, a progress value and a run mode in one call. The
       /// riid must name the data-object interface and is checked before the pointer is used. The
       /// mode is cast to PerformerRunMode without a range check, just as in setRunMode.
       /// </summary>
       void IPMSPerformer.setStartValues(ref System.Guid riid, System.IntPtr pIDataObject, System.Int32 progress, System.Int32 mode)
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
            }

			// check riid
            ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
            // The raw COM pointer is turned into a .NET object by PureDotnetWrapperFactory, with
            // "CPMSDataObject" as the wrapper name.
            object requestedBaseObj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

            if (IPerformerRef != null)
            {
                    // If the wrapped object is not an IDataObject, the 'as' cast passes null to
                    // SetStartValues instead of failing here.
                    IPerformerRef.SetStartValues(requestedBaseObj as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, progress, (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode) mode);
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

       /// <summary>
       /// Initialises the performer with a data object. The riid must match the data-object
       /// interface id before the pointer is wrapped.
       /// </summary>
       void IPMSPerformer.init(ref System.Guid riid, System.IntPtr pIDataObject)
        {
          Exception exception = null;
          bool reportDebugInformation = false;
          reportDebugInformation = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging("IPMSPerformer");;

          try
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
            }

			// check riid
            ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
            // The pointer is wrapped the same way as in setStartValues, using the same
            // "CPMSDataObject" name.
            object requestedBaseObj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

            if (IPerformerRef != null)
            {
                    // The 'as' cast passes null when the wrapper is not an IDataObject, so Init
                    // may receive null.
                    IPerformerRef.Init(requestedBaseObj as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
            }
            else
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "  );
            }
          }
          catch (Exception ex)
          {
            exception = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
          }
          finally
          {
            if (reportDebugInformation)
            {
              Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exception);
            }
          }

          if (exception != null)
          {
            throw exception;
          }
        }

        #endregion "interface "IPMSPerformer" bases"
        
        #region Notifications bridge routines

		// PerformerNotifyAdapter
        private PerformerNotifyAdapter performerNotifyAdapter;
        /// <summary>
        /// True while the adapter's handler is attached to the inner object's PerformerChanged
        /// event. It keeps repeated adds from subscribing a second time.
        /// </summary>
        private bool performerConnected;

        /// <summary>
        /// Null when the inner object raises no performer events. In that case Connect leaves the
        /// adapter unset.
        /// </summary>
        private IPerformerEvents iPerformerEvents
        {
          get
          {
            return (pureInnerObject as IPerformerEvents);
          }
        }

        /// <summary>
        /// Runs on every listener add but acts only the first time. It creates the adapter and
        /// attaches one handler to the inner event, then marks the bridge as connected.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
          if (performerConnected == false)
          {
            if (iPerformerEvents != null) 
            {
              performerNotifyAdapter = new PerformerNotifyAdapter();
              // The adapter's AdoptedEvent is the single handler on the inner object. COM
              // listeners are stored on the adapter's ValueChangedDelegate, not on the inner
              // event.
              iPerformerEvents.PerformerChanged += new PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
              performerConnected = true;
            }
          }
        }

        /// <summary>
        /// Detaches the bridge only when the adapter's delegate has become null, that is, after the
        /// last COM listener is removed. With two listeners added, removing one keeps the
        /// subscription alive.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
          if (performerConnected == true)
          {
            if (performerNotifyAdapter.ValueChangedDelegate == null)
            {
              if (iPerformerEvents != null) 
              {
                // A new delegate with the same target and method compares equal to the one added
                // in Connect, so this -= removes that subscription.
                iPerformerEvents.PerformerChanged -= new PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
                performerNotifyAdapter = null;
                performerConnected = false;
              }
            }
          }
		  // This runs on every remove, whether or not the bridge was actually detached.
		  GarbageCollector.SuggestCleanup();
        }

        // event forwarding
        public event COMPerformerEventHandler onPerformerChanged
        {
          // Connect runs first so that the adapter exists before the first listener is stored on
          // it.
          add
          {
            ConnectToPerformerNotify();
            // one listener more ...
            performerNotifyAdapter.ValueChangedDelegate += value;
          }
          // The listener is removed before Disconnect runs, so Disconnect sees a null delegate
          // when this was the last listener.
          remove
          {
            // identify the listener 
            performerNotifyAdapter.ValueChangedDelegate -= value;
            DisconnectFromPerformerNotify();
          }
        }

		// PerformerProgressNotifyAdapter
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        /// <summary>
        /// True while the progress adapter is attached to PerformerProgressChanged. It follows the
        /// same rules as performerConnected.
        /// </summary>
        private bool progressConnected;

        /// <summary>
        /// Null when the inner object raises no progress events.
        /// </summary>
        private IPerformerProgressEvents iPerformerProgressEvents
        {
          get
          {
            return (pureInnerObject as IPerformerProgressEvents);
          }
        }

        /// <summary>
        /// Creates the progress adapter and subscribes its AdoptedEvent on the first listener only.
        /// Later adds reuse the adapter.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
          if (progressConnected == false)
          {
            if (iPerformerProgressEvents != null) 
            {
              performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
              iPerformerProgressEvents.PerformerProgressChanged += new PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
              progressConnected = true;
            }
          }
        }

        /// <summary>
        /// Unsubscribes and drops the progress adapter once its ValueChangedDelegate is null,
        /// meaning no COM listener is left.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
          if (progressConnected == true)
          {
            if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
              if (iPerformerProgressEvents != null) 
              {
                // This -= works because delegate equality compares target and method, not instance
                // identity.
                iPerformerProgressEvents.PerformerProgressChanged -= new PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
                performerProgressNotifyAdapter = null;
                progressConnected = false;
              }
            }
          }
		  // Called on every remove, including removes that leave the bridge connected.
		  GarbageCollector.SuggestCleanup();
        }

        // event forwarding
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
          // The adapter is ensured first, then the listener is added to it.
          add
          {
            ConnectToPerformerProgressNotify();
            // one listener more ...
            performerProgressNotifyAdapter.ValueChangedDelegate += value;
          }
          // The listener is removed first, so the disconnect check sees the final listener count.
          remove
          {
            // identify the listener 
            performerProgressNotifyAdapter.ValueChangedDelegate -= value;
            DisconnectFromPerformerProgressNotify();
          }
        }

		// UserProgressNotifyAdapter
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
        /// <summary>
        /// True while the user-progress adapter is attached. This bridge uses innerDelegate and
        /// UserProgressDelegate on its adapter, not the AdoptedEvent and ValueChangedDelegate names
        /// used by the other two.
        /// </summary>
        private bool userProgressConnected;

        /// <summary>
        /// Null when the inner object raises no user-progress events.
        /// </summary>
        private IUserProgressEvents iUserProgressEvents
        {
          get
          {
            return (pureInnerObject as IUserProgressEvents);
          }
        }

        /// <summary>
        /// Creates the user-progress adapter and subscribes its innerDelegate on the first listener
        /// only.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
          if (userProgressConnected == false)
          {
            if (iUserProgressEvents != null) 
            {
              userProgressNotifyAdapter = new UserProgressNotifyAdapter();
              iUserProgressEvents.UserProgressChanged += new UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
              userProgressConnected = true;
            }
          }
        }

        /// <summary>
        /// Detaches once UserProgressDelegate is null, meaning the last COM listener is gone, and
        /// then clears the adapter and the flag.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
          if (userProgressConnected == true)
          {
            if (userProgressNotifyAdapter.UserProgressDelegate == null)
            {
              if (iUserProgressEvents != null) 
              {
                // The equal delegate built from the same target and method removes the
                // subscription made in ConnectToUserProgressNotify.
                iUserProgressEvents.UserProgressChanged -= new UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
                userProgressNotifyAdapter = null;
                userProgressConnected = false;
              }
            }
          }
		  // Runs on every remove, like the other two bridges.
		  GarbageCollector.SuggestCleanup();
        }

        // event forwarding
        public event COMUserProgressEventHandler onUserProgress
        {
          // The adapter is ensured before the listener is stored, just as for the other two
          // events.
          add
          {
            ConnectToUserProgressNotify();
            // one listener more ...
            userProgressNotifyAdapter.UserProgressDelegate += value;
          }
          // The listener is removed before the disconnect check, so the bridge detaches exactly
          // when the last listener leaves.
          remove
          {
            // identify the listener 
            userProgressNotifyAdapter.UserProgressDelegate -= value;
            DisconnectToUserProgressNotify();
          }
		}

        #endregion Notifications bridge routines
        
        /// <summary>
        /// Resolves the inner performer type by its full name and instantiates it only when
        /// ComUtils reports an external COM activation. Otherwise the constructor leaves
        /// PureDotnetObject as the base constructor set it. Any exception is handed to
        /// ComUtils.LogUnexpectedError, and its result is thrown.
        /// </summary>
        public CPMSDICOMNetworkFieldServicePerformer()
          : base()
        {
            try
            {
                        // origins of an origins-COM-Wrapper
                        Type pureType = null;

                        // The type is looked up by string through AssemblyUtil, so this class
                        // holds no compile-time reference to the inner performer type.
                        pureType = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.AcfieldService.FSPPerformer");

              // do not instantiate origins by default, because they are pretty heavy in memory ...
              if (ComUtils.callContextIsExternalCOMActivation() == true)
              {
                // Activator.CreateInstance uses the public parameterless constructor. If pureType
                // is null, CreateInstance throws ArgumentNullException, which the catch below logs
                // and rethrows.
                PureDotnetObject = Activator.CreateInstance(pureType);
              }

            }
            catch (Exception e)
            {
              // Constructor failures are not swallowed: the object returned by LogUnexpectedError
              // is thrown, so creation fails for the caller.
              throw ComUtils.LogUnexpectedError(e, true);
            }
        }
        
        /// <summary>
        /// Registration tools call static methods marked with ComRegisterFunctionAttribute during
        /// COM registration. The first argument, true, selects registration. The first GUID string
        /// equals the class GuidAttribute; the second GUID and the description are passed on as
        /// given.
        /// </summary>
        [ComRegisterFunctionAttribute]
        public static void COMRegisterFunction(Type type)
        {
          Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.CustomRegistration.ComRegisterFunction(true, "{1B4ECA26-B208-11d3-8CCD-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

        /// <summary>
        /// Unregistration calls the same helper with false and identical arguments. Any change to
        /// the GUIDs or the description must be made in both methods.
        /// </summary>
        [ComUnregisterFunctionAttribute]
        public static void COMUnregisterFunction(Type type)
        {
          Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.CustomRegistration.ComRegisterFunction(false, "{1B4ECA26-B208-11d3-8CCD-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }
    }
}
