/*
 * Exposes a .NET print performer to COM clients by routing each COM call to an inner .NET object,
 * which the constructor creates by type name when the class is activated from outside through COM.
 * Each COM interface has a private property that casts the inner object to the matching .NET
 * interface with `as`. Each COM method follows the same steps: log entry, delegate through that
 * property, convert any failure with ComUtils.ParseException, log exit, and only then rethrow.
 * Interface pointers coming in are unwrapped to .NET wrappers, and created objects go back out for
 * the interface id the caller requested. Three COM events are bridged from the inner object's .NET
 * events through notification adapters, which are attached on the first subscriber and detached
 * when the last one leaves.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Viewing.Print.Document.Protocol {
   
	using System;
	using System.Runtime.InteropServices;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
	using Zentevik.EvvaVex.Public.Exceptions;
	using Zentevik.EvvaVex.Private.Base.Utilities;
	using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;


    /// <summary>
    /// The GUID is the class id COM clients create this class by, and it is repeated as the first
    /// id passed to CustomRegistration below. ComSourceInterfaces declares the three notify
    /// interfaces as outgoing event interfaces, and COM interop matches their methods by name to
    /// the public events at the end of the class. ClassInterfaceType.None means clients see only
    /// the explicitly implemented interfaces, with no generated class interface.
    /// </summary>
    [GuidAttribute("36125FAF-E9D8-465f-9BE9-766F89C35269")]
	[ProgId("CPMSInteractivePrintPerformer.EVM")]
    [ComSourceInterfaces(typeof(IPMSPerformerNotify), typeof(IPMSPerformerProgressNotify), typeof(IPMSUserProgressNotify))]
	[ComVisible(true),ClassInterface(ClassInterfaceType.None)]
	public class CPMSInteractivePrintPerformer  : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSInteractive, IPMSPerformer 
	{
		/// <summary>
		/// The inner type is looked up in every context, but an instance is built only when the
		/// call context is an external COM activation. In any other context this constructor leaves
		/// PureDotnetObject as the base class set it.
		/// </summary>
		public CPMSInteractivePrintPerformer()
		{
			try
			{
				Type t = null; 
				
				// If this lookup returns null rather than throwing, Activator.CreateInstance below
				// throws ArgumentNullException, which the catch handles like any other failure.
				t = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Viewing.Print.Document.Protocol.InteractiveProtocolPrintPerformer"); 

				// The instance is created only for external COM activation.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
                    // Activator.CreateInstance(Type) needs a public parameterless constructor on
                    // the resolved type. The result is stored through the base-class property
                    // PureDotnetObject.
                    PureDotnetObject = Activator.CreateInstance(t);
                }
			}
			catch(Exception ex)
			{
				// Any construction failure goes to ComUtils.LogUnexpectedError, and whatever it
				// returns is thrown, so the constructor fails and no wrapper object is produced.
				throw ComUtils.LogUnexpectedError(ex, true); 
			}

			
		}

		/// <summary>
		/// Runs when the assembly is registered for COM. The type argument is ignored; fixed ids
		/// and a description are passed, and true selects registration.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// The first id is the same as the class GUID in the attribute above, so changing one
			// without the other would register a different class than the one declared.
			CustomRegistration.ComRegisterFunction(true,"{36125FAF-E9D8-465f-9BE9-766F89C35269}","{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}","Print application");
		}

		/// <summary>
		/// Mirrors the registration function with the same arguments and false. The two calls must
		/// stay in step, or unregistering removes something other than what was registered.
		/// </summary>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(false,"{36125FAF-E9D8-465f-9BE9-766F89C35269}","{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}","Print application");
		}

		/// <summary>
		/// Returns null when the inner object does not implement ICancel or is null. Every
		/// IPMSCancel method turns that null into a FailException instead of a null dereference.
		/// The cast runs again on each access, so a method that checks and then calls casts twice.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.ICancel  ;
			}
		}

		/// <summary>
		/// Pattern shared by every COM method in this class: out values are defaulted first; entry
		/// and exit logging is switched per COM interface name; the delegated call sits in the try;
		/// the catch converts any exception with ParseException; the finally logs exit with that
		/// converted exception or null; and the throw comes after the finally, so exit is logged
		/// before the exception reaches the COM caller.
		/// </summary>
		void IPMSCancel.abortRequest()
		{
			Exception comConvertableException = null; 

			// The flag is read once per call, so a logging switch changed during the call cannot
			// log an entry without its matching exit.
			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSCancel"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.abortRequest"); 




				// The FailException from the else branch is caught by this method's own catch, so
				// the unsupported-interface case also reaches the caller only after ParseException
				// and exit logging.
				if (ICancelRef != null )  
				{
					ICancelRef.AbortRequest();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );  
				}
			}
			catch(Exception ex) 
			{
				// The converted exception is kept rather than thrown here, so the finally block
				// can pass it to LogExit.
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.abortRequest",comConvertableException); 
			}

				// Stays null on success, and the method then returns normally.
				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Reports the inner AbortFlag as a COM integer. The first assignment is needed because the
		/// catch path can fall through to the normal return, and C# requires the out value to be
		/// set on every such path.
		/// </summary>
		void IPMSCancel.getAbortFlag(out int pAbortFlag)
		{
			pAbortFlag=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSCancel"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.getAbortFlag"); 




				if (ICancelRef != null )  
				{
					// Booleans cross as 1 or 0: AbortFlag true gives pAbortFlag 1, and false gives
					// 0.
					pAbortFlag = (ICancelRef.AbortFlag?1:0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.getAbortFlag",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Forwards to ICancel.CancelRequest, which is separate from AbortRequest used by
		/// abortRequest. Each request has its own getter here: getCancelFlag and getAbortFlag.
		/// </summary>
		void IPMSCancel.cancelRequest()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSCancel"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.cancelRequest"); 




				if (ICancelRef != null )  
				{
					ICancelRef.CancelRequest();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.cancelRequest",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Same 1/0 mapping as getAbortFlag, read from the inner CancelFlag instead.
		/// </summary>
		void IPMSCancel.getCancelFlag(out int pCancelFlag)
		{
			pCancelFlag=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSCancel"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.getCancelFlag"); 




				if (ICancelRef != null )  
				{
					pCancelFlag = (ICancelRef.CancelFlag?1:0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.getCancelFlag",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Null unless the inner object implements IDataAttributeFactory. Each access casts again.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory  ;
			}
		}

		/// <summary>
		/// Creates an attribute object through the inner factory and returns it as the COM
		/// interface named by riid. The out pointer is zeroed first, so a failing call leaves
		/// IntPtr.Zero.
		/// </summary>
		void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
		{
			ppIDataAttribute=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSDataAttributeFactory"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSDataAttributeFactory.createDataAttribute"); 




			// Declared inside the try so that the null check, creation and return all share one
			// catch.
			object createdObject = null;  

			if (IDataAttributeFactoryRef != null ) 
			{
				// The COM side passes Tag as a signed int, while the .NET factory takes uint. The
				// cast keeps all 32 bits, so in an unchecked context a tag of -1 arrives as
				// 4294967295 and a high-bit group is preserved.
				createdObject = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type); 
			}
			else 
			{
				// Reached when the inner object lacks IDataAttributeFactory. The catch converts it
				// like any other error.
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef"); 
			}

			// ppIDataAttribute is only filled here, through the ref argument, from the created
			// object and the caller's interface id.
			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid, ref ppIDataAttribute); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSDataAttributeFactory.createDataAttribute",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Null unless the inner object implements IDataAttributeValueFactory.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory  ;
			}
		}

		/// <summary>
		/// The COM parameter order here is representation first and Tag second, the reverse of
		/// createDataAttribute. Both are passed on in the inner method's own order.
		/// </summary>
		void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
		{
			ppIDataAttributeValue=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue"); 




			object createdObject = null;  

			if (IDataAttributeValueFactoryRef != null ) 
			{
				// Same int-to-uint reinterpretation of Tag as in createDataAttribute.
				createdObject = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type); 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef"); 
			}

			// The out pointer stays IntPtr.Zero unless this call fills it.
			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid, ref ppIDataAttributeValue); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Null unless the inner object implements IDataObjectFactory.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory  ;
			}
		}

		/// <summary>
		/// Creates a data object of the named type through the inner factory and returns it as the
		/// interface chosen by riid.
		/// </summary>
		void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSDataObjectFactory"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSDataObjectFactory.createDataObject"); 




			object createdObject = null;  

			if (IDataObjectFactoryRef != null ) 
			{
				// The type string is forwarded unchanged; how it is interpreted is up to the inner
				// factory.
				createdObject = IDataObjectFactoryRef.CreateDataObject(type); 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef"); 
			}

			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid, ref ppIDataObject); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSDataObjectFactory.createDataObject",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Null unless the inner object implements IGetDataDictionary. Both dictionary methods
		/// below use it.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary  ;
			}
		}

		/// <summary>
		/// Returns the inner object's Dictionary property as the COM interface named by riid.
		/// Nothing is created here despite the local's name.
		/// </summary>
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSGetDataDictionary.getDictionary"); 




			object createdObject = null;  

			if (IGetDataDictionaryRef != null ) 
			{
				// Reads the property on each call, so repeated calls may return different objects
				// if the inner object replaces its dictionary.
				createdObject = IGetDataDictionaryRef.Dictionary; 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef"); 
			}

			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid, ref ppIDataDictionary); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSGetDataDictionary.getDictionary",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Returns the dictionary identity as three strings. The chained assignment sets all three
		/// outs to null first, as C# requires for the fall-through path after the catch.
		/// </summary>
		void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
		{
			pbstrModality = pbstrIssuer = pbstrVersion = null;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId"); 




				// Three separate property reads, each casting again. If a later read throws, the
				// earlier outs have already been set when the exception is passed on.
				if (IGetDataDictionaryRef != null )  
				{
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion; 
					pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer; 
					pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality; 
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Null unless the inner object implements IInteractive. All IPMSInteractive methods depend
		/// on it.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.IInteractive IInteractiveRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IInteractive  ;
			}
		}

		/// <summary>
		/// Reports IsWaitingForInput as 1 or 0, defaulting to 0 so the value is defined when the
		/// call fails.
		/// </summary>
		void IPMSInteractive.isWaitingForInput(out int pWaitingForInput)
		{
			pWaitingForInput=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSInteractive"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.isWaitingForInput"); 




				if (IInteractiveRef != null )  
				{
					pWaitingForInput = (IInteractiveRef.IsWaitingForInput?1:0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.isWaitingForInput",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Reads InteractiveDone as 1 or 0. setInteractiveDone below is the only way this class
		/// changes it.
		/// </summary>
		void IPMSInteractive.getInteractiveDone(out int pInteractiveDone)
		{
			pInteractiveDone=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSInteractive"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.getInteractiveDone"); 




				if (IInteractiveRef != null )  
				{
					pInteractiveDone = (IInteractiveRef.InteractiveDone?1:0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.getInteractiveDone",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Forwards to SetInteractiveDone with no arguments. The done state is kept entirely by the
		/// inner object.
		/// </summary>
		void IPMSInteractive.setInteractiveDone()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSInteractive"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.setInteractiveDone"); 




				if (IInteractiveRef != null )  
				{
					IInteractiveRef.SetInteractiveDone();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.setInteractiveDone",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Asks the inner object for data keyed by a control object. riid1 must identify the
		/// control pointer as an IPMSDataObject, and riid2 only selects the interface the result is
		/// returned as.
		/// </summary>
		void IPMSInteractive.getData(ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, out IntPtr ppDataObject)
		{
			ppDataObject=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSInteractive"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.getData"); 

				// Checked before the pointer is used, so a caller passing a different interface id
				// fails before any unwrapping happens.
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid); 
				
				// Unwraps the raw COM pointer as a CPMSDataObject into a .NET wrapper.
				object controlDataObject_as_object = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(controlDataObject, "CPMSDataObject"); 

			object createdObject = null;  

			if (IInteractiveRef != null ) 
			{
				// The `as` cast yields null when the wrapper is not an IDataObject, so the inner
				// GetData then receives null rather than this method throwing.
				createdObject = IInteractiveRef.GetData(controlDataObject_as_object as IDataObject); 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IInteractiveRef "); 
			}

			// Uses riid2, not riid1, to decide which interface the result is returned through.
			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid2, ref ppDataObject); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.getData",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Stores a value object under a control object. Both pointers must be declared as
		/// IPMSDataObject, and both ids are checked before either pointer is unwrapped.
		/// </summary>
		void IPMSInteractive.setData(ref Guid riid1, IntPtr controlDataObject, ref Guid riid2, IntPtr valueDataObject)
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSInteractive"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.setData"); 

				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid); 
				
ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid); 
				
				// Both locals start null and are filled together by the next call through ref.
				object controlDataObject_as_object = null, valueDataObject_as_object = null; 

			// Unwraps the control and value pointers in one call, each as a CPMSDataObject.
			PureDotnetWrapperFactory.GetPureDotnetWrappersFor(controlDataObject, "CPMSDataObject", ref controlDataObject_as_object, valueDataObject, "CPMSDataObject", ref valueDataObject_as_object); 
				
			if (IInteractiveRef != null ) 
			{
				// Each `as` cast can independently produce null and pass it on to SetData.
				IInteractiveRef.SetData(controlDataObject_as_object as IDataObject, valueDataObject_as_object as IDataObject); 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IInteractiveRef "); 
			}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.setData",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Null unless the inner object implements IPerformer. Every IPMSPerformer method reads it.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef 
		{
			get 
			{
				return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer  ;
			}
		}

		/// <summary>
		/// Forwards to Destroy. Event adapters attached below are not detached here; they are
		/// detached only through the event remove accessors.
		/// </summary>
		void IPMSPerformer.destroy()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.destroy"); 




				if (IPerformerRef != null )  
				{
					IPerformerRef.Destroy();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.destroy",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Forwards to EnabledMode; whether the performer is disabled is read back through
		/// isDisabled.
		/// </summary>
		void IPMSPerformer.enabledMode()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.enabledMode"); 




				if (IPerformerRef != null )  
				{
					IPerformerRef.EnabledMode();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.enabledMode",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Forwards to DisabledMode, the counterpart of enabledMode.
		/// </summary>
		void IPMSPerformer.disabledMode()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.disabledMode"); 




				if (IPerformerRef != null )  
				{
					IPerformerRef.DisabledMode();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.disabledMode",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Forwards to Resume with no state kept in this wrapper.
		/// </summary>
		void IPMSPerformer.resume()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.resume"); 




				if (IPerformerRef != null )  
				{
					IPerformerRef.Resume();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.resume",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Forwards to Start. Nothing here enforces that init or setStartValues ran first; any
		/// ordering is the inner performer's to check.
		/// </summary>
		void IPMSPerformer.start()
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.start"); 




				if (IPerformerRef != null )  
				{
					IPerformerRef.Start();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.start",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// The int-to-enum cast does no range check, so a mode of 7 becomes (PerformerRunMode)7
		/// even if the enum has no such member. Validation, if any, happens in the inner setter.
		/// </summary>
		void IPMSPerformer.setRunMode(int mode)
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.setRunMode"); 




				if (IPerformerRef != null )  
				{
					IPerformerRef.RunMode = (Public.Interfaces.Job.Performer.PerformerRunMode)mode;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.setRunMode",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Plain enum-to-int reinterpretation, so whatever value the inner RunMode holds, including
		/// one set through setRunMode, comes back unchanged.
		/// </summary>
		void IPMSPerformer.getRunMode(out int pMode)
		{
			pMode=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getRunMode"); 




				if (IPerformerRef != null )  
				{
					pMode = (int)(IPerformerRef.RunMode);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getRunMode",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Copies Completion as is, with no scaling or clamping.
		/// </summary>
		void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getCompletion"); 




				if (IPerformerRef != null )  
				{
					pCompletion = IPerformerRef.Completion;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getCompletion",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Copies Progress as is. The same int is the one setStartValues passes into the performer.
		/// </summary>
		void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getProgress"); 




				if (IPerformerRef != null )  
				{
					pProgress = IPerformerRef.Progress;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getProgress",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Reports IsHanging as 1 or 0.
		/// </summary>
		void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.isHanging"); 




				if (IPerformerRef != null )  
				{
					pFlag = (IPerformerRef.IsHanging?1:0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.isHanging",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Reports IsDisabled as 1 or 0. It reflects the inner state that enabledMode and
		/// disabledMode change.
		/// </summary>
		void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.isDisabled"); 




				if (IPerformerRef != null )  
				{
					pFlag = (IPerformerRef.IsDisabled?1:0);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.isDisabled",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Returns the inner Status enum as its underlying integer.
		/// </summary>
		void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus=0;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getStatus"); 




				if (IPerformerRef != null )  
				{
					pStatus = (int)(IPerformerRef.Status);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getStatus",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Returns the inner OutParameters object as the interface named by riid. The pointer stays
		/// IntPtr.Zero on any failure.
		/// </summary>
		void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getOutParameters"); 




			object createdObject = null;  

			if (IPerformerRef != null ) 
			{
				createdObject = IPerformerRef.OutParameters; 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IPerformerRef "); 
			}

			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid, ref ppIDataObject); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getOutParameters",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Same as getOutParameters, but reads InParameters.
		/// </summary>
		void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
		{
			ppIDataObject=System.IntPtr.Zero;

			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getInParameters"); 




			object createdObject = null;  

			if (IPerformerRef != null ) 
			{
				createdObject = IPerformerRef.InParameters; 
			}
			else 
			{
				throw new FailException(PureDotnetObject.GetType().FullName + " does not support interfaces IPerformerRef "); 
			}

			ComUtils.returnPureAsRequestedCOMInterface(createdObject, riid, ref ppIDataObject); 
			
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getInParameters",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Passes a data object, a progress value and a run mode to the inner performer in one
		/// call. The data pointer must be declared as IPMSDataObject.
		/// </summary>
		void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode)
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.setStartValues"); 

				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid); 
				
				// The pointer is unwrapped only after the interface id has passed the check.
				object pIDataObject_as_object = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject"); 

				if (IPerformerRef != null )  
				{
					// The mode gets the same unchecked enum cast as setRunMode, and progress goes
					// through unchanged.
					IPerformerRef.SetStartValues(pIDataObject_as_object as IDataObject, progress, (Public.Interfaces.Job.Performer.PerformerRunMode)mode);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.setStartValues",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

		/// <summary>
		/// Initializes the inner performer from a data object. riid must name IPMSDataObject before
		/// the pointer is unwrapped.
		/// </summary>
		void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception comConvertableException = null; 

			bool loggingEntryExit = ComUtils.EntryExitLogging("IPMSPerformer"); 

			try
			{

				if (loggingEntryExit) 
					ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.init"); 

				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid); 
				
				object pIDataObject_as_object = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject"); 

				if (IPerformerRef != null )  
				{
					// The `as` cast passes null to Init when the unwrapped wrapper is not an
					// IDataObject.
					IPerformerRef.Init(pIDataObject_as_object as IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );  
				}
			}
			catch(Exception ex) 
			{
				comConvertableException = ComUtils.ParseException(ex); 
			}
			finally
			{
				if (loggingEntryExit) 
					ComUtils.LogExit(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.init",comConvertableException); 
			}

				if (comConvertableException != null)
				throw comConvertableException; 
			

		}

	
		/// <summary>
		/// The adapter exists only while connected. performerConnected records whether its
		/// AdoptedEvent is currently subscribed to the inner PerformerChanged event.
		/// </summary>
		private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter performerNotifyAdapter;
		private bool performerConnected = false;

		/// <summary>
		/// Subscribes a new adapter to the inner event at most once; the flag stops repeated adds
		/// from subscribing again. If the inner object does not expose IPerformerEvents, nothing is
		/// created and the flag stays false.
		/// </summary>
		private void ConnectToPerformerNotify()
		{
			if(!performerConnected)
			{
				Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents inner = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;
			

				if( inner != null )
				{
					performerNotifyAdapter = new  Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter();

					inner.PerformerChanged += new Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerEventHandler( performerNotifyAdapter.AdoptedEvent );
					// Set only after a successful subscription, so the flag is true exactly when
					// the adapter is attached.
					performerConnected = true;
				}
			}
		}

		/// <summary>
		/// Detaches from the inner event only when connected and the adapter has no handlers left.
		/// Delegate.Remove returns null once the last handler is gone, and that null is what this
		/// check detects.
		/// </summary>
		private void DisconnectFromPerformerNotify()
		{
		
			if (performerConnected && (performerNotifyAdapter.ValueChangedDelegate == null))
			{

				Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents inner = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;

				

				if( inner != null )
				{
					// A new delegate for the same target and method compares equal to the one
					// added in ConnectToPerformerNotify, so -= removes that earlier subscription.
					inner.PerformerChanged -= new Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerEventHandler( performerNotifyAdapter.AdoptedEvent );
					// Dropping the adapter means the next subscriber gets a fresh one through
					// ConnectToPerformerNotify.
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Called on every remove, including when other handlers remain and nothing was
			// detached.
			GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// COM handlers are not hooked to the inner event directly; they are combined into the
		/// adapter's ValueChangedDelegate, and the adapter's single subscription relays events to
		/// them. For example, two adds connect once and combine two handlers; the first remove
		/// leaves one; the second leaves null and detaches.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged
		{
			add
			{
				ConnectToPerformerNotify();
				// Connect must come first, because it creates the adapter that this line reads.
				performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value); 
			}
			remove
			{ 
				// Removing a handler that was never added leaves the delegate unchanged, so no
				// disconnect follows.
				performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value); 
				DisconnectFromPerformerNotify(); 
			}
		}

		/// <summary>
		/// Progress counterpart of the performer adapter field and its flag, with the same
		/// lifetime: created on first connect and cleared on disconnect.
		/// </summary>
		private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		private bool progressConnected = false;

		/// <summary>
		/// Subscribes at most once to PerformerProgressChanged, and only if the inner object
		/// exposes IPerformerProgressEvents.
		/// </summary>
		private void ConnectToPerformerProgressNotify()
		{
			if(!progressConnected)
			{
				Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents inner = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;
			

				if( inner != null )
				{
					performerProgressNotifyAdapter = new  Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter();

					inner.PerformerProgressChanged += new Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerProgressEventHandler( performerProgressNotifyAdapter.AdoptedEvent );
					progressConnected = true;
				}
			}
		}

		private void DisconnectFromPerformerProgressNotify()
		{
		
			// Detaches only when connected and the progress adapter's handler list is empty after
			// Delegate.Remove.
			if (progressConnected && (performerProgressNotifyAdapter.ValueChangedDelegate == null))
			{

				Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents inner = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;

				

				if( inner != null )
				{
					// Removes by equal delegate, the same target and method as were added, then
					// clears the adapter and the flag.
					inner.PerformerProgressChanged -= new Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerProgressEventHandler( performerProgressNotifyAdapter.AdoptedEvent );
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			// Runs on every progress remove, whether or not a detach happened.
			GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// Relays inner progress events to COM subscribers through the adapter, with the same
		/// connect-then-combine and remove-then-maybe-disconnect order as onPerformerChanged.
		/// </summary>
		public event COMPerformerProgressEventHandler onPerformerProgressChanged
		{
			add
			{
				ConnectToPerformerProgressNotify();
				performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value); 
			}
			remove
			{ 
				performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value); 
				DisconnectFromPerformerProgressNotify(); 
			}
		}

		/// <summary>
		/// User-progress adapter and flag. Unlike the other two adapters, this one uses
		/// innerDelegate for the inner subscription and UserProgressDelegate for the COM handlers.
		/// </summary>
		private Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter userProgressNotifyAdapter;
		private bool userProgressConnected = false;

		/// <summary>
		/// Subscribes the adapter's innerDelegate to UserProgressChanged once, and only when the
		/// inner object exposes IUserProgressEvents.
		/// </summary>
		private void ConnectToUserProgressNotify()
		{
			if(!userProgressConnected)
			{
				Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents inner = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
			

				if( inner != null )
				{
					userProgressNotifyAdapter = new  Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter();

					inner.UserProgressChanged += new Zentevik.EvvaVex.Public.Interfaces.Job.UserProgressEventHandler( userProgressNotifyAdapter.innerDelegate );
					userProgressConnected = true;
				}
			}
		}

		private void DisconnectToUserProgressNotify()
		{
		
			// The empty check reads UserProgressDelegate, the list that the onUserProgress
			// accessors change.
			if (userProgressConnected && (userProgressNotifyAdapter.UserProgressDelegate == null))
			{

				Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents inner = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;

				

				if( inner != null )
				{
					// The delegate removed must be built from the same innerDelegate used when
					// connecting, or the inner subscription would stay in place.
					inner.UserProgressChanged -= new Zentevik.EvvaVex.Public.Interfaces.Job.UserProgressEventHandler( userProgressNotifyAdapter.innerDelegate );
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// Same lifetime rules as the other two events: the first add attaches, and the remove that
		/// empties UserProgressDelegate detaches and drops the adapter.
		/// </summary>
		public event COMUserProgressEventHandler onUserProgress
		{
			add
			{
				ConnectToUserProgressNotify();
				// Relies on ConnectToUserProgressNotify having created the adapter just before.
				userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value); 
			}
			remove
			{ 
				userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value); 
				// Runs after the handler is removed, so it sees the updated list and can detach on
				// the last removal.
				DisconnectToUserProgressNotify(); 
			}
		}



	}
}
