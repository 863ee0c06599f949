/*
 * Exposes a .NET performer object to COM clients: each COM interface method casts the object held
 * in pureInnerObject to the matching .NET interface and forwards the call to it. Every method has
 * the same shape: preset its out values, log entry when EntryExitLogging enables that interface,
 * delegate or throw FailException when the cast fails, convert any exception with
 * ComUtils.ParseException, log exit with that exception, and only then throw it. Data objects
 * cross the boundary as interface pointers: results go out through
 * returnPureAsRequestedCOMInterface for the caller's riid, and incoming pointers are wrapped by
 * PureDotnetWrapperFactory. Three COM event sources, listed in ComSourceInterfaces, are fed from
 * the inner object's .NET events through adapters that are created when the first handler is added
 * and dropped after the last one is removed. With ClassInterfaceType.None, COM clients reach the
 * object only through the interfaces it implements and those event sources.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using Zentevik.EvvaVex.Public.Exceptions;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
	using Zentevik.EvvaVex.Public.Interfaces.Job;
	using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
	using Zentevik.EvvaVex.Private.Base.Utilities;
	using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

	/// <summary>
	/// <p>COM wrapper for the DORLELIOTransferPerformer class.</p>
	/// </summary>
	///
	[ComSourceInterfaces(
		"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0" +
		"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0" +
		"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CPMSExportNetworkPerformer.EVM")]
	[Guid("9BE66A23-AEFF-11d3-8CCC-00C04F9DE824")]
	[ComVisible(true)]
	public class CPMSExportNetworkPerformer : ComBaseWrapper,
											  IPMSCancel,
											  IPMSDataAttributeFactory,
											  IPMSDataAttributeValueFactory,
											  IPMSDataObjectFactory,
											  IPMSGetDataDictionary,
											  IPMSPerformer
	{
		#region IPMSCancel - pure wrapper implementation ----------------------

		/// <summary>
		/// Evaluated again on every read, so each method below casts twice, once for the null test
		/// and once for the call. Null means the inner object does not implement ICancel, and the
		/// caller turns that into a FailException.
		/// </summary>
		private ICancel ICancelRef
		{
			get
			{
				return pureInnerObject as ICancel;
			}
		}

		void IPMSCancel.abortRequest()
		{
			// Holds the converted exception so that finally can log it and the throw can come
			// after the exit log has been written.
			Exception lastException = null;

			// Read once into a local, so the entry log and the exit log are both decided by the
			// same value even if the switch changes during the call.
			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.abortRequest");
				if (ICancelRef != null)
				{
					ICancelRef.AbortRequest();
				}
				else
				{
					// Thrown inside the try, so it goes through ParseException and the exit log
					// like any failure of the delegated call.
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch (Exception ex)
			{
				// The COM caller receives whatever ParseException returns, not the original
				// exception.
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				// Runs on both success and failure. lastException is null on success, so the exit
				// record shows whether the call failed.
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.abortRequest", lastException);
			}
			if (lastException != null)
			{
				// Throwing here, after finally instead of from inside catch, is what puts the exit
				// log ahead of the exception reaching the caller.
				throw lastException;
			}
		}

		void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// Assigned before the try so the out value is set on every path the compiler checks,
			// and a failed call leaves 0.
			pAbortFlag = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.getAbortFlag");
				if (ICancelRef != null)
				{
					// COM receives an int flag rather than a bool: true becomes 1 and false
					// becomes 0.
					pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.getAbortFlag", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSCancel.cancelRequest()
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.cancelRequest");
				if (ICancelRef != null)
				{
					// Forwards to CancelRequest. The abort pair above follows the same path and
					// targets AbortRequest and AbortFlag instead.
					ICancelRef.CancelRequest();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.cancelRequest", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			pCancelFlag = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.getCancelFlag");
				if (ICancelRef != null)
				{
					// Same bool-to-int mapping as getAbortFlag, applied to CancelFlag.
					pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSCancel.getCancelFlag", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion

		#region IPMSDataAttributeFactory - pure wrapper implementation ------------------

		/// <summary>
		/// Null when the inner object is not an IDataAttributeFactory. In that case
		/// createDataAttribute throws FailException instead of calling the factory.
		/// </summary>
		private IDataAttributeFactory IDataAttributeFactoryRef
		{
			get
			{
				return pureInnerObject as IDataAttributeFactory;
			}
		}

		void IPMSDataAttributeFactory.createDataAttribute(
			Int32 Tag,
			Int32 dorlelioRepresentation,
			Int32 dicomRepresentation,
			String type,
			ref Guid riid,
			out IntPtr ppIDataAttribute)
		{
			// Stays IntPtr.Zero unless returnPureAsRequestedCOMInterface fills it, so any failure
			// leaves the caller a null pointer.
			ppIDataAttribute = IntPtr.Zero;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSDataAttributeFactory.createDataAttribute");
				Object anObject = null;
				if (IDataAttributeFactoryRef != null)
				{
					// The parameter order here is Tag, then the two representation codes, then
					// type. The (UInt32) cast changes only the type, so in an unchecked context a
					// Tag of -1 arrives as 4294967295.
					anObject = IDataAttributeFactoryRef.CreateDataAttribute((UInt32)Tag,
						                                                        dorlelioRepresentation,
						                                                        dicomRepresentation,
						                                                        type );
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef" );
				}
         
				// Returns anObject as the interface the caller named in riid, writing the pointer
				// through ppIDataAttribute. It is reached only after the factory call has returned
				// without throwing.
				ComUtils.returnPureAsRequestedCOMInterface(anObject, riid, ref ppIDataAttribute);
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSDataAttributeFactory.createDataAttribute", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion

		#region IPMSDataAttributeValueFactory - pure wrapper implementation ------------------

		private IDataAttributeValueFactory IDataAttributeValueFactoryRef
		{
			get
			{
				// Cast again on every access. A null result selects the FailException branch in
				// createDataAttributeValue.
				return pureInnerObject as IDataAttributeValueFactory;
			}
		}

		void IPMSDataAttributeValueFactory.createDataAttributeValue(
			Int32 dorlelioRepresentation,
			Int32 Tag,
			String type,
			ref Guid riid,
			out IntPtr ppIDataAttributeValue)
		{
			ppIDataAttributeValue = IntPtr.Zero;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSDataAttributeValueFactory.createDataAttributeValue");
				Object anObject = null;
				if (IDataAttributeValueFactoryRef != null)
				{
					// The order differs from createDataAttribute: here the representation comes
					// first and Tag second, with the same (UInt32) cast. Keep the arguments in
					// this order when editing either method.
					anObject = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation,
						                                                                  (UInt32)Tag,
						                                                                  type );
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef" );
				}
         
				// Converts the created value into the interface requested by riid. It is skipped
				// when CreateDataAttributeValue throws, and in that case the out pointer stays
				// zero.
				ComUtils.returnPureAsRequestedCOMInterface(anObject, riid, ref ppIDataAttributeValue);
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSDataAttributeValueFactory.createDataAttributeValue", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion

		#region IPMSDataObjectFactory - pure wrapper implementation ------------------

		private IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
				// Null when the inner object is not an IDataObjectFactory.
				return pureInnerObject as IDataObjectFactory;
			}
		}

		void IPMSDataObjectFactory.createDataObject(
			String type,
			ref Guid riid,
			out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSDataObjectFactory.createDataObject");
				Object anObject = null;
				if (IDataObjectFactoryRef != null)
				{
					// Only the type string is passed on. Which concrete object comes back is
					// decided entirely by the inner factory.
					anObject = IDataObjectFactoryRef.CreateDataObject(type );
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef" );
				}
         
				// The new data object leaves through the same riid-driven conversion used by the
				// other factory methods.
				ComUtils.returnPureAsRequestedCOMInterface(anObject, riid, ref ppIDataObject);
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSDataObjectFactory.createDataObject", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion

		#region IPMSGetDataDictionary - pure wrapper implementation ------------------

		private IGetDataDictionary IGetDataDictionaryRef
		{
			get
			{
				// Used by both dictionary methods below. Each property read goes through a fresh
				// cast.
				return pureInnerObject as IGetDataDictionary;
			}
		}

		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = IntPtr.Zero;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSGetDataDictionary.getDictionary");
				Object anObject = null;
				if (IGetDataDictionaryRef != null)
				{
					// Reads the Dictionary property once and hands that object to the caller as
					// the interface in riid.
					anObject = IGetDataDictionaryRef.Dictionary;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );
				}
         
				ComUtils.returnPureAsRequestedCOMInterface(anObject, riid, ref ppIDataDictionary);
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSGetDataDictionary.getDictionary", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSGetDataDictionary.getDataDictionaryId(
			out String pbstrVersion,
			out String pbstrIssuer,
			out String pbstrModality)
		{
			// The chained assignment sets all three out strings to null before anything is read.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSGetDataDictionary.getDataDictionaryId");
				if (IGetDataDictionaryRef != null)
				{
					// The three properties are read in this order. If one throws, the strings
					// after it stay null and the parsed exception is thrown.
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSGetDataDictionary.getDataDictionaryId", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion

		#region IPMSPerformer - pure wrapper implementation ------------------

		private IPerformer IPerformerRef
		{
			get
			{
				// Null when the inner object is not an IPerformer. Every IPMSPerformer method
				// checks it before delegating.
				return pureInnerObject as IPerformer;
			}
		}

		void IPMSPerformer.destroy()
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.destroy");
				if (IPerformerRef != null)
				{
					// Only the inner performer's Destroy is called. The wrapper's event
					// subscriptions are not touched here and are undone only through the event
					// remove accessors.
					IPerformerRef.Destroy();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.destroy", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.enabledMode()
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.enabledMode");
				if (IPerformerRef != null)
				{
					// Forwards to EnabledMode. The disabledMode method below mirrors it with
					// DisabledMode, and isDisabled reports the resulting flag.
					IPerformerRef.EnabledMode();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.enabledMode", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.disabledMode()
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.disabledMode");
				if (IPerformerRef != null)
				{
					IPerformerRef.DisabledMode();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.disabledMode", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.resume()
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.resume");
				if (IPerformerRef != null)
				{
					// Forwards to Resume with no arguments. Any precondition on the performer's
					// current state is enforced by the inner object, and its exception comes back
					// through ParseException.
					IPerformerRef.Resume();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.resume", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.start()
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.start");
				if (IPerformerRef != null)
				{
					// Start is forwarded with no arguments. Start values are set separately
					// through setStartValues and init.
					IPerformerRef.Start();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.start", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.setRunMode(
			Int32 mode)
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.setRunMode");
				if (IPerformerRef != null)
				{
					// A C# enum cast does no range check, so any int, whether or not it names a
					// PerformerRunMode member, reaches the RunMode setter unchanged. For example,
					// 7 becomes (PerformerRunMode)7.
					IPerformerRef.RunMode = (PerformerRunMode)mode;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.setRunMode", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.getRunMode(out int pMode)
		{
			pMode = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getRunMode");
				if (IPerformerRef != null)
				{
					// The reverse cast hands COM the underlying integer of RunMode, so a value set
					// through setRunMode reads back as the same number.
					pMode = (Int32)IPerformerRef.RunMode;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getRunMode", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getCompletion");
				if (IPerformerRef != null)
				{
					// Completion is passed through exactly as the performer reports it, with no
					// scaling or clamping.
					pCompletion = IPerformerRef.Completion;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getCompletion", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getProgress");
				if (IPerformerRef != null)
				{
					// Progress is likewise returned unchanged. It is the same kind of value that
					// setStartValues accepts as its progress argument.
					pProgress = IPerformerRef.Progress;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getProgress", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.isHanging");
				if (IPerformerRef != null)
				{
					// Same true-to-1, false-to-0 mapping as the cancel flags.
					pFlag = IPerformerRef.IsHanging ? 1 : 0;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.isHanging", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.isDisabled");
				if (IPerformerRef != null)
				{
					// IsDisabled is mapped the same way, 1 for true and 0 for false.
					pFlag = IPerformerRef.IsDisabled ? 1 : 0;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.isDisabled", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus = 0;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getStatus");
				if (IPerformerRef != null)
				{
					// Status leaves as its underlying integer value, so COM callers compare
					// against the numeric codes of the enum.
					pStatus = (Int32)IPerformerRef.Status;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getStatus", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getOutParameters");
				Object anObject = null;
				if (IPerformerRef != null)
				{
					// Reads the OutParameters property once. The conversion below runs only if
					// this read and the interface check have succeeded.
					anObject = IPerformerRef.OutParameters;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
				// Null or failed results never reach the caller as a half-set pointer, because
				// ppIDataObject is preset to zero.
				ComUtils.returnPureAsRequestedCOMInterface(anObject, riid, ref ppIDataObject);
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getOutParameters", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.getInParameters(
			ref Guid riid,
			out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getInParameters");
				Object anObject = null;
				if (IPerformerRef != null)
				{
					// Mirrors getOutParameters, reading InParameters instead.
					anObject = IPerformerRef.InParameters;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
				ComUtils.returnPureAsRequestedCOMInterface(anObject, riid, ref ppIDataObject);
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.getInParameters", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.setStartValues(
			ref Guid riid,
			IntPtr pIDataObject,
			Int32 progress,
			Int32 mode)
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.setStartValues");
				// The interface id is checked against IPMSDataObjectGuid before the pointer is
				// wrapped, so a pointer of another interface stops here before the performer is
				// touched.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Builds a .NET wrapper around the raw COM pointer, naming "CPMSDataObject" as the
				// wrapper to use.
				Object aDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject,
					                                                                                      "CPMSDataObject");
				if (IPerformerRef != null)
				{
					// The as cast yields null instead of throwing when the wrapper is not an
					// IDataObject, and that null is what SetStartValues receives. progress is
					// passed unchanged, and mode is cast without range checks as in setRunMode.
					IPerformerRef.SetStartValues(aDataObject as IDataObject,
						                             progress,
						                             (PerformerRunMode)mode );
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.setStartValues", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		void IPMSPerformer.init(
			ref Guid riid,
			IntPtr pIDataObject)
		{
			Exception lastException = null;

			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.init");
				// Same id check as setStartValues. init accepts only the data object pointer, with
				// no progress or mode.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// The pointer is wrapped the same way as in setStartValues, so both entry points
				// hand the performer the same kind of object.
				Object aDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject,
					                                                                                      "CPMSDataObject");
				if (IPerformerRef != null)
				{
					// A wrapper that is not an IDataObject arrives here as null rather than
					// failing at the cast.
					IPerformerRef.Init(aDataObject as IDataObject );
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
					"IPMSPerformer.init", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion

		#region IIPMSPerformerNotify implementation -------------------------------------------

		/// <summary>
		/// Exists only while connected. It forwards the inner object's PerformerChanged events to
		/// the COM handlers stored in its ValueChangedDelegate.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter;
		/// <summary>
		/// Keeps the adapter from being subscribed to the inner event a second time when more COM
		/// handlers are added.
		/// </summary>
		private bool performerConnected = false;

		/// <summary>
		/// Subscribes only when not yet connected and only if the inner object implements
		/// IPerformerEvents. Otherwise nothing is created and the flag stays false.
		/// </summary>
		private void ConnectToPerformerNotify()
		{
			if (!performerConnected)
			{
				IPerformerEvents performerEventRef = pureInnerObject as IPerformerEvents;
				if (performerEventRef != null)
				{
					performerNotifyAdapter = new PerformerNotifyAdapter();
					// A single adapter subscription serves every COM handler. The handlers are
					// chained on the adapter, not on the inner event.
					performerEventRef.PerformerChanged +=
						performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}

		private void DisconnectFromPerformerNotify()
		{
			// Unsubscribes only when connected and the adapter's delegate list is empty, which for
			// a multicast delegate means it became null after its last handler was removed.
			if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
			{
				IPerformerEvents performerEventRef = pureInnerObject as IPerformerEvents;
				if (performerEventRef != null)
				{
					performerEventRef.PerformerChanged -=
						performerNotifyAdapter.AdoptedEvent;
					// Dropping the adapter means the next add builds a fresh one and subscribes it
					// again.
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Called on every remove, including removes that leave the adapter connected.
			GarbageCollector.SuggestCleanup();
		}

		public event COMPerformerEventHandler onPerformerChanged
		{
			add
			{
				// Connect runs first so that the adapter exists before the handler is appended to
				// it.
				ConnectToPerformerNotify();
				performerNotifyAdapter.ValueChangedDelegate += value;
			}
			remove
			{
				// The handler is removed before the disconnect check so the emptiness test sees
				// the list without it. For example, with two handlers the first remove keeps the
				// subscription and the second drops it.
				performerNotifyAdapter.ValueChangedDelegate -= value;
				DisconnectFromPerformerNotify();
			}
		}
		#endregion
		#region IIPMSPerformerProgressNotify implementation -------------------------------------------

		/// <summary>
		/// Plays the adapter role for PerformerProgressChanged, following the same lifecycle as
		/// performerNotifyAdapter.
		/// </summary>
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		/// <summary>
		/// Guards against subscribing the progress adapter twice.
		/// </summary>
		private bool progressConnected = false;

		private void ConnectToPerformerProgressNotify()
		{
			if (!progressConnected)
			{
				// A missing IPerformerProgressEvents leaves the adapter unset and
				// progressConnected false.
				IPerformerProgressEvents performerProgressEventRef =
					pureInnerObject as IPerformerProgressEvents;
				if (performerProgressEventRef != null)
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					performerProgressEventRef.PerformerProgressChanged +=
						performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}

		private void DisconnectFromPerformerProgressNotify()
		{
			// Disconnects only after the last progress handler is gone, judged by
			// ValueChangedDelegate becoming null.
			if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
			{
				IPerformerProgressEvents performerProgressEventRef =
					pureInnerObject as IPerformerProgressEvents;
				if (performerProgressEventRef != null)
				{
					performerProgressEventRef.PerformerProgressChanged -=
						performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			// Requested on every progress remove, whether or not anything was unsubscribed.
			GarbageCollector.SuggestCleanup();
		}

		public event COMPerformerProgressEventHandler onPerformerProgressChanged
		{
			add
			{
				// Connect before append, in the same order as onPerformerChanged.
				ConnectToPerformerProgressNotify();
				performerProgressNotifyAdapter.ValueChangedDelegate += value;
			}
			remove
			{
				// Remove first, then test for emptiness, as in the other events.
				performerProgressNotifyAdapter.ValueChangedDelegate -= value;
				DisconnectFromPerformerProgressNotify();
			}
		}
		#endregion
		#region IIPMSUserProgressNotify implementation -------------------------------------------

		/// <summary>
		/// Bridges UserProgressChanged to COM. Unlike the two adapters above, it subscribes its
		/// innerDelegate to the inner event and keeps COM handlers in UserProgressDelegate.
		/// </summary>
		private UserProgressNotifyAdapter userProgressNotifyAdapter;
		/// <summary>
		/// Guards against subscribing innerDelegate more than once.
		/// </summary>
		private bool userProgressConnected = false;

		private void ConnectToUserProgressNotify()
		{
			if (!userProgressConnected)
			{
				IUserProgressEvents userProgressEventRef =
					pureInnerObject as IUserProgressEvents;
				if (userProgressEventRef != null)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					// innerDelegate is the member attached to the inner event, and the same member
					// must be detached in the disconnect method.
					userProgressEventRef.UserProgressChanged +=
						userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}

		private void DisconnectToUserProgressNotify()
		{
			// Emptiness is tested on UserProgressDelegate, the COM-side list, while the
			// subscription being undone is innerDelegate.
			if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
			{
				IUserProgressEvents userProgressEventRef =
					pureInnerObject as IUserProgressEvents;
				if (userProgressEventRef != null)
				{
					userProgressEventRef.UserProgressChanged -=
						userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			// Requested on every user-progress remove, as in the other events.
			GarbageCollector.SuggestCleanup();
		}

		public event COMUserProgressEventHandler onUserProgress
		{
			add
			{
				ConnectToUserProgressNotify();
				// The adapter is created on demand first, then the COM handler joins
				// UserProgressDelegate.
				userProgressNotifyAdapter.UserProgressDelegate += value;
			}
			remove
			{
				userProgressNotifyAdapter.UserProgressDelegate -= value;
				// Disconnect runs after the removal so that the last handler's removal drops the
				// inner subscription.
				DisconnectToUserProgressNotify();
			}
		}
		#endregion

		/// <summary>
		/// Sets up the wrapper for COM activation. If anything fails, the error is logged and
		/// surfaced through LogUnexpectedError.
		/// </summary>
		public CPMSExportNetworkPerformer()
		{
			try
			{
				Type performerType = null;
				// The performer type is looked up by its full name on every construction, before
				// the activation check.
				performerType = AssemblyUtil.GetType ("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");

				// An instance is created and stored in PureDotnetObject only for external COM
				// activation. On any other path this constructor leaves PureDotnetObject
				// unassigned.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					// If the lookup returned null, Activator.CreateInstance throws
					// ArgumentNullException, which the catch below turns into the logged error.
					PureDotnetObject = Activator.CreateInstance(performerType);
				}
			}
			catch (Exception ex)
			{
				// Whatever LogUnexpectedError returns is thrown, so construction fails instead of
				// leaving a half-built wrapper.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
		}
		#region COM Registration
		/// <summary>
		/// Run by COM registration. It passes true together with this class's Guid, a second id and
		/// a description string to the shared custom registration routine.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// The first id equals the Guid attribute on the class. Change both together, and keep
			// COMUnregisterFunction's arguments identical.
			CustomRegistration.ComRegisterFunction(true, "{9BE66A23-AEFF-11d3-8CCC-00C04F9DE824}",
				"{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}",
				"DICOMNetwork application");
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Unregistration calls the same routine with false and the same three strings, so it
			// removes what registration wrote only while these values match.
			CustomRegistration.ComRegisterFunction(false, "{9BE66A23-AEFF-11d3-8CCC-00C04F9DE824}",
				"{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}",
				"DICOMNetwork application");
		}
		#endregion
	}
}
