/*
 * Exposes a .NET performer object to COM clients. The constructor creates an inner object from a
 * type it looks up by name. Each COM method then casts that inner object to the matching .NET
 * interface and forwards the call, converting values on the way: bools become 0/1, enums become
 * Int32, and results are handed back as the COM interface pointer the caller asked for. Every
 * entry point has the same shape: optional entry logging, the forwarded call, exception
 * conversion, exit logging, then rethrow. Three COM events are bridged by adapters that stay
 * subscribed to the inner object's events only while COM sinks are attached. Static hooks pass the
 * class id to a custom registration routine.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
	/// <summary>
	/// The class id COM clients activate by. The same value appears as the first GUID in both
	/// registration calls at the bottom, so a change here must be made there too.
	/// ClassInterfaceType.None means no class interface is generated, so clients reach the object
	/// only through the explicitly implemented interfaces. The ComSourceInterfaces string lists
	/// three event interfaces separated by null characters, matching the three exported events.
	/// </summary>
	[GuidAttribute("73551C51-21D5-11d6-B34D-00B0D0AD2391")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CPMSDICOMCopyPerformer.EVM")]
	[ComVisible(true)]
	[ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	public class CPMSDICOMCopyPerformer : ComBaseWrapper ,Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel ,Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory ,Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory ,Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory ,Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary ,Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
	{
		/// <summary>
		/// Returns the replaced object by the COM extension dll wrapper that implements ICancel
		/// </summary>
		private ICancel ICancelRef { get { return (pureInnerObject as ICancel); } }

		/// <summary>
		/// Forwards an abort request. It shows the shape every COM entry point here shares: a
		/// failure is captured rather than left to escape, so exit logging always runs before the
		/// exception reaches the COM caller.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest()
		{
			// Holds the converted failure until after the finally block; null means the call
			// succeeded.
			Exception __exception = null;
			// Read once per call and keyed by interface name, so entry and exit logging are either
			// both written or both skipped, even if the setting changes during the call.
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSCancel" );
			try
			{
				// GetType() gives the runtime type, so the logged type name is that of the actual
				// instance.
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");

				// The inner object is cast on each call. When it lacks ICancel, the FailException
				// is raised inside the try, so it takes the same conversion and logging path as a
				// failure from the inner call itself.
				if (ICancelRef != null) ICancelRef.AbortRequest();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch(Exception __ex)
			{
				// Every exception, including the FailException above, goes through ParseException,
				// and what that returns is what the caller finally sees.
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				// Receives the converted exception, or null on success, so the exit entry records
				// how the call ended.
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", __exception );
			}
			// Throwing after the finally keeps the order log-then-throw; COM interop then turns
			// the exception into a failure HRESULT for the caller.
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Reports the inner object's abort flag as a COM-style integer.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// Assigned before the try because the catch path leaves it unassigned and C# requires
			// an out parameter to be definitely assigned on every path that can return; a failed
			// call therefore leaves 0.
			pAbortFlag = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSCancel" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");

				// True maps to 1 and false to 0; no other values are produced.
				if (ICancelRef != null) pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Forwards a cancel request. The inner ICancel keeps cancel apart from abort, each with
		/// its own request method and flag.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest()
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSCancel" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");

				// Same cast-or-fail guard as abortRequest, but calling CancelRequest.
				if (ICancelRef != null) ICancelRef.CancelRequest();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Mirrors getAbortFlag but reads CancelFlag, so the two flags can differ.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			pCancelFlag = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSCancel" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");

				// A set cancel flag reads as 1, a clear one as 0.
				if (ICancelRef != null) pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", __exception );
			}
			if( __exception != null ) throw __exception;
		}


		/// <summary>
		/// Returns the replaced object by the COM extension dll wrapper that implements IDataAttributeFactory
		/// </summary>
		private IDataAttributeFactory IDataAttributeFactoryRef { get { return (pureInnerObject as IDataAttributeFactory); } }

		/// <summary>
		/// Creates a data attribute through the inner factory and returns it as the COM interface
		/// named by riid.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(Int32 Tag, Int32 dorlelioRepresentation, Int32 dicomRepresentation, String type, ref Guid riid, out IntPtr ppIDataAttribute)
		{
			// Starts as a null pointer, so the caller receives IntPtr.Zero if creation or
			// conversion fails.
			ppIDataAttribute = System.IntPtr.Zero;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSDataAttributeFactory" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");

				// Stays null if the inner call is never reached, but in that case the
				// FailException skips the conversion below anyway.
				object __pureRet = null;
				// Tag arrives as a signed Int32 and is cast to uint. In an unchecked context the
				// bits are kept: a tag such as 0x00100010 is unchanged, while 0x80000000, which
				// arrives as -2147483648, becomes 2147483648. Both representation codes and the
				// type string pass through as given.
				if (IDataAttributeFactoryRef != null) __pureRet = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				// Hands the .NET result back as the pointer matching riid. This runs inside the
				// try, so a failed conversion is logged and rethrown like any other failure.
				ComUtils.returnPureAsRequestedCOMInterface(__pureRet, riid, ref ppIDataAttribute);
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", __exception );
			}
			if( __exception != null ) throw __exception;
		}


		/// <summary>
		/// Returns the replaced object by the COM extension dll wrapper that implements IDataAttributeValueFactory
		/// </summary>
		private IDataAttributeValueFactory IDataAttributeValueFactoryRef { get { return (pureInnerObject as IDataAttributeValueFactory); } }

		/// <summary>
		/// The parameter order differs from createDataAttribute: the representation comes first and
		/// the tag second, and the inner call keeps that order.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(Int32 dorlelioRepresentation, Int32 Tag, String type, ref Guid riid, out IntPtr ppIDataAttributeValue)
		{
			// Null pointer by default, as in createDataAttribute.
			ppIDataAttributeValue = System.IntPtr.Zero;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSDataAttributeValueFactory" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");

				object __pureRet = null;
				// Tag gets the same Int32-to-uint cast as in createDataAttribute.
				if (IDataAttributeValueFactoryRef != null) __pureRet = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				// Conversion to the requested interface happens only after the inner call
				// succeeds.
				ComUtils.returnPureAsRequestedCOMInterface(__pureRet, riid, ref ppIDataAttributeValue);
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", __exception );
			}
			if( __exception != null ) throw __exception;
		}


		/// <summary>
		/// Returns the replaced object by the COM extension dll wrapper that implements IDataObjectFactory
		/// </summary>
		private IDataObjectFactory IDataObjectFactoryRef { get { return (pureInnerObject as IDataObjectFactory); } }

		/// <summary>
		/// Creates a data object for the given type string and returns it as the interface named by
		/// riid.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(String type, ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSDataObjectFactory" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");

				object __pureRet = null;
				// The type string reaches the inner factory unchanged; this wrapper does no
				// checking of it.
				if (IDataObjectFactoryRef != null) __pureRet = IDataObjectFactoryRef.CreateDataObject(type);
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				ComUtils.returnPureAsRequestedCOMInterface(__pureRet, riid, ref ppIDataObject);
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", __exception );
			}
			if( __exception != null ) throw __exception;
		}


		/// <summary>
		/// Returns the replaced object by the COM extension dll wrapper that implements IGetDataDictionary
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef { get { return (pureInnerObject as IGetDataDictionary); } }

		/// <summary>
		/// Returns the inner object's Dictionary property as the interface named by riid; the
		/// property is read as is, and nothing is created here.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = System.IntPtr.Zero;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSGetDataDictionary" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");

				object __pureRet = null;
				// Read fresh on each call, since nothing is cached in the wrapper.
				if (IGetDataDictionaryRef != null) __pureRet = IGetDataDictionaryRef.Dictionary;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				ComUtils.returnPureAsRequestedCOMInterface(__pureRet, riid, ref ppIDataDictionary);
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Returns the three identifying strings of the data dictionary through separate out
		/// parameters.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality)
		{
			// All three are set to null up front for definite assignment, so a call that fails
			// before a read leaves that string null.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSGetDataDictionary" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");

				if (IGetDataDictionaryRef != null) 
				{
					// Three separate property reads. If a later read throws, the earlier out
					// values are already set, but the call still ends in an exception.
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
				}
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", __exception );
			}
			if( __exception != null ) throw __exception;
		}


		/// <summary>
		/// Returns the replaced object by the COM extension dll wrapper that implements IPerformer
		/// </summary>
		private IPerformer IPerformerRef { get { return (pureInnerObject as IPerformer); } }

		/// <summary>
		/// Forwards destroy to the inner performer. The event adapters held by this wrapper are not
		/// touched here.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy()
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");

				if (IPerformerRef != null) IPerformerRef.Destroy();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Forwards to the inner EnabledMode; the inner performer decides what enabling means.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode()
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");

				if (IPerformerRef != null) IPerformerRef.EnabledMode();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Counterpart of enabledMode; the inner performer's IsDisabled is what isDisabled later
		/// reports.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode()
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");

				if (IPerformerRef != null) IPerformerRef.DisabledMode();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Forwards resume with no arguments; any failure comes back as a converted exception.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume()
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");

				if (IPerformerRef != null) IPerformerRef.Resume();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Starts the inner performer and returns when the inner Start returns.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start()
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");

				if (IPerformerRef != null) IPerformerRef.Start();
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Sets the run mode from a raw integer.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(Int32 mode)
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");

				// An enum cast from Int32 does no range check, so any integer reaches the RunMode
				// setter, including values with no named PerformerRunMode member.
				if (IPerformerRef != null) IPerformerRef.RunMode = (PerformerRunMode)mode;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Returns the run mode's underlying integer. Together with setRunMode, the number crosses
		/// unchanged in both directions.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(out Int32 pMode)
		{
			pMode = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");

				if (IPerformerRef != null) pMode = (int)IPerformerRef.RunMode;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Passes the inner Completion value straight through; no range or scale is applied here.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(out Int32 pCompletion)
		{
			pCompletion = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");

				if (IPerformerRef != null) pCompletion = IPerformerRef.Completion;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Same pass-through as getCompletion, for Progress.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(out Int32 pProgress)
		{
			pProgress = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");

				if (IPerformerRef != null) pProgress = IPerformerRef.Progress;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// The inner IsHanging bool is reported as 1 or 0.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(out Int32 pFlag)
		{
			pFlag = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");

				if (IPerformerRef != null) pFlag = IPerformerRef.IsHanging ? 1 : 0;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// The inner IsDisabled bool is reported as 1 or 0.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(out Int32 pFlag)
		{
			pFlag = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");

				if (IPerformerRef != null) pFlag = IPerformerRef.IsDisabled ? 1 : 0;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Returns the inner Status value.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(out Int32 pStatus)
		{
			pStatus = 0;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");

				// Status is an enum on the inner side and leaves as its underlying integer.
				if (IPerformerRef != null) pStatus = (int)IPerformerRef.Status;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Returns the performer's output data object as the requested interface, on the same path
		/// as the factory methods.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");

				object __pureRet = null;
				// The property value is handed over as read; a null value goes to the conversion
				// below as null.
				if (IPerformerRef != null) __pureRet = IPerformerRef.OutParameters;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				ComUtils.returnPureAsRequestedCOMInterface(__pureRet, riid, ref ppIDataObject);
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Input counterpart of getOutParameters, reading InParameters.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");

				object __pureRet = null;
				if (IPerformerRef != null) __pureRet = IPerformerRef.InParameters;
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				ComUtils.returnPureAsRequestedCOMInterface(__pureRet, riid, ref ppIDataObject);
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Unlike the getters, this takes an incoming COM pointer. The interface id is checked, the
		/// pointer is wrapped into a .NET object, and that object is passed on with progress and
		/// mode.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, Int32 progress, Int32 mode)
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");

				// Rejects any riid other than the data-object interface id before the pointer is
				// used, so a pointer of another interface type is never wrapped.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Gets a .NET wrapper for the raw COM pointer, asking for the CPMSDataObject
				// wrapper kind.
				object pureIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				// The as cast yields null if the wrapper does not implement IDataObject. The mode
				// integer gets the same unchecked enum cast as in setRunMode, and progress passes
				// unchanged.
				if (IPerformerRef != null) IPerformerRef.SetStartValues(pureIDataObject as IDataObject, progress, (PerformerRunMode)mode);
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", __exception );
			}
			if( __exception != null ) throw __exception;
		}

		/// <summary>
		/// Same check and wrapping as setStartValues, but only the data object is passed on.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception __exception = null;
			bool __logEntryExitCalled = ComUtils.EntryExitLogging( "IPMSPerformer" );
			try
			{
				if( __logEntryExitCalled ) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");

				// The interface id check runs before wrapping here too.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				object pureIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				// The wrapped object reaches Init through the same as cast, so a non-IDataObject
				// wrapper arrives as null.
				if (IPerformerRef != null) IPerformerRef.Init(pureIDataObject as IDataObject);
				else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
			}
			catch(Exception __ex)
			{
				__exception = ComUtils.ParseException(__ex);
			}
			finally
			{
				if( __logEntryExitCalled ) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", __exception );
			}
			if( __exception != null ) throw __exception;
		}


		/// <summary>
		/// Exports the IPMSPerformerNotify interface as a COM event.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter = null;
		
		/// <summary>
		/// Indicates whether the adapter is connected to the observed events.
		/// </summary>
		private bool performerConnected = false;

		/// <summary>
		/// Connect to the observed events.
		/// </summary>
		private void ConnectToPerformerNotify() 
		{	
			// The flag makes the subscription happen once; later adds reuse the existing adapter.
			if (!performerConnected) 
			{
				// If the inner object does not raise performer events, nothing is subscribed and
				// the flag stays false, so a later add tries again.
				IPerformerEvents performerEvents = (pureInnerObject as IPerformerEvents);

				if (performerEvents != null) 
				{
					// A fresh adapter per connection. Its AdoptedEvent is the single handler on
					// the inner event, and its ValueChangedDelegate holds the COM sinks.
					performerNotifyAdapter = new PerformerNotifyAdapter();
					// Once hooked, the inner object's event keeps a reference to this adapter for
					// as long as the connection lasts.
					performerEvents.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}

		/// <summary>
		/// Disconnect from the observed events.
		/// </summary>
		private void DisconnectFromPerformerNotify() 
		{
			// Disconnects only when connected and no COM sink remains in the adapter's delegate.
			// The && short-circuits, so the adapter is not read when there is no connection.
			if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null) 
			{	
				IPerformerEvents performerEvents = (pureInnerObject as IPerformerEvents);

				if (performerEvents != null) 
				{	
					// The method group comes from the same adapter instance used when connecting,
					// so it matches the delegate added there.
					performerEvents.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
					// Dropping the adapter and clearing the flag returns to the starting state;
					// the next add builds a new adapter.
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Runs on every remove, whether or not the connection was closed.
			GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// Event exported to COM.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged
		{
			// Connects first, so the adapter exists before the sink is added to it.
			add 
			{	
				ConnectToPerformerNotify();
				performerNotifyAdapter.ValueChangedDelegate += value;
			}
			remove 
			{
				// For example, two sinks added share one inner subscription. Removing the first
				// leaves the delegate non-null, so the connection stays. Removing the second makes
				// it null, and the disconnect then unhooks the adapter.
				performerNotifyAdapter.ValueChangedDelegate -= value;
				DisconnectFromPerformerNotify();
			}
		}

		/// <summary>
		/// Exports the IPMSPerformerProgressNotify interface as a COM event.
		/// </summary>
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
		
		/// <summary>
		/// Indicates whether the adapter is connected to the observed events.
		/// </summary>
		private bool progressConnected = false;

		/// <summary>
		/// Connect to the observed events.
		/// </summary>
		private void ConnectToPerformerProgressNotify() 
		{	
			// Same lifecycle as the performer events, with its own flag and adapter, so each event
			// kind connects and disconnects independently of the others.
			if (!progressConnected) 
			{
				// Uses a separate event interface, so an inner object may support progress events
				// without performer events, or the other way round.
				IPerformerProgressEvents performerProgressEvents = (pureInnerObject as IPerformerProgressEvents);

				if (performerProgressEvents != null) 
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					// Hooks PerformerProgressChanged through the adapter's AdoptedEvent.
					performerProgressEvents.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}

		/// <summary>
		/// Disconnect from the observed events.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify() 
		{
			// Stays connected while any progress sink remains in the adapter.
			if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null) 
			{	
				IPerformerProgressEvents performerProgressEvents = (pureInnerObject as IPerformerProgressEvents);

				if (performerProgressEvents != null) 
				{	
					performerProgressEvents.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			// Called on every remove, as in the performer case.
			GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// Event exported to COM.
		/// </summary>
		public event COMPerformerProgressEventHandler onPerformerProgressChanged
		{
			add 
			{	
				// Connect-then-add order, as for onPerformerChanged.
				ConnectToPerformerProgressNotify();
				performerProgressNotifyAdapter.ValueChangedDelegate += value;
			}
			remove 
			{
				// The sink is removed before the disconnect check, so removing the last sink is
				// what lets the check see null.
				performerProgressNotifyAdapter.ValueChangedDelegate -= value;
				DisconnectFromPerformerProgressNotify();
			}
		}

		/// <summary>
		/// Exports the IPMSUserProgressNotify interface as a COM event.
		/// </summary>
		private UserProgressNotifyAdapter userProgressNotifyAdapter = null;
		
		/// <summary>
		/// Indicates whether the adapter is connected to the observed events.
		/// </summary>
		private bool userProgressConnected = false;

		/// <summary>
		/// Connect to the observed events.
		/// </summary>
		private void ConnectToUserProgressNotify() 
		{	
			// Third independent connection, for user progress events.
			if (!userProgressConnected) 
			{
				IUserProgressEvents userProgressEvents = (pureInnerObject as IUserProgressEvents);

				if (userProgressEvents != null) 
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					// This adapter exposes innerDelegate as the handler on the inner event, unlike
					// AdoptedEvent on the other two.
					userProgressEvents.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}

		/// <summary>
		/// Disconnect from the observed events.
		/// </summary>
		private void DisconnectToUserProgressNotify() 
		{
			// The COM sinks for this event live in UserProgressDelegate, so that field is what
			// decides when to disconnect.
			if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null) 
			{	
				IUserProgressEvents userProgressEvents = (pureInnerObject as IUserProgressEvents);

				if (userProgressEvents != null) 
				{	
					// Removes the same innerDelegate instance that was added when connecting.
					userProgressEvents.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			// Called on every remove, connected or not.
			GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// Event exported to COM.
		/// </summary>
		public event COMUserProgressEventHandler onUserProgress
		{
			add 
			{	
				// Connect first so the adapter exists, as for the other two events.
				ConnectToUserProgressNotify();
				userProgressNotifyAdapter.UserProgressDelegate += value;
			}
			remove 
			{
				// Removing the last sink empties UserProgressDelegate, which lets the disconnect
				// step unhook the adapter.
				userProgressNotifyAdapter.UserProgressDelegate -= value;
				DisconnectToUserProgressNotify();
			}
		}
		/// <summary>
		/// Builds the inner object from a type found by name at run time rather than from a
		/// compile-time reference.
		/// </summary>
		public CPMSDICOMCopyPerformer()
		{
			try
			{
				Type replacingType = null;
				// If the lookup returns null, Activator.CreateInstance throws
				// ArgumentNullException, which ends up in the catch below.
				replacingType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.DICOMCopyPerformer");
				// The inner object is created only when the call context counts as external COM
				// activation; otherwise the constructor creates nothing.
				if (ComUtils.callContextIsExternalCOMActivation()) PureDotnetObject = Activator.CreateInstance(replacingType);
			}
			catch( Exception ex ) 
			{
				// A failed lookup or creation goes to LogUnexpectedError, and the exception it
				// returns is thrown, so construction fails.
				throw ComUtils.LogUnexpectedError( ex, true );
			}
		}
		/// <summary>
		/// Called by the runtime's registration tooling when the assembly is registered for COM.
		/// The type argument is unused; the class id, a second GUID and a description are passed
		/// with true.
		/// </summary>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(true, "{73551C51-21D5-11d6-B34D-00B0D0AD2391}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
		}
		/// <summary>
		/// Mirror of the registration hook: the same routine receives false with identical
		/// arguments, so both calls must change together.
		/// </summary>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(false, "{73551C51-21D5-11d6-B34D-00B0D0AD2391}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
		}
	}
}
