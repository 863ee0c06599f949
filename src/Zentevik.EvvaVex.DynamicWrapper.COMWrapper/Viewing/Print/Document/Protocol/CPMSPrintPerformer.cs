/*
 * Exposes a .NET print performer to COM clients by forwarding each COM interface call to an inner
 * object, created by type name on external COM activation, that implements the matching .NET
 * interface. Every forwarding method runs the same sequence: read the per-interface logging
 * switch, log entry, cast the inner object to the needed interface, call it, convert any exception
 * with ComUtils.ParseException, log exit with that exception, and only then rethrow it. Results
 * that are objects go back through ComUtils.returnPureAsRequestedCOMInterface for the caller's
 * riid, and incoming data-object pointers are wrapped by PureDotnetWrapperFactory. Three COM
 * events are connected to the inner object's .NET events lazily on the first subscriber and
 * disconnected when the last one leaves.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Viewing.Print.Document.Protocol
{
    /// <summary>
    /// The GUID here must match the first GUID string passed in COMRegisterFunction and
    /// COMUnregisterFunction. ComSourceInterfaces lists three outgoing interfaces, one for each of
    /// the three public events declared further down.
    /// </summary>
    [Guid("6DCD8B62-1F2B-11d4-8D0E-00C04F9DE824")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CPMSPrintPerformer.EVM")]
    [ComSourceInterfaces(typeof(IPMSPerformerNotify),
        typeof(IPMSPerformerProgressNotify),
        typeof(IPMSUserProgressNotify))]
    [ComVisible(true)]
    public class CPMSPrintPerformer:ComBaseWrapper,
            IPMSCancel,
            IPMSDataAttributeFactory,
            IPMSDataAttributeValueFactory,
            IPMSDataObjectFactory,
            IPMSGetDataDictionary,
            IPMSPerformer
    {
        #region IPMSCancel implementation
        
        //  ICancel Reference ***********************************
        private ICancel ICancelRef
		{
			// The as cast yields null when the inner object does not implement ICancel, and each
			// IPMSCancel method turns that null into a FailException, so support for this
			// interface is decided per call, not at construction.
			get { return pureInnerObject as ICancel; }
		}

    
        /// <summary>
        /// Forwards the abort request to the inner ICancel; the out and logging handling below is
        /// the template every other method in this class follows.
        /// </summary>
        void IPMSCancel.abortRequest()
		{
			// Holds the converted exception so it survives past the finally block and is handed to
			// LogExit before being rethrown.
			Exception exception = null;
			// The switch is read once and kept in a local so entry and exit logging stay paired
			// for this call even if the setting changes while it runs.
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
				}
				if (ICancelRef != null)
				{
					ICancelRef.AbortRequest();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch (Exception e)
			{
				// Every failure, including the FailException thrown just above for a missing
				// interface, is replaced by whatever ComUtils.ParseException returns, so callers
				// see that converted exception rather than the original object.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", exception);
				}
			}
			// Rethrowing after the finally block guarantees the exit log line, carrying the
			// exception, is written before the exception leaves the method.
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Reports the inner abort flag to COM as an integer instead of a bool.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// C# requires out parameters to be assigned on every path, including the one that ends
			// in a rethrow, so the flag starts at 0.
			pAbortFlag = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
				}
				if (ICancelRef != null)
				{
					// True maps to 1 and false to 0; no other value is ever written.
					pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Forwards a cancel request; it follows the same path as abortRequest but calls
        /// CancelRequest on the inner object.
        /// </summary>
        void IPMSCancel.cancelRequest()
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Reports the inner cancel flag as an integer for COM callers.
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			pCancelFlag = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
				}
				if (ICancelRef != null)
				{
					// Same mapping as the abort flag: CancelFlag true gives 1, false gives 0.
					pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        

        #endregion

		#region IPMSDataAttributeFactory implementation
        //  IDataAttributeFactory Reference ***********************************
        private IDataAttributeFactory IDataAttributeFactoryRef
		{
			// Returns null when the inner object lacks IDataAttributeFactory; createDataAttribute
			// then throws a FailException naming the inner type.
			get { return pureInnerObject as IDataAttributeFactory; }
		}

    
        /// <summary>
        /// Creates a data attribute through the inner factory and returns it as a raw COM pointer
        /// for the interface identified by riid.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(
				int Tag,
				int dorlelioRepresentation,
				int dicomRepresentation,
				string type,
				ref Guid riid,
				out IntPtr ppIDataAttribute)
		{
			// Starts as IntPtr.Zero because the out parameter must be assigned even when the
			// method ends by rethrowing.
			ppIDataAttribute = IntPtr.Zero;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
				}
				object pureReturn = null;
				if (IDataAttributeFactoryRef != null)
				{
                    // Tag arrives as a signed COM int and is cast to uint; in the default
                    // unchecked context a negative value such as -1 becomes 4294967295, while the
                    // two representation ints and the type string pass through unchanged.
                    pureReturn = IDataAttributeFactoryRef.CreateDataAttribute(
(uint) Tag,
dorlelioRepresentation,
dicomRepresentation,
type);
            	}
            	else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IDataAttributeFactoryRef or " +
                        "IPMSDataAttributeFactoryRef");
				}
				// The pointer is passed by ref so the helper can write it using the requested
				// riid; this runs only after the inner call succeeded, because a throw above skips
				// it.
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataAttribute);
			}
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        #endregion
        #region IPMSDataAttributeValueFactory implementation
        //  IDataAttributeValueFactory Reference ***********************************
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
		{
			// Returns null when the inner object lacks IDataAttributeValueFactory, which
			// createDataAttributeValue reports as a FailException.
			get { return pureInnerObject as IDataAttributeValueFactory; }
		}

    
        /// <summary>
        /// Here the representation comes before Tag, the reverse of createDataAttribute, and the
        /// call below forwards them in this same order.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(
				int dorlelioRepresentation,
				int Tag,
				string type,
				ref Guid riid,
				out IntPtr ppIDataAttributeValue)
		{
			ppIDataAttributeValue = IntPtr.Zero;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
				}
				object pureReturn = null;
				if (IDataAttributeValueFactoryRef != null)
				{
                    // Same uint cast of Tag as in createDataAttribute, with the representation
                    // placed first as the inner factory method expects.
                    pureReturn = IDataAttributeValueFactoryRef.CreateDataAttributeValue(
dorlelioRepresentation,
(uint) Tag,
type);
            	}
            	else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IDataAttributeValueFactoryRef or " +
                        "IPMSDataAttributeValueFactoryRef");
				}
				// Writes the created value into ppIDataAttributeValue for the requested riid;
				// reached only when the creation call did not throw.
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataAttributeValue);
			}
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        #endregion
        #region IPMSDataObjectFactory implementation
        //  IDataObjectFactory Reference ***********************************
        private IDataObjectFactory IDataObjectFactoryRef
		{
			// Returns null when the inner object lacks IDataObjectFactory.
			get { return pureInnerObject as IDataObjectFactory; }
		}

    
        /// <summary>
        /// Creates a data object from a type string alone and returns it as a COM pointer for riid.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(
				string type,
				ref Guid riid,
				out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
				}
				object pureReturn = null;
				if (IDataObjectFactoryRef != null)
				{
                    pureReturn = IDataObjectFactoryRef.CreateDataObject(
type);
            	}
            	else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IDataObjectFactoryRef or " +
                        "IPMSDataObjectFactoryRef");
				}
				// The out pointer stays IntPtr.Zero unless this conversion is reached, because a
				// failed creation throws first.
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataObject);
			}
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        #endregion
        #region IPMSGetDataDictionary implementation
        //  IGetDataDictionary Reference ***********************************
        private IGetDataDictionary IGetDataDictionaryRef
		{
			// Shared by getDictionary and getDataDictionaryId; null means the inner object offers
			// no dictionary, and both methods then fail.
			get { return pureInnerObject as IGetDataDictionary; }
		}

    
        /// <summary>
        /// Returns the inner object's data dictionary as a COM pointer for the requested riid.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(
				ref Guid riid,
				out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = IntPtr.Zero;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
				}
				object pureReturn = null;
				if (IGetDataDictionaryRef != null)
				{
                    // Reads the Dictionary property once and converts that object below; no copy
                    // is made in this method.
                    pureReturn = IGetDataDictionaryRef.Dictionary;
            	}
            	else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
                        "IGetDataDictionaryRef or " +
                        "IPMSGetDataDictionaryRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataDictionary);
			}
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Returns the three identifying strings of the data dictionary through out parameters.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
		{
			// All three outs start as null so each one is assigned on the rethrow path as well.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				}
				if (IGetDataDictionaryRef != null)
				{
					// The three properties are read in order; if a later read throws, the earlier
					// outs may already hold values, but the caller gets the exception.
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        

        #endregion
        #region IPMSPerformer implementation
        //  IPerformer Reference ***********************************
        private IPerformer IPerformerRef
		{
			// Every IPMSPerformer method uses this cast; null makes the method throw a
			// FailException naming the inner type.
			get { return pureInnerObject as IPerformer; }
		}

    
        /// <summary>
        /// Forwards destroy to the inner performer; this wrapper holds no state of its own that
        /// destroy would clear.
        /// </summary>
        void IPMSPerformer.destroy()
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Forwards the switch into enabled mode; the wrapper adds only logging and exception
        /// conversion.
        /// </summary>
        void IPMSPerformer.enabledMode()
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Forwards the switch into disabled mode; isDisabled reads back the inner flag rather than
        /// any value kept here.
        /// </summary>
        void IPMSPerformer.disabledMode()
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Forwards resume to the inner performer with no checks of its own on the performer's
        /// state.
        /// </summary>
        void IPMSPerformer.resume()
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Forwards start; the inner performer alone decides whether starting is valid in its
        /// current state.
        /// </summary>
        void IPMSPerformer.start()
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Sets the run mode from a plain COM int.
        /// </summary>
        void IPMSPerformer.setRunMode(int mode)
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
				}
				if (IPerformerRef != null)
				{
					// Casting an int to an enum does no range check, so any value the COM caller
					// passes reaches RunMode unchanged; validation, if any, is left to the inner
					// performer.
					IPerformerRef.RunMode = (PerformerRunMode) mode;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Reads back the run mode as an int.
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode)
		{
			pMode = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
				}
				if (IPerformerRef != null)
				{
					// The enum's underlying value is returned, so a mode set through setRunMode
					// comes back as the same integer.
					pMode = (int) IPerformerRef.RunMode;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Returns the inner performer's Completion value as given, without scaling.
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Returns the inner Progress value unchanged; it is the same kind of value setStartValues
        /// accepts as progress.
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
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
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Reports whether the inner performer considers itself hanging.
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
				}
				if (IPerformerRef != null)
				{
					// IsHanging true is written as 1 and false as 0.
					pFlag = IPerformerRef.IsHanging ? 1 : 0;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Reports the inner disabled state, which enabledMode and disabledMode change on the inner
        /// object.
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
				}
				if (IPerformerRef != null)
				{
					// IsDisabled true is written as 1 and false as 0.
					pFlag = IPerformerRef.IsDisabled ? 1 : 0;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Returns the inner status as its enum's integer value.
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus = 0;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
				}
				if (IPerformerRef != null)
				{
					// The cast keeps the enum's numeric value, so COM callers must use the same
					// numbering as the inner Status type.
					pStatus = (int) IPerformerRef.Status;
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Returns the performer's output data object as a COM pointer for riid.
        /// </summary>
        void IPMSPerformer.getOutParameters(
				ref Guid riid,
				out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
				}
				object pureReturn = null;
				if (IPerformerRef != null)
				{
                    // The OutParameters property is read once and handed to the conversion below.
                    pureReturn = IPerformerRef.OutParameters;
            	}
            	else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataObject);
			}
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Returns the performer's input data object as a COM pointer for riid, mirroring
        /// getOutParameters.
        /// </summary>
        void IPMSPerformer.getInParameters(
				ref Guid riid,
				out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
				}
				object pureReturn = null;
				if (IPerformerRef != null)
				{
                    // InParameters is read once and converted below with the caller's riid.
                    pureReturn = IPerformerRef.InParameters;
            	}
            	else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataObject);
			}
			catch (Exception e)
			{
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Passes an initial data object, progress value and run mode to the inner performer in one
        /// call.
        /// </summary>
        void IPMSPerformer.setStartValues(
				ref Guid riid,
				IntPtr pIDataObject,
				int progress,
				int mode)
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
				}
				// The riid must equal the data-object interface GUID; it is checked before the
				// pointer is wrapped and before the inner interface is tested, so a wrong riid
				// fails even when the inner object supports IPerformer.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// The raw pointer is wrapped through the factory under the CPMSDataObject name; if
				// the wrapper does not implement IDataObject the as cast yields null, and that
				// null is what the inner performer receives.
				IDataObject dotnetpDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
				if (IPerformerRef != null)
				{
					// mode is cast to PerformerRunMode with no range check, exactly as in
					// setRunMode.
					IPerformerRef.SetStartValues(
						dotnetpDataObject,
						progress,
						(PerformerRunMode) mode);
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        
        /// <summary>
        /// Initialises the inner performer with a data object supplied as a COM pointer.
        /// </summary>
        void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception exception = null;
			bool localCALEntryExitLogging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (localCALEntryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
				}
				// Same riid check as setStartValues: only the data-object interface GUID is
				// accepted, and the check runs before the pointer is touched.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				IDataObject dotnetpDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
				if (IPerformerRef != null)
				{
					// Receives the wrapped object or null, following the same conversion as in
					// setStartValues.
					IPerformerRef.Init(dotnetpDataObject);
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
				if (localCALEntryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exception);
				}
			}
			if (exception != null) { throw exception; }
		}
        #endregion
        
        #region Event handlers logic
                
		/// <summary>
		/// True while this wrapper's adapter is subscribed to the inner PerformerChanged event; it
		/// keeps repeated subscribers from attaching the adapter more than once.
		/// </summary>
		private bool performerConnected;
        private PerformerNotifyAdapter performerNotifyAdapter;
		/// <summary>
		/// Subscribes lazily: the inner event is hooked only when the first COM subscriber arrives.
		/// </summary>
		private void ConnectToPerformerNotify()
		{
			// Later subscribers skip this block and reuse the adapter that already exists.
			if (!performerConnected)
			{
				IPerformerEvents eventSourceInterface = pureInnerObject as IPerformerEvents;
				if (eventSourceInterface != null)
				{
					performerNotifyAdapter = new PerformerNotifyAdapter();
					// Only the adapter's AdoptedEvent is attached to the inner object; COM
					// handlers are collected in the adapter's delegate list rather than attached
					// directly.
					eventSourceInterface.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}
		/// <summary>
		/// Detaches from the inner event only once no COM handler is left.
		/// </summary>
		private void DisconnectFromPerformerNotify()
		{
			// Example: subscribe A, then B, then remove A; the list still holds B, so the inner
			// subscription stays, and only removing B empties the list and lets this block run.
			if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
			{
				IPerformerEvents eventSourceInterface = pureInnerObject as IPerformerEvents;
				if (eventSourceInterface != null)
				{
					eventSourceInterface.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
					// Dropping the adapter and clearing the flag lets the next subscriber create a
					// fresh adapter and hook the inner event again.
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Called on every remove, whether or not the inner event was actually detached.
			GarbageCollector.SuggestCleanup();
		}
		/// <summary>
		/// COM-visible event; its custom accessors keep handlers in the adapter instead of a field
		/// of this class.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged
		{
			add
			{
				// Must run before the combine below, because on the first subscription the adapter
				// is created here.
				ConnectToPerformerNotify();
				// Delegate.Combine with a null current list yields just the new handler, so the
				// first subscriber needs no special case.
				performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler) System.Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
			}
			remove
			{
				// Delegate.Remove returns null once the last handler is removed, which is the
				// condition the disconnect method tests.
				performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler) System.Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerNotify();
			}
		}
        
		/// <summary>
		/// Same lazy connection state as performerConnected, kept separately for progress
		/// notifications.
		/// </summary>
		private bool progressConnected;
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		/// <summary>
		/// Hooks the inner PerformerProgressChanged event when the first progress subscriber
		/// arrives, creating its own adapter.
		/// </summary>
		private void ConnectToPerformerProgressNotify()
		{
			if (!progressConnected)
			{
				IPerformerProgressEvents eventSourceInterface = pureInnerObject as IPerformerProgressEvents;
				if (eventSourceInterface != null)
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					eventSourceInterface.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}
		/// <summary>
		/// Unsubscribes the progress adapter once its handler list has become null; the performer
		/// event pair is not affected.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify()
		{
			if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
			{
				IPerformerProgressEvents eventSourceInterface = pureInnerObject as IPerformerProgressEvents;
				if (eventSourceInterface != null)
				{
					eventSourceInterface.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}
		/// <summary>
		/// Progress event exposed to COM, managed the same way as onPerformerChanged but with its
		/// own adapter and flag.
		/// </summary>
		public event COMPerformerProgressEventHandler onPerformerProgressChanged
		{
			add
			{
				ConnectToPerformerProgressNotify();
				performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler) System.Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
			}
			remove
			{
				performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler) System.Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerProgressNotify();
			}
		}
        
		/// <summary>
		/// Tracks the user-progress subscription, independent of the other two events.
		/// </summary>
		private bool userProgressConnected;
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
		/// <summary>
		/// Same lazy hookup, but this adapter exposes innerDelegate and UserProgressDelegate
		/// instead of AdoptedEvent and ValueChangedDelegate.
		/// </summary>
		private void ConnectToUserProgressNotify()
		{
			if (!userProgressConnected)
			{
				IUserProgressEvents eventSourceInterface = pureInnerObject as IUserProgressEvents;
				if (eventSourceInterface != null)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					// innerDelegate is the adapter member attached to the inner event; the same
					// member is detached on disconnect, so both sides must keep using it.
					eventSourceInterface.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}
		/// <summary>
		/// Detaches the user-progress adapter when UserProgressDelegate has become null, mirroring
		/// the other two disconnect methods.
		/// </summary>
		private void DisconnectToUserProgressNotify()
		{
			// The test reads UserProgressDelegate, the same list the onUserProgress accessors
			// combine into and remove from.
			if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
			{
				IUserProgressEvents eventSourceInterface = pureInnerObject as IUserProgressEvents;
				if (eventSourceInterface != null)
				{
					eventSourceInterface.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}
		/// <summary>
		/// User-progress event for COM callers, backed by the UserProgressNotifyAdapter delegate
		/// list.
		/// </summary>
		public event COMUserProgressEventHandler onUserProgress
		{
			add
			{
				ConnectToUserProgressNotify();
				userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler) System.Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
			}
			remove
			{
				userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler) System.Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
				DisconnectToUserProgressNotify();
			}
		}
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves the inner performer type by name and creates it only when COM is activating
        /// this class from outside; otherwise this constructor creates no inner object.
        /// </summary>
        public CPMSPrintPerformer()
        {
            try
            {
                Type classType = null;
                // The type is resolved by its full name through AssemblyUtil at run time, so
                // renaming or moving that class breaks construction without a compile error.
                classType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Viewing.Print.Document.Protocol.ProtocolPrintPerformer");
                // When this check is false, PureDotnetObject is not assigned here.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    PureDotnetObject = Activator.CreateInstance(classType);
                }
            }
            catch (Exception e)
            {
                // The exception returned by LogUnexpectedError is thrown in place of the original,
                // so construction failures surface as that logged exception.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }
        #endregion

        #region COM self (de-)registration
        /// <summary>
        /// Common function for COM registration
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction]
        static public void COMRegisterFunction(Type type)
        {
            // Registers the class under the same GUID as the Guid attribute together with a second
            // GUID and a description; the leading true selects registration.
            CustomRegistration.ComRegisterFunction(true, "{6DCD8B62-1F2B-11d4-8D0E-00C04F9DE824}", "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}", "Print application");
        }

        /// <summary>
        /// Common function for COM unregistration
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunction]
        static public void COMUnregisterFunction(Type type)
        {
            // Uses the same helper and the same arguments as registration, with false selecting
            // removal, so the two string sets must be kept identical.
            CustomRegistration.ComRegisterFunction(false, "{6DCD8B62-1F2B-11d4-8D0E-00C04F9DE824}", "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}", "Print application");
        }
        #endregion
    }
}
