/*
 * Exposes a .NET object to COM by forwarding calls on six COM-style interfaces to the matching
 * .NET interfaces of the inner object kept by ComBaseWrapper. Each forwarding method casts
 * pureInnerObject through a private ...Ref property and throws FailException when the cast gives
 * null. Results go back as int flags, strings or interface pointers built for the caller's riid.
 * Three public events relay notifications from the inner object, attaching on demand and detaching
 * once no handlers remain. The constructor creates the inner object only for external COM
 * activation, and two static hooks add custom work to COM registration.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
	/// <summary>
	/// The three source interfaces are packed into one string, separated by "\0". When COM clients
	/// attach sinks through them, the runtime wires those sinks to the public events with matching
	/// names further down, so those events' add and remove accessors run whenever a COM client
	/// advises or unadvises.
	/// </summary>
	[ 
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None),
		ProgId("CPMSDICOMDirGeneratePerformer.EVM"),
		Guid("06BABB03-DEC0-11d3-8CEF-00C04F9DE824"),
		ComSourceInterfaces(
             "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" +
             "\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" +
             "\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")
	]
	public class CPMSDICOMDirGeneratePerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer
	{
		/// <summary>
		/// The "as" cast returns null when the inner object does not implement ICancel. Nothing is
		/// cached, so each access casts the current pureInnerObject again.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef
		{
			get
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.ICancel;
			}
		}

		/// <summary>
		/// Every wrapper method below has the same shape: optional entry log, null check on the
		/// cast, forward, exception conversion, exit log, and a rethrow only after the finally
		/// block.
		/// </summary>
		void IPMSCancel.abortRequest()
		{
			// Keeps the converted exception outside the try so the finally block can pass it to
			// LogExit and it can be thrown after logging finishes.
			Exception throwable = null;
			// The logging decision is keyed by interface name and read once, so entry and exit
			// logging stay paired for this call even if the setting changes while it runs.
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
				}
				if(this.ICancelRef != null)
				{
					this.ICancelRef.AbortRequest();
				}
				else
				{
					// Thrown inside the try on purpose, so a missing interface goes through the
					// same conversion and exit logging as a failure inside the inner call.
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch(Exception ex)
			{
				// Whatever ComUtils.ParseException returns, not the original exception, is what
				// the caller finally receives.
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", throwable);
				}
			}
			if(throwable != null)
			{
				// Rethrown only after the finally block, so the exit entry is already written.
				// Throwing the stored variable starts its stack trace at this line.
				throw throwable;
			}
		}
		void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// Set before the try because the catch swallows exceptions, which leaves a path to the
			// end of the method where the compiler needs the out value assigned. It stays 0 if
			// anything fails.
			pAbortFlag = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
				}
				if(this.ICancelRef != null)
				{
					// The .NET bool becomes a COM-style int: true gives 1 and false gives 0.
					pAbortFlag = this.ICancelRef.AbortFlag ? 1 : 0;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// This call is separate from abortRequest: it forwards to CancelRequest, and its state is
		/// read back through getCancelFlag rather than getAbortFlag.
		/// </summary>
		void IPMSCancel.cancelRequest()
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
				}
				if(this.ICancelRef != null)
				{
					this.ICancelRef.CancelRequest();
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			pCancelFlag = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
				}
				if(this.ICancelRef != null)
				{
					// Same mapping as the abort flag. A caller polling both flags gets two
					// independent 0/1 values from two inner properties.
					pCancelFlag = this.ICancelRef.CancelFlag ? 1 : 0;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// Returns null when the inner object has no IDataAttributeFactory, which sends
		/// createDataAttribute into its FailException branch.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
		{
			get
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
			}
		}


		/// <summary>
		/// Builds an attribute through the inner factory and returns it as whatever COM interface
		/// riid names. ppIDataAttribute stays IntPtr.Zero unless the final ComUtils step completes.
		/// </summary>
		void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, String type, ref Guid riid, out System.IntPtr ppIDataAttribute)
		{
			ppIDataAttribute = System.IntPtr.Zero;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
				}
				Object DataAttribute = null;
				if(this.IDataAttributeFactoryRef != null)
				{
					// The (uint) cast keeps the bit pattern in the default unchecked context. For
					// example, a Tag of -131072 (0xFFFE0000 as a signed int) arrives as
					// 0xFFFE0000, so tags with the top bit set pass through unchanged.
					DataAttribute = this.IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				}
				
				
				// The created object is returned only through ppIDataAttribute, in the interface
				// form that riid asks for. If this call throws, the pointer keeps the zero set at
				// the top.
				ComUtils.returnPureAsRequestedCOMInterface(DataAttribute, riid, ref ppIDataAttribute);
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		

		/// <summary>
		/// Returns null when the inner object has no IDataAttributeValueFactory, which sends
		/// createDataAttributeValue into its FailException branch.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
		{
			get
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
			}
		}


		/// <summary>
		/// The COM signature puts the representation before Tag, the reverse of
		/// createDataAttribute. The inner CreateDataAttributeValue takes them in this same order,
		/// so the arguments are not swapped.
		/// </summary>
		void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, String type, ref Guid riid, out System.IntPtr ppIDataAttributeValue)
		{
			ppIDataAttributeValue = System.IntPtr.Zero;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
				}
				Object DataAttributeValue = null;
				if(this.IDataAttributeValueFactoryRef != null)
				{
					// Tag gets the same unchecked int-to-uint cast as in createDataAttribute.
					DataAttributeValue = this.IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				}
				
				
				ComUtils.returnPureAsRequestedCOMInterface(DataAttributeValue, riid, ref ppIDataAttributeValue);
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		

		/// <summary>
		/// Returns null when the inner object has no IDataObjectFactory.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
			}
		}


		/// <summary>
		/// The type string is passed on unchanged, and the new data object comes back as the
		/// interface named by riid.
		/// </summary>
		void IPMSDataObjectFactory.createDataObject(String type, ref Guid riid, out System.IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
				}
				Object DataObject = null;
				if(this.IDataObjectFactoryRef != null)
				{
					DataObject = this.IDataObjectFactoryRef.CreateDataObject(type);
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}
				
				
				ComUtils.returnPureAsRequestedCOMInterface(DataObject, riid, ref ppIDataObject);
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		

		/// <summary>
		/// Used by both getDictionary and getDataDictionaryId. getDataDictionaryId evaluates it
		/// four times, casting again each time.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
		{
			get
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
			}
		}


		/// <summary>
		/// Reads the inner Dictionary property and returns it through ppIDataDictionary as the
		/// interface named by riid.
		/// </summary>
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out System.IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = System.IntPtr.Zero;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
				}
				Object DataDictionary = null;
				if(this.IGetDataDictionaryRef != null)
				{
					DataDictionary = this.IGetDataDictionaryRef.Dictionary;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
				
				
				ComUtils.returnPureAsRequestedCOMInterface(DataDictionary, riid, ref ppIDataDictionary);
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality)
		{
			// All three outputs start as null, so the compiler accepts the path where the catch
			// swallows an error.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				}
				if(this.IGetDataDictionaryRef != null)
				{
					// The three reads happen in order. If a later read throws, the earlier outputs
					// are already set, but the method still ends by throwing the converted
					// exception.
					pbstrVersion = this.IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = this.IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = this.IGetDataDictionaryRef.DataDictionaryIdModality;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
				
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// Shared by every IPMSPerformer method. Any one of them fails with FailException when the
		/// inner object does not implement IPerformer.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef
		{
			get
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;
			}
		}

		/// <summary>
		/// Forwards Destroy with no extra local cleanup. The event adapters further down are not
		/// detached here.
		/// </summary>
		void IPMSPerformer.destroy()
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
				}
				if(this.IPerformerRef != null)
				{
					this.IPerformerRef.Destroy();
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// enabledMode and disabledMode are separate forwards with no argument. isDisabled reads
		/// the resulting inner state back.
		/// </summary>
		void IPMSPerformer.enabledMode()
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
				}
				if(this.IPerformerRef != null)
				{
					this.IPerformerRef.EnabledMode();
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.disabledMode()
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
				}
				if(this.IPerformerRef != null)
				{
					this.IPerformerRef.DisabledMode();
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// resume and start each forward one parameterless call. Their order and preconditions are
		/// up to the inner performer.
		/// </summary>
		void IPMSPerformer.resume()
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
				}
				if(this.IPerformerRef != null)
				{
					this.IPerformerRef.Resume();
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.start()
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
				}
				if(this.IPerformerRef != null)
				{
					this.IPerformerRef.Start();
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.setRunMode(int mode)
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
				}
				if(this.IPerformerRef != null)
				{
					// Casting an int to an enum does not validate it, so a mode with no named
					// PerformerRunMode member still reaches the inner RunMode setter as is.
					this.IPerformerRef.RunMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.getRunMode(out int pMode)
		{
			pMode = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
				}
				if(this.IPerformerRef != null)
				{
					// The enum goes back as its underlying integer, so a value written by
					// setRunMode comes back through this cast unchanged.
					pMode = (int)this.IPerformerRef.RunMode;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
				}
				if(this.IPerformerRef != null)
				{
					// Completion is returned as the inner int, with no scaling or range check.
					pCompletion = this.IPerformerRef.Completion;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
				}
				if(this.IPerformerRef != null)
				{
					// Progress is returned raw, as with Completion.
					pProgress = this.IPerformerRef.Progress;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
				}
				if(this.IPerformerRef != null)
				{
					// The hanging state is mapped to 1 or 0, like the cancel and abort flags.
					pFlag = this.IPerformerRef.IsHanging ? 1 : 0;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
				}
				if(this.IPerformerRef != null)
				{
					// 1 means the inner IsDisabled is true, otherwise 0.
					pFlag = this.IPerformerRef.IsDisabled ? 1 : 0;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus = 0;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
				}
				if(this.IPerformerRef != null)
				{
					// Status is an enum on the .NET side and is handed to COM as its underlying
					// integer value.
					pStatus = (int)this.IPerformerRef.Status;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// Returns the inner OutParameters object through ppIDataObject as the interface requested
		/// by riid.
		/// </summary>
		void IPMSPerformer.getOutParameters(ref Guid riid, out System.IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
				}
				Object DataObject = null;
				if(this.IPerformerRef != null)
				{
					DataObject = this.IPerformerRef.OutParameters;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(DataObject, riid, ref ppIDataObject);
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		/// <summary>
		/// Mirrors getOutParameters but reads InParameters.
		/// </summary>
		void IPMSPerformer.getInParameters(ref Guid riid, out System.IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
				}
				Object DataObject = null;
				if(this.IPerformerRef != null)
				{
					DataObject = this.IPerformerRef.InParameters;
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(DataObject, riid, ref ppIDataObject);
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.setStartValues(ref Guid riid, System.IntPtr pIDataObject, int progress, int mode)
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
				}
				// riid is checked against ComUtils.IPMSDataObjectGuid before the raw pointer is
				// used. This happens ahead of the IPerformerRef null check, so a GUID problem is
				// reported first.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Wraps the raw COM pointer as a "CPMSDataObject" .NET wrapper. The "as" cast
				// yields null if the wrapper does not implement IDataObject, and that null is
				// passed on unchanged.
				IDataObject hlpDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
				if(this.IPerformerRef != null)
				{
					// progress is forwarded as given, and mode gets the same unchecked enum cast
					// as in setRunMode.
					this.IPerformerRef.SetStartValues(hlpDataObject, progress, (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode);
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}
		void IPMSPerformer.init(ref Guid riid, System.IntPtr pIDataObject)
		{
			Exception throwable = null;
			bool enteredMethodLog = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if(enteredMethodLog)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
				}
				// Same GUID check and pointer wrapping as setStartValues, done before the inner
				// performer is looked up.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				IDataObject hlpDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as IDataObject;
				if(this.IPerformerRef != null)
				{
					// The wrapped data object is the only input to Init. No run mode or progress
					// travels with it here.
					this.IPerformerRef.Init(hlpDataObject);
				}
				else
				{
					throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception ex)
			{
				throwable = ComUtils.ParseException(ex);
			}
			finally
			{
				if(enteredMethodLog)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", throwable);
				}
			}
			if(throwable != null)
			{
				throw throwable;
			}
		}

		/// <summary>
		/// Created when the first onPerformerChanged handler is added, and cleared again when it is
		/// detached from the inner object.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter;
		/// <summary>
		/// Guards against attaching the adapter to the inner PerformerChanged event more than once.
		/// </summary>
		private Boolean performerConnected;

        /// <summary>
        /// Attaches only once, and only if the inner object implements IPerformerEvents. Otherwise
        /// the adapter is not created and the flag stays false.
        /// </summary>
        private void ConnectToPerformerNotify()
		{
			if (!(performerConnected))
			{
				Public.Interfaces.Job.Performer.IPerformerEvents connectable = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
				
				if (connectable != null)
				{
					performerNotifyAdapter = new PerformerNotifyAdapter();
					connectable.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}

        private void DisconnectFromPerformerNotify()
		{
			// Detaches only after the last handler has been removed, which shows up as a null
			// ValueChangedDelegate on the adapter. Earlier removals leave the inner subscription
			// in place.
			if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
			{
				Public.Interfaces.Job.Performer.IPerformerEvents connectable = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
				
				if (connectable != null)
				{
					connectable.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Runs on every removal, whether or not the adapter was detached.
			GarbageCollector.SuggestCleanup();
		}

        /// <summary>
        /// The COM-facing event. Handlers are stored on the adapter, which forwards the inner
        /// object's PerformerChanged notifications to them.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                ConnectToPerformerNotify();
                // Must follow ConnectToPerformerNotify, because that call is what creates the
                // adapter on the first add.
                performerNotifyAdapter.ValueChangedDelegate += value;
            }

            remove
            {
                // The handler is removed first, so the disconnect check can see whether any
                // remain.
                performerNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectFromPerformerNotify();
            }
        }
		 		/// <summary>
		 		/// Same lazy pattern as the performer adapter, applied to PerformerProgressChanged.
		 		/// </summary>
		 		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		private Boolean progressConnected = false;

        /// <summary>
        /// Creates and attaches the progress adapter only when the inner object implements
        /// IPerformerProgressEvents.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
		{
			if (progressConnected == false)
			{
				Public.Interfaces.Job.Performer.IPerformerProgressEvents connectable = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
				if (connectable != null)
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					connectable.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}

        private void DisconnectFromPerformerProgressNotify()
		{
			// Detaches from the inner event only when the adapter has no remaining
			// ValueChangedDelegate handlers.
			if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
			{
				Public.Interfaces.Job.Performer.IPerformerProgressEvents connectable = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
				if (connectable != null)
				{
					connectable.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}

        /// <summary>
        /// Progress notifications from the inner object reach COM subscribers through this adapter.
        /// The first add attaches to the inner event, and the last remove detaches.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate += value;
            }

            remove
            {
                performerProgressNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectFromPerformerProgressNotify();
            }
        }
		 		/// <summary>
		 		/// The user-progress adapter exposes innerDelegate for the inner subscription and
		 		/// UserProgressDelegate for outer handlers, unlike the other two adapters.
		 		/// </summary>
		 		private UserProgressNotifyAdapter userProgressNotifyAdapter;
        private Boolean userProgressConnected;

        private void ConnectToUserProgressNotify()
		{
			if (userProgressConnected == false)
			{
				Public.Interfaces.Job.IUserProgressEvents connectable = pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
				if (connectable != null)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					// The inner event is bound to the adapter's innerDelegate, not to an
					// AdoptedEvent method as in the other two adapters.
					connectable.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}

        private void DisconnectToUserProgressNotify()
		{
			// The same last-handler rule as the other events: detach only once
			// UserProgressDelegate is null.
			if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
			{
				Public.Interfaces.Job.IUserProgressEvents connectable = pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
				if (connectable != null)
				{
					connectable.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}

        /// <summary>
        /// Relays the inner UserProgressChanged event to COM subscribers through the user-progress
        /// adapter.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate += value;
            }

            remove
            {
                userProgressNotifyAdapter.UserProgressDelegate -= value;
                DisconnectToUserProgressNotify();
            }
        }

        /// <summary>
        /// Resolves the inner class by its full type name at run time instead of referencing it at
        /// compile time.
        /// </summary>
        public CPMSDICOMDirGeneratePerformer()
		{
			try
			{
				Type classType = null;

                classType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.DICOMDirGeneratePerformer");
                 
				// The instance is created only when ComUtils reports an external COM activation.
				// Otherwise this constructor leaves PureDotnetObject unset.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					// If the type lookup returned null, Activator.CreateInstance throws
					// ArgumentNullException, which is handled by the catch below like any other
					// failure.
					PureDotnetObject = Activator.CreateInstance(classType);
				}
			}
			catch(Exception ex)
			{
				// The error is passed through ComUtils.LogUnexpectedError, and the exception it
				// returns is thrown out of the constructor.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
		}

        /// <summary>
        /// Runs during COM registration of this assembly. The first GUID passed on matches this
        /// class's Guid attribute.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
	        // true selects registration. The same class GUID, second GUID and description are
	        // passed with false when unregistering.
	        CustomRegistration.ComRegisterFunction(true, "{06BABB03-DEC0-11d3-8CEF-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }

        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
	        // Calls the same CustomRegistration entry point as registration, with false to reverse
	        // it and otherwise the same arguments.
	        CustomRegistration.ComRegisterFunction(false,"{06BABB03-DEC0-11d3-8CEF-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
	}
}
