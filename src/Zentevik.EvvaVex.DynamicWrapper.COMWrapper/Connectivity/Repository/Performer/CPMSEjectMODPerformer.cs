/*
 * Exposes a .NET performer object to COM clients by wrapping the object held in pureInnerObject
 * behind cancel, factory, data dictionary and performer COM interfaces. Each COM method casts the
 * inner object to the matching .NET interface with `as`. If the cast succeeds, it forwards the
 * call, turning bools into 0/1, enums into ints and returned objects into pointers for the
 * interface id the caller asked for; if it fails, it raises FailException. Every method logs entry
 * and exit when logging is on, turns any exception into the one ComUtils.ParseException returns,
 * and throws it only after the exit log. Three COM events are bridged lazily: the first subscriber
 * hooks an adapter to the inner object's .NET event, and the last one to leave unhooks it.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
	/// <summary>
	/// The three event source interface names are joined with a null character, which is how this
	/// attribute takes more than one source interface; COM connection points for the three public
	/// events below are built from this list.
	/// </summary>
	[ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0"
		+ "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0"
		+ "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	[ComVisible(true)]
	[ProgId("CPMSEjectMODPerformer.EVM")]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("2433D08E-AF0A-11d3-8CCC-00C04F9DE824")]
	public class CPMSEjectMODPerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer
	{
		/// <summary>
		/// Evaluated on every access, so it reflects the current inner object; null when that
		/// object does not implement ICancel.
		/// </summary>
		private ICancel ICancelRef
		{
			get
			{
				return (pureInnerObject as ICancel);
			}
		}
		/// <summary>
		/// This is the pattern for every COM method below: the exception is stored rather than
		/// thrown inside the try, so that LogExit in the finally block can record it. It is
		/// rethrown only after logging is done, so the caller sees the parsed exception and never
		/// the raw one.
		/// </summary>
		void IPMSCancel.abortRequest()
		{
			Exception storedExcep = null;
			// The flag is read once per call with the interface name as key, so entry and exit
			// logging always match within a single call.
			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.abortRequest");
				}
				if (ICancelRef != null) 
				{
					ICancelRef.AbortRequest();
					
				}
				else
				{
					// A missing interface is reported through the same catch path as a failure
					// inside the inner object, so it is also parsed and logged at exit.
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces ICancelRef ");
				}
			}
			catch(Exception anExcep)
			{
				// Whatever ComUtils.ParseException returns is what finally reaches the COM caller.
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.abortRequest",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Reports the inner object's abort state as an int, because the COM signature uses an int
		/// out parameter instead of a bool.
		/// </summary>
		void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			// The out parameter must be assigned before the try, because the compiler cannot prove
			// the assignment inside the try runs before the normal return. A failed call therefore
			// leaves 0.
			pAbortFlag = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.getAbortFlag");
				}
				if (ICancelRef != null) 
				{
					// true maps to 1 and false to 0; no other values are produced.
					pAbortFlag = (ICancelRef.AbortFlag) ? 1 : 0;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces ICancelRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.getAbortFlag",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Forwards a cancel request to the inner object, with the same store, log and rethrow
		/// handling as abortRequest.
		/// </summary>
		void IPMSCancel.cancelRequest()
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.cancelRequest");
				}
				if (ICancelRef != null) 
				{
					ICancelRef.CancelRequest();
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces ICancelRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.cancelRequest",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Same as getAbortFlag but reads CancelFlag: 1 when set, 0 when not or on failure.
		/// </summary>
		void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			pCancelFlag = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSCancel");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.getCancelFlag");
				}
				if (ICancelRef != null) 
				{
					pCancelFlag = (ICancelRef.CancelFlag) ? 1 : 0;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces ICancelRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSCancel.getCancelFlag",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		
		/// <summary>
		/// Null when the inner object does not implement IDataAttributeFactory, which makes
		/// createDataAttribute fail with FailException.
		/// </summary>
		private IDataAttributeFactory IDataAttributeFactoryRef
		{
			get
			{
				return (pureInnerObject as IDataAttributeFactory);
			}
		}
		/// <summary>
		/// Tag arrives as a COM int and is cast to uint. In the default unchecked context negative
		/// values wrap around, so -1 becomes 4294967295 and 0x80000000 keeps its bit pattern.
		/// </summary>
		void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
		{
			// The pointer stays IntPtr.Zero unless the helper at the end of the try writes it.
			ppIDataAttribute = IntPtr.Zero;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataAttributeFactory.createDataAttribute");
				}
				object ret_object = null;
				if (IDataAttributeFactoryRef != null) 
				{
					ret_object = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				}
				
// Converts the created .NET object into a pointer for the interface identified by riid and writes
// it through the ref parameter. It runs only after the factory call has succeeded.
ComUtils.returnPureAsRequestedCOMInterface(ret_object, riid, ref ppIDataAttribute);
			
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataAttributeFactory.createDataAttribute",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		/// <summary>
		/// Null when the inner object does not implement IDataAttributeValueFactory.
		/// </summary>
		private IDataAttributeValueFactory IDataAttributeValueFactoryRef
		{
			get
			{
				return (pureInnerObject as IDataAttributeValueFactory);
			}
		}
		/// <summary>
		/// The COM parameter order puts Tag second, and it is forwarded in that position to
		/// CreateDataAttributeValue after the same int to uint cast used in createDataAttribute.
		/// </summary>
		void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
		{
			ppIDataAttributeValue = IntPtr.Zero;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue");
				}
				object ret_object = null;
				if (IDataAttributeValueFactoryRef != null) 
				{
					ret_object = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				}
				
ComUtils.returnPureAsRequestedCOMInterface(ret_object, riid, ref ppIDataAttributeValue);
			
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		/// <summary>
		/// Null when the inner object does not implement IDataObjectFactory.
		/// </summary>
		private IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
				return (pureInnerObject as IDataObjectFactory);
			}
		}
		/// <summary>
		/// The type string is passed through unchanged; the object returned by the inner factory
		/// goes back through the requested-interface conversion.
		/// </summary>
		void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataObjectFactory.createDataObject");
				}
				object ret_object = null;
				if (IDataObjectFactoryRef != null) 
				{
					ret_object = IDataObjectFactoryRef.CreateDataObject(type);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}
				
ComUtils.returnPureAsRequestedCOMInterface(ret_object, riid, ref ppIDataObject);
			
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSDataObjectFactory.createDataObject",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		/// <summary>
		/// Shared by both IPMSGetDataDictionary methods; null when the inner object lacks
		/// IGetDataDictionary.
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef
		{
			get
			{
				return (pureInnerObject as IGetDataDictionary);
			}
		}
		/// <summary>
		/// Reads the inner object's Dictionary property and returns it as the interface named by
		/// riid.
		/// </summary>
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = IntPtr.Zero;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSGetDataDictionary.getDictionary");
				}
				object ret_object = null;
				if (IGetDataDictionaryRef != null) 
				{
					ret_object = IGetDataDictionaryRef.Dictionary;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
				
ComUtils.returnPureAsRequestedCOMInterface(ret_object, riid, ref ppIDataDictionary);
			
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSGetDataDictionary.getDictionary",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// The three strings are read one after another. If a later read throws, the earlier out
		/// values are already set, but the exception is still rethrown after logging.
		/// </summary>
		void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
		{
			// All three out strings start as null, for the same definite-assignment reason as the
			// int out parameters.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId");
				}
				if (IGetDataDictionaryRef != null) 
				{
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		/// <summary>
		/// Null when the inner object lacks IPerformer; every IPMSPerformer method below then fails
		/// with FailException.
		/// </summary>
		private IPerformer IPerformerRef
		{
			get
			{
				return (pureInnerObject as IPerformer);
			}
		}
		/// <summary>
		/// Forwards destroy to the inner performer. The wrapper's own event adapters are not
		/// touched here.
		/// </summary>
		void IPMSPerformer.destroy()
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.destroy");
				}
				if (IPerformerRef != null) 
				{
					IPerformerRef.Destroy();
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.destroy",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Forwards to EnabledMode; isDisabled reports the resulting state.
		/// </summary>
		void IPMSPerformer.enabledMode()
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.enabledMode");
				}
				if (IPerformerRef != null) 
				{
					IPerformerRef.EnabledMode();
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.enabledMode",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Forwards to DisabledMode, with the same error handling as enabledMode.
		/// </summary>
		void IPMSPerformer.disabledMode()
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.disabledMode");
				}
				if (IPerformerRef != null) 
				{
					IPerformerRef.DisabledMode();
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.disabledMode",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Forwards resume to the inner performer.
		/// </summary>
		void IPMSPerformer.resume()
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.resume");
				}
				if (IPerformerRef != null) 
				{
					IPerformerRef.Resume();
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.resume",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Forwards start to the inner performer; setStartValues and init also pass data to the
		/// inner performer ahead of a run.
		/// </summary>
		void IPMSPerformer.start()
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.start");
				}
				if (IPerformerRef != null) 
				{
					IPerformerRef.Start();
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.start",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// The int is cast to PerformerRunMode without a range check; C# enum casts accept any int,
		/// so the value reaches the RunMode setter unchanged.
		/// </summary>
		void IPMSPerformer.setRunMode(int mode)
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.setRunMode");
				}
				if (IPerformerRef != null) 
				{
					(this.IPerformerRef).RunMode = (PerformerRunMode)mode;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.setRunMode",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Mirror of setRunMode: the enum value comes back as its underlying int, and 0 is left on
		/// failure.
		/// </summary>
		void IPMSPerformer.getRunMode(out int pMode)
		{
			pMode = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getRunMode");
				}
				if (IPerformerRef != null) 
				{
					pMode = (int)(this.IPerformerRef).RunMode;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getRunMode",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Completion is already an int and is passed through unchanged.
		/// </summary>
		void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getCompletion");
				}
				if (IPerformerRef != null) 
				{
					pCompletion = IPerformerRef.Completion;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getCompletion",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Progress is passed through unchanged; setStartValues is the only place in this class
		/// that supplies a starting progress value.
		/// </summary>
		void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getProgress");
				}
				if (IPerformerRef != null) 
				{
					pProgress = IPerformerRef.Progress;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getProgress",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// IsHanging is reported as 1 or 0.
		/// </summary>
		void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.isHanging");
				}
				if (IPerformerRef != null) 
				{
					pFlag = (IPerformerRef.IsHanging) ? 1 : 0;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.isHanging",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// IsDisabled is reported as 1 or 0.
		/// </summary>
		void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.isDisabled");
				}
				if (IPerformerRef != null) 
				{
					pFlag = (IPerformerRef.IsDisabled) ? 1 : 0;
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.isDisabled",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// The Status enum is returned as its underlying int value.
		/// </summary>
		void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus = 0;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getStatus");
				}
				if (IPerformerRef != null) 
				{
					pStatus = (int)(IPerformerRef.Status);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getStatus",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// OutParameters is returned through the same requested-interface conversion as the factory
		/// methods.
		/// </summary>
		void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getOutParameters");
				}
				object ret_object = null;
				if (IPerformerRef != null) 
				{
					ret_object = (IPerformerRef.OutParameters);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
				
ComUtils.returnPureAsRequestedCOMInterface(ret_object, riid, ref ppIDataObject);
			
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getOutParameters",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// Same as getOutParameters but reads InParameters.
		/// </summary>
		void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject = IntPtr.Zero;
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getInParameters");
				}
				object ret_object = null;
				if (IPerformerRef != null) 
				{
					ret_object = (IPerformerRef.InParameters);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
				
ComUtils.returnPureAsRequestedCOMInterface(ret_object, riid, ref ppIDataObject);
			
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.getInParameters",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// The interface id check runs first, so a pointer described by any id other than
		/// IPMSDataObjectGuid is rejected before it is wrapped or used.
		/// </summary>
		void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode)
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.setStartValues");
				}
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Wraps the raw COM pointer in a .NET object chosen by the name given here. This
				// happens before the IPerformerRef check, so the wrapper is built even when the
				// call then fails.
				object __pIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				if (IPerformerRef != null) 
				{
					// If the wrapper is not an IDataObject, `as` yields null and null is what the
					// inner performer receives. progress and mode are forwarded as in the getters,
					// with mode cast to the enum without a range check.
					IPerformerRef.SetStartValues((__pIDataObject as IDataObject), progress, (PerformerRunMode)mode);
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.setStartValues",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		/// <summary>
		/// Same id check and pointer wrapping as setStartValues, followed by Init on the inner
		/// performer with the wrapped data object.
		/// </summary>
		void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception storedExcep = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging) 
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.init");
				}
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				object __pIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				if (IPerformerRef != null) 
				{
					IPerformerRef.Init((__pIDataObject as IDataObject));
					
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName+" does not support interfaces IPerformerRef ");
				}
			}
			catch(Exception anExcep)
			{
				storedExcep = ComUtils.ParseException(anExcep);
			}
			finally
			{
				if (logging) 
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name,"IPMSPerformer.init",storedExcep);
				}
			}
			if(storedExcep != null)
			{
				throw storedExcep;
			}
		}
		
		/// <summary>
		/// The flag and the adapter change together: the adapter is non-null exactly while the flag
		/// is true, and both are used by the event accessors below.
		/// </summary>
		private bool performerConnected = false;
		private PerformerNotifyAdapter performerNotifyAdapter = null;
		/// <summary>
		/// Idempotent. The adapter is hooked to the inner PerformerChanged event at most once,
		/// however many COM subscribers attach. If the inner object does not implement
		/// IPerformerEvents, nothing is created and the flag stays false.
		/// </summary>
		private void ConnectToPerformerNotify()
		{
			if (performerConnected == false)
			{
				
				
				IPerformerEvents pureInnerObjectEvents = pureInnerObject as IPerformerEvents;
				if(pureInnerObjectEvents != null)
				{
					performerNotifyAdapter = new PerformerNotifyAdapter();
					// A single handler on the inner event fans out to every COM subscriber through
					// the adapter's own delegate list.
					pureInnerObjectEvents.PerformerChanged += new PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
					performerConnected = true;
				}
			}
		}
		
		/// <summary>
		/// Unhooks only when the adapter has no subscribers left. Removing a new
		/// PerformerEventHandler works because delegates built on the same target and method
		/// compare equal.
		/// </summary>
		private void DisconnectFromPerformerNotify()
		{
			if (performerConnected == true)
			{
				if (performerNotifyAdapter.ValueChangedDelegate == null)
				{
					
					IPerformerEvents pureInnerObjectEvents = pureInnerObject as IPerformerEvents;
					if(pureInnerObjectEvents  != null)
					{
						pureInnerObjectEvents.PerformerChanged -= new PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
						// Dropping the adapter lets the next add start over with a fresh one.
						performerNotifyAdapter = null;
						performerConnected = false;
					}
					
				}
				
			}
			// Called on every removal, whether or not the inner event was unhooked.
			GarbageCollector.SuggestCleanup();
		}
		
		/// <summary>
		/// Subscribers live on the adapter's ValueChangedDelegate, not in this class. For example,
		/// after two adds there is one hook. Removing the first leaves the delegate non-null, so
		/// nothing is unhooked; removing the second leaves it null, so the hook is removed and the
		/// flag resets.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged
		{
			add
			{
				// Must run before the subscription line so that the adapter exists when it is
				// dereferenced.
				ConnectToPerformerNotify();
				performerNotifyAdapter.ValueChangedDelegate += value;
			}
			remove
			{
				// The subscriber is removed before disconnecting, so the null check in
				// DisconnectFromPerformerNotify sees the list after this removal.
				performerNotifyAdapter.ValueChangedDelegate -= value;
				DisconnectFromPerformerNotify();
			}
			
		}
		
		
		/// <summary>
		/// Same pairing of flag and adapter as for PerformerChanged, but for progress events.
		/// </summary>
		private bool progressConnected = false;
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
		/// <summary>
		/// Hooks the inner PerformerProgressChanged event once, only when the inner object
		/// implements IPerformerProgressEvents.
		/// </summary>
		private void ConnectToPerformerProgressNotify()
		{
			if (progressConnected == false)
			{
				
				
				IPerformerProgressEvents pureInnerObjectEvents = pureInnerObject as IPerformerProgressEvents;
				if(pureInnerObjectEvents != null)
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					pureInnerObjectEvents.PerformerProgressChanged += new PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
					progressConnected = true;
				}
			}
		}
		
		/// <summary>
		/// Unhooks and clears the adapter only once its ValueChangedDelegate is empty, then always
		/// suggests cleanup.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify()
		{
			if (progressConnected == true)
			{
				if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
				{
					
					IPerformerProgressEvents pureInnerObjectEvents = pureInnerObject as IPerformerProgressEvents;
					if(pureInnerObjectEvents  != null)
					{
						pureInnerObjectEvents.PerformerProgressChanged -= new PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
						performerProgressNotifyAdapter = null;
						progressConnected = false;
					}
					
				}
				
			}
			GarbageCollector.SuggestCleanup();
		}
		
		/// <summary>
		/// Same add and remove ordering as onPerformerChanged: connect before subscribing,
		/// unsubscribe before disconnecting.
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
		/// Tracks the user progress bridge. This adapter exposes innerDelegate and
		/// UserProgressDelegate instead of AdoptedEvent and ValueChangedDelegate.
		/// </summary>
		private bool userProgressConnected = false;
		private UserProgressNotifyAdapter userProgressNotifyAdapter = null;
		/// <summary>
		/// Hooks the adapter's innerDelegate to the inner UserProgressChanged event, once, and only
		/// when the inner object implements IUserProgressEvents.
		/// </summary>
		private void ConnectToUserProgressNotify()
		{
			if (userProgressConnected == false)
			{
				
				
				IUserProgressEvents pureInnerObjectEvents = pureInnerObject as IUserProgressEvents;
				if(pureInnerObjectEvents != null)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					pureInnerObjectEvents.UserProgressChanged += new UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
					userProgressConnected = true;
				}
			}
		}
		
		/// <summary>
		/// Unhooks only when UserProgressDelegate is empty. The removal builds a new
		/// UserProgressEventHandler from innerDelegate, which matches the handler added in
		/// ConnectToUserProgressNotify.
		/// </summary>
		private void DisconnectToUserProgressNotify()
		{
			if (userProgressConnected == true)
			{
				if (userProgressNotifyAdapter.UserProgressDelegate == null)
				{
					
					IUserProgressEvents pureInnerObjectEvents = pureInnerObject as IUserProgressEvents;
					if(pureInnerObjectEvents  != null)
					{
						pureInnerObjectEvents.UserProgressChanged -= new UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
						userProgressNotifyAdapter = null;
						userProgressConnected = false;
					}
					
				}
				
			}
			GarbageCollector.SuggestCleanup();
		}
		
		/// <summary>
		/// COM subscribers are collected on the adapter's UserProgressDelegate, following the same
		/// connect-first and unsubscribe-first order as the other two events.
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
		/// The type name is resolved on every construction, but an instance is created only when
		/// the call context is an external COM activation; otherwise this constructor does not set
		/// PureDotnetObject.
		/// </summary>
		public CPMSEjectMODPerformer()
		{
			try
			{
				Type classType = null;
				
				classType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.EjectPerformer");
				
				if(ComUtils.callContextIsExternalCOMActivation())
				{
					// CreateInstance uses the parameterless constructor of the resolved type.
					PureDotnetObject = System.Activator.CreateInstance(classType);
				}
			}
			catch(Exception e)
			{
				// The exception returned by ComUtils.LogUnexpectedError is thrown in place of the
				// original, so construction fails whenever type lookup or creation throws.
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}
		/// <summary>
		/// The first GUID string equals the class Guid attribute, so the two must change together.
		/// The boolean true selects registration.
		/// </summary>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(true, "{2433D08E-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}
		/// <summary>
		/// Calls the same helper with false and identical arguments, so unregistration removes what
		/// COMRegisterFunction registered.
		/// </summary>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(false, "{2433D08E-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}
	}
}
