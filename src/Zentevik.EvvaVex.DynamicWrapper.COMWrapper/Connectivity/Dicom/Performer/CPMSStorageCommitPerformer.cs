/*
 * Exposes a .NET object to COM clients through a fixed class identity, and forwards every COM call
 * to that inner object. The constructor looks up a type by name and creates the inner instance,
 * but only for external COM activation. Each interface method reaches the inner object through a
 * property that soft-casts it to the matching .NET interface. The method converts arguments and
 * results between COM shapes (ints, out parameters, raw interface pointers, GUIDs) and .NET shapes
 * (bools, enums, objects). It logs entry and exit, and turns any failure into a parsed exception
 * that is thrown after the exit log. Three .NET events are bridged to COM source interfaces
 * through adapter objects, which attach to the inner object on the first subscriber and detach
 * after the last one leaves.
 */
#pragma warning disable 1591

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
	using System;
	using System.Runtime.InteropServices;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
	using DataObject = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
	using InformationModels = Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
	using Exceptions = Zentevik.EvvaVex.Public.Exceptions;
	using Brokering = Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

	/// <summary>
	/// These attributes fix the class identity and ProgId that COM sees. ClassInterfaceType.None
	/// means no automatic class interface is generated, so COM reaches the object only through the
	/// explicitly implemented interfaces. ComSourceInterfaces lists three event source interfaces
	/// in one string, separated by null characters; these are the outgoing interfaces COM clients
	/// can connect to.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("09F82900-21FD-11d6-B34D-00B0D0AD2391")]
	[ProgId("CPMSStorageCommitPerformer.EVM")]
	[ComSourceInterfaces(
		@"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" 
		+ "\0" + @"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" 
		+ "\0" + @"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]


	public class CPMSStorageCommitPerformer : 
		ComBaseWrapper, 
		IPMSCancel,
		IPMSDataAttributeFactory,
		IPMSDataAttributeValueFactory,
		IPMSDataObjectFactory,
		IPMSGetDataDictionary,
		IPMSPerformer
	{
		/// <summary>
		/// This is re-evaluated on every access as an "as" cast of pureInnerObject, so it is null
		/// whenever the inner object does not implement the cancel interface, and each method below
		/// checks it before use.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.ICancel; } }
		/// <summary>
		/// Every wrapper method in this class follows the same pattern. It reads the logging flag,
		/// logs entry, and checks the soft-cast reference. It forwards the call or throws a
		/// FailException, catches anything thrown inside the try, parses it, logs exit, and only
		/// then rethrows.
		/// </summary>
		void IPMSCancel.abortRequest()
		{
			// Holds the parsed exception rather than throwing from the catch block, so the exit
			// log in the finally block can record the failure before it reaches the COM caller.
			System.Exception inException = null;
			// The flag is read once per call, so the entry log and the exit log are either both
			// written or both skipped, even if the setting changes during the call.
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
				if (ICancelRef != null)
				{
					ICancelRef.AbortRequest();
				}
				else
				{
					// This throw is caught by the catch block of this same method, so it too
					// passes through ParseException and the exit log. If pureInnerObject itself is
					// null, building this message throws instead, and that exception takes the
					// same path.
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch (System.Exception exception_0)
			{
				// The caller receives whatever ParseException returns rather than the original
				// exception object.
				inException = ComUtils.ParseException(exception_0);
			}
			finally
			{
				// On success inException is still null here, so the exit log shows a clean return;
				// on failure it carries the parsed exception.
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", inException);
			}
			// Rethrows the parsed exception. This is the only point where a failure leaves the
			// method.
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Reports the inner object's abort flag as a COM integer.
		/// </summary>
		void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// The out parameter must be assigned before the method can return normally. A caught
			// exception falls through to the end of the method, so this default (0) is what the
			// variable holds if the inner call fails.
			pAbortFlag = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
				if (ICancelRef != null)
				{
					// The bool maps to 1 for true and 0 for false; no other values are produced.
					pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch (System.Exception exception_1)
			{
				inException = ComUtils.ParseException(exception_1);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Forwards to CancelRequest, which is a separate member from AbortRequest; the two have
		/// their own flags, read back through getCancelFlag and getAbortFlag.
		/// </summary>
		void IPMSCancel.cancelRequest()
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
				if (ICancelRef != null)
				{
					ICancelRef.CancelRequest();
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch (System.Exception exception_2)
			{
				inException = ComUtils.ParseException(exception_2);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", inException);
			}
			if (inException != null) throw inException;
		}

		void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			// Pre-set to 0 so the out parameter is definitely assigned on the failure path as
			// well.
			pCancelFlag = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
				if (ICancelRef != null)
				{
					// Same bool-to-int mapping as getAbortFlag: true gives 1, false gives 0.
					pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}
			}
			catch (System.Exception exception_3)
			{
				inException = ComUtils.ParseException(exception_3);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", inException);
			}
			if (inException != null) throw inException;
		}


		/// <summary>
		/// Soft-cast view of the inner object as an attribute factory; it is null when that
		/// interface is not implemented.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory; } }
		/// <summary>
		/// Creates an attribute through the inner factory and hands it back as a raw interface
		/// pointer of the type the caller names in riid.
		/// </summary>
		void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
		{
			// Starts at IntPtr.Zero, so the caller sees a zero pointer if the interface check or
			// the inner factory call fails.
			ppIDataAttribute = IntPtr.Zero;
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
				// Holds the created .NET object until it is converted to the requested COM
				// interface below.
				object tempPureInstance = null;
				if (IDataAttributeFactoryRef != null)
				{
					// The int tag is cast to uint with its bit pattern kept in the default
					// unchecked context. For example, int -2147483648 becomes 2147483648, which is
					// 0x80000000, and 0x00100010 is unchanged.
					tempPureInstance = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				}
				
				// The conversion to the interface named by riid runs only after the object exists,
				// so any failure here is caught, parsed and logged like the other failures.
				ComUtils.returnPureAsRequestedCOMInterface(tempPureInstance, riid, ref ppIDataAttribute);
			}
			catch (System.Exception exception_4)
			{
				inException = ComUtils.ParseException(exception_4);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", inException);
			}
			if (inException != null) throw inException;
		}


		/// <summary>
		/// Soft-cast view of the inner object as an attribute-value factory; it is null when that
		/// interface is not implemented.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory; } }
		/// <summary>
		/// The COM signature takes the representation before the tag, and the inner call below
		/// keeps that same order, with the tag cast to uint.
		/// </summary>
		void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
		{
			// Stays zero unless the inner call succeeds and the helper fills it.
			ppIDataAttributeValue = IntPtr.Zero;
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
				object tempPureInstance = null;
				if (IDataAttributeValueFactoryRef != null)
				{
					// The tag uses the same int-to-uint bit-pattern cast as createDataAttribute.
					tempPureInstance = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(tempPureInstance, riid, ref ppIDataAttributeValue);
			}
			catch (System.Exception exception_5)
			{
				inException = ComUtils.ParseException(exception_5);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", inException);
			}
			if (inException != null) throw inException;
		}


		/// <summary>
		/// Soft-cast view of the inner object as a data-object factory; it is null when that
		/// interface is not implemented.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory; } }
		/// <summary>
		/// Creates a data object for the given type string and returns it as the interface the
		/// caller names in riid.
		/// </summary>
		void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
		{
			// Stays zero unless the inner call succeeds and the helper fills it.
			ppIDataObject = IntPtr.Zero;
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
				object tempPureInstance = null;
				if (IDataObjectFactoryRef != null)
				{
					// The type string is passed unchanged; any check on it happens inside the
					// inner factory.
					tempPureInstance = IDataObjectFactoryRef.CreateDataObject(type);
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(tempPureInstance, riid, ref ppIDataObject);
			}
			catch (System.Exception exception_6)
			{
				inException = ComUtils.ParseException(exception_6);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", inException);
			}
			if (inException != null) throw inException;
		}


		/// <summary>
		/// Soft-cast view of the inner object as a dictionary provider; it is null when that
		/// interface is not implemented.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary; } }
		/// <summary>
		/// Returns the inner object's Dictionary property through the same pointer conversion that
		/// the factory methods use.
		/// </summary>
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			// Stays zero unless the property read succeeds and the helper fills it.
			ppIDataDictionary = IntPtr.Zero;
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
				object tempPureInstance = null;
				if (IGetDataDictionaryRef != null)
				{
					// This is a property read, so it creates nothing new here; whatever object the
					// property returns is what gets converted.
					tempPureInstance = IGetDataDictionaryRef.Dictionary;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(tempPureInstance, riid, ref ppIDataDictionary);
			}
			catch (System.Exception exception_7)
			{
				inException = ComUtils.ParseException(exception_7);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Returns the three identifying strings of the dictionary as separate out parameters.
		/// </summary>
		void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
		{
			// All three out strings start as null, so on failure the caller gets nulls rather than
			// unassigned values.
			pbstrVersion = pbstrIssuer = pbstrModality = default(string);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				if (IGetDataDictionaryRef != null)
				{
					// These are three separate property reads. If a later one throws, the earlier
					// strings have already been assigned when the exception is rethrown.
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
			}
			catch (System.Exception exception_8)
			{
				inException = ComUtils.ParseException(exception_8);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", inException);
			}
			if (inException != null) throw inException;
		}


		/// <summary>
		/// Soft-cast view of the inner object as a performer. It backs every IPMSPerformer method
		/// below and is null when that interface is not implemented.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer; } }
		/// <summary>
		/// Forwards the destroy request to the inner performer. The wrapper keeps its own
		/// references afterwards; releasing them is left to COM and the base class.
		/// </summary>
		void IPMSPerformer.destroy()
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
				if (IPerformerRef != null)
				{
					IPerformerRef.Destroy();
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_9)
			{
				inException = ComUtils.ParseException(exception_9);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Forwards to EnabledMode on the inner performer; disabledMode below is its counterpart,
		/// and isDisabled reads back the resulting state.
		/// </summary>
		void IPMSPerformer.enabledMode()
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
				if (IPerformerRef != null)
				{
					IPerformerRef.EnabledMode();
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_10)
			{
				inException = ComUtils.ParseException(exception_10);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Forwards to DisabledMode on the inner performer; afterwards isDisabled reports whatever
		/// the inner object decides.
		/// </summary>
		void IPMSPerformer.disabledMode()
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
				if (IPerformerRef != null)
				{
					IPerformerRef.DisabledMode();
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_11)
			{
				inException = ComUtils.ParseException(exception_11);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Forwards to Resume on the inner performer, with no check of the current state in this
		/// wrapper.
		/// </summary>
		void IPMSPerformer.resume()
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
				if (IPerformerRef != null)
				{
					IPerformerRef.Resume();
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_12)
			{
				inException = ComUtils.ParseException(exception_12);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Forwards to Start; init or setStartValues are the wrapper methods that supply input data
		/// before this call.
		/// </summary>
		void IPMSPerformer.start()
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
				if (IPerformerRef != null)
				{
					IPerformerRef.Start();
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_13)
			{
				inException = ComUtils.ParseException(exception_13);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Sets the run mode from a COM integer.
		/// </summary>
		void IPMSPerformer.setRunMode(int mode)
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
				if (IPerformerRef != null)
				{
					// The cast from int to enum has no range check, so any integer is accepted
					// here, including one that matches no named member. Validation, if any, is
					// left to the RunMode setter.
					IPerformerRef.RunMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_14)
			{
				inException = ComUtils.ParseException(exception_14);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Returns the run mode as its underlying integer, so a value set through setRunMode comes
		/// back unchanged.
		/// </summary>
		void IPMSPerformer.getRunMode(out int pMode)
		{
			// Defaults to 0 so the out parameter is assigned even when the call fails.
			pMode = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
				if (IPerformerRef != null)
				{
					pMode = (int)IPerformerRef.RunMode;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_15)
			{
				inException = ComUtils.ParseException(exception_15);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Returns the completion value exactly as the inner performer reports it; no scaling or
		/// clamping is done here.
		/// </summary>
		void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
				if (IPerformerRef != null)
				{
					pCompletion = IPerformerRef.Completion;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_16)
			{
				inException = ComUtils.ParseException(exception_16);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Returns the progress value exactly as the inner performer reports it, unlike the flag
		/// methods, which convert bools.
		/// </summary>
		void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
				if (IPerformerRef != null)
				{
					pProgress = IPerformerRef.Progress;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_17)
			{
				inException = ComUtils.ParseException(exception_17);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Reports the hanging state as 1 or 0.
		/// </summary>
		void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
				if (IPerformerRef != null)
				{
					pFlag = IPerformerRef.IsHanging ? 1 : 0;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_18)
			{
				inException = ComUtils.ParseException(exception_18);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Reports the disabled state as 1 or 0. It reflects the effect of enabledMode and
		/// disabledMode only as far as the inner performer tracks it.
		/// </summary>
		void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
				if (IPerformerRef != null)
				{
					pFlag = IPerformerRef.IsDisabled ? 1 : 0;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_19)
			{
				inException = ComUtils.ParseException(exception_19);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// The status enum is cast to its underlying integer, so COM callers see the raw enum
		/// value.
		/// </summary>
		void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus = default(int);
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
				if (IPerformerRef != null)
				{
					pStatus = (int)IPerformerRef.Status;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_20)
			{
				inException = ComUtils.ParseException(exception_20);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Returns the inner performer's OutParameters object as the interface the caller names in
		/// riid.
		/// </summary>
		void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
				object tempPureInstance = null;
				if (IPerformerRef != null)
				{
					// A property read: the object is converted exactly as the performer exposes it
					// at the moment of the call.
					tempPureInstance = IPerformerRef.OutParameters;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(tempPureInstance, riid, ref ppIDataObject);
			}
			catch (System.Exception exception_21)
			{
				inException = ComUtils.ParseException(exception_21);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Returns the inner performer's InParameters object, converted the same way as
		/// getOutParameters.
		/// </summary>
		void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
				object tempPureInstance = null;
				if (IPerformerRef != null)
				{
					tempPureInstance = IPerformerRef.InParameters;
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				
				ComUtils.returnPureAsRequestedCOMInterface(tempPureInstance, riid, ref ppIDataObject);
			}
			catch (System.Exception exception_22)
			{
				inException = ComUtils.ParseException(exception_22);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Passes the start data, the progress and the run mode to the inner performer in one call.
		/// </summary>
		void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode)
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
				// The GUID check comes first, so a caller that passes a pointer of a different
				// interface fails before the raw pointer is wrapped or used.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Turns the raw COM pointer into a .NET wrapper object; the type name string
				// chooses which wrapper the factory builds.
				object tempIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				if (IPerformerRef != null)
				{
					// The "as" cast yields null if the wrapper does not implement IDataObject, and
					// the performer then receives null. The run mode uses the same unchecked
					// int-to-enum cast as setRunMode.
					IPerformerRef.SetStartValues(tempIDataObject as DataObject.IDataObject, progress, (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode);
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_23)
			{
				inException = ComUtils.ParseException(exception_23);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Initializes the inner performer from a data object passed as a raw COM pointer, with the
		/// same GUID check and wrapping steps as setStartValues.
		/// </summary>
		void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
		{
			System.Exception inException = null;
			bool entryExitLoggingDefined = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (entryExitLoggingDefined) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// The wrapper is built before the IPerformerRef check, so a bad pointer fails here
				// even when the inner object is not a performer.
				object tempIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				if (IPerformerRef != null)
				{
					IPerformerRef.Init(tempIDataObject as DataObject.IDataObject);
				}
				else
				{
					throw new Exceptions.FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (System.Exception exception_24)
			{
				inException = ComUtils.ParseException(exception_24);
			}
			finally
			{
				if (entryExitLoggingDefined) ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", inException);
			}
			if (inException != null) throw inException;
		}

		/// <summary>
		/// Created on the first subscription and dropped after the last one. It is both the handler
		/// attached to the inner .NET event and the holder of the COM subscribers' delegate chain.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter;
		/// <summary>
		/// Guards against attaching the adapter to the inner event more than once; when it is true,
		/// the adapter and the inner subscription both exist.
		/// </summary>
		private bool performerConnected = false;
		/// <summary>
		/// Attaches the adapter only once, and only if the inner object raises performer events. If
		/// it does not, the adapter stays null.
		/// </summary>
		private void ConnectToPerformerNotify() 
		{
			if (!performerConnected)
			{
				if (pureInnerObject is Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents)
				{
					performerNotifyAdapter = new PerformerNotifyAdapter();
					((Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents)pureInnerObject).PerformerChanged += performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}

		/// <summary>
		/// Detaches only when the flag is set and no COM subscriber remains in the adapter's chain.
		/// </summary>
		private void DisconnectFromPerformerNotify() 
		{
			// Example: two COM subscribers have been added. Removing the first leaves the chain
			// non-null, so the inner subscription stays. Removing the second leaves null, so the
			// adapter is unhooked and the flag is reset.
			if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
			{
				if (pureInnerObject is Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents)
				{
					((Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents)pureInnerObject).PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
					// Clearing both fields returns the wrapper to its unconnected state, so the
					// next add builds a fresh adapter and attaches it again.
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Runs on every remove, whether or not the adapter was detached.
			Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// The COM-facing event. Its add and remove accessors keep the subscriber chain on the
		/// adapter instead of in a field of this class.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged
		{
			add
			{
				// Connect must run before the combine below because the combine dereferences the
				// adapter that the connect step creates.
				ConnectToPerformerNotify();
				// Delegate.Combine appends the new handler, and a null chain is treated as empty,
				// so the first add gives a chain holding only this handler.
				performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
			}
			remove
			{
				// Delegate.Remove takes out one matching handler and yields null when the chain
				// becomes empty; that null is what lets the following disconnect detach.
				performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler) System.Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerNotify();
			}
		}

		/// <summary>
		/// Created on the first progress subscription and dropped after the last one; it holds the
		/// COM subscribers' progress delegate chain.
		/// </summary>
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		/// <summary>
		/// Set only while the adapter is attached to the inner progress event, so that event
		/// receives at most one adapter handler.
		/// </summary>
		private bool progressConnected = false;
		/// <summary>
		/// Same lazy attach as for performer events, applied to the progress event instead.
		/// </summary>
		private void ConnectToPerformerProgressNotify() 
		{
			if (!progressConnected)
			{
				// Requires the inner object to raise progress events; otherwise nothing is
				// attached and the adapter stays null.
				if (pureInnerObject is Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents)
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					((Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents)pureInnerObject).PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}

		/// <summary>
		/// Detaches the progress adapter only after the last COM subscriber has been removed from
		/// its chain.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify() 
		{
			// The chain becomes null only when every added handler has been removed again, so
			// adding the same handler twice needs two removes before this condition holds.
			if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
			{
				if (pureInnerObject is Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents)
				{
					((Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents)pureInnerObject).PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			// Like its performer counterpart, this runs on every remove.
			Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// The COM-facing progress event, which follows the same connect, combine, remove and
		/// disconnect order as onPerformerChanged.
		/// </summary>
		public event COMPerformerProgressEventHandler onPerformerProgressChanged
		{
			add
			{
				// Creates and attaches the adapter before its delegate chain is touched on the
				// next line.
				ConnectToPerformerProgressNotify();
				performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
			}
			remove
			{
				// The handler is removed before the disconnect check so that the check sees the
				// updated chain.
				performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler) System.Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerProgressNotify();
			}
		}


		/// <summary>
		/// Adapter for user progress. Unlike the other two, it attaches its innerDelegate member
		/// and keeps COM subscribers in UserProgressDelegate.
		/// </summary>
		private UserProgressNotifyAdapter userProgressNotifyAdapter;
		/// <summary>
		/// Set only while innerDelegate is attached to the inner user-progress event.
		/// </summary>
		private bool userProgressConnected = false;
		/// <summary>
		/// Attaches innerDelegate once, if the inner object raises user-progress events.
		/// </summary>
		private void ConnectToUserProgressNotify() 
		{
			if (!userProgressConnected)
			{
				if (pureInnerObject is Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					((Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents)pureInnerObject).UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}

		/// <summary>
		/// Detaches user-progress forwarding once UserProgressDelegate is empty; it is the
		/// counterpart of ConnectToUserProgressNotify.
		/// </summary>
		private void DisconnectToUserProgressNotify() 
		{
			// Checks UserProgressDelegate, the chain of COM subscribers, rather than
			// innerDelegate, which is the handler attached to the inner event.
			if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
			{
				if (pureInnerObject is Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents)
				{
					((Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents)pureInnerObject).UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			// Runs on every remove, whether or not the detach happened.
			Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// The COM-facing user-progress event, which follows the same lazy connect and last-out
		/// disconnect as the other two events.
		/// </summary>
		public event COMUserProgressEventHandler onUserProgress
		{
			add
			{
				ConnectToUserProgressNotify();
				// The combined chain is stored on the adapter's UserProgressDelegate; a null
				// starting chain gives one holding only the new handler.
				userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
			}
			remove
			{
				// Removing the handler first lets the disconnect step see an empty chain after the
				// final remove.
				userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler) System.Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
				DisconnectToUserProgressNotify();
			}
		}

		/// <summary>
		/// This constructor fills PureDotnetObject only when the call context reports external COM
		/// activation; in any other context it leaves that property as the base class set it.
		/// </summary>
		public CPMSStorageCommitPerformer()
		{
			try
			{
				// The implementing type is resolved by its full name at run time, so this wrapper
				// takes no compile-time reference to it.
				Type type = Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.StorageCommitPerformer");

				// Creates the inner instance with its parameterless constructor, and only in this
				// branch.
				if( ComUtils.callContextIsExternalCOMActivation())
				{
					PureDotnetObject = Activator. CreateInstance( type );
				}
			}
			catch (System.Exception ex)
			{
				// Any failure in the lookup or in creation is passed to LogUnexpectedError, and
				// the exception it returns is thrown, so the failure reaches the activating
				// client.
				throw ComUtils.LogUnexpectedError(ex, true);
			}

		}

		/// <summary>
		/// Runs when the assembly is registered for COM, and adds custom registration for this
		/// class identity.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction( Type type )
		{
			// The first argument, true, selects registration; the unregister function below passes
			// false with the same two GUIDs and the same description.
			CustomRegistration.ComRegisterFunction( true, "{09F82900-21FD-11d6-B34D-00B0D0AD2391}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application" );
		}

		/// <summary>
		/// Runs when the assembly is unregistered for COM.
		/// </summary>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction( Type type )
		{
			// The call matches the register function except for false as the first argument, which
			// selects removal.
			CustomRegistration.ComRegisterFunction( false, "{09F82900-21FD-11d6-B34D-00B0D0AD2391}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application" );
		}

	}




}
#pragma warning restore 1591
