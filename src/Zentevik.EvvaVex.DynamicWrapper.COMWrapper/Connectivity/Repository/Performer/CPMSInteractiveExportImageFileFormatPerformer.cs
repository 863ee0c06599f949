/*
 * Exposes a .NET performer object to COM clients. Each explicit IPMS method casts the inner object
 * to the matching .NET interface and forwards the call. Booleans come back as 0 or 1, enums as
 * ints, and returned objects as a raw pointer to whatever COM interface the caller names. Every
 * method has the same shape: set out parameters to defaults, log entry if logging is on for that
 * interface, convert any exception with ComUtils.ParseException, log exit with that exception,
 * then rethrow it. Three COM events are bridged by adapters that subscribe to the inner object's
 * .NET events when the first handler is added and unsubscribe once the last handler is removed.
 * The constructor creates the inner object from a type name, and only when the call context is an
 * external COM activation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
/// <summary>
/// Lists the three COM event interfaces this class raises. They are given as assembly-qualified
/// names separated by null characters, which is the form the attribute's string constructor takes.
/// COM interop wires each method of these source interfaces to the class event with the same name,
/// so the events at the end of the class are what connected sinks receive.
/// </summary>
[ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	
[ComVisible(true)]
	
[ClassInterface(ClassInterfaceType.None)]
	
[Guid("4C46BFE5-1346-11d7-B72E-0002A58F4CF9")]
	
[ProgId("CPMSInteractiveExportImageFileFormatPerformer.EVM")]
	public class CPMSInteractiveExportImageFileFormatPerformer :
		ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSInteractive, IPMSPerformer
	{
					/// <summary>
					/// Casts the inner object again on every access rather than caching it. A null
					/// result means the inner object lacks ICancel, and each IPMSCancel method
					/// below turns that into a FailException naming the inner type.
					/// </summary>
					private ICancel ICancelRef
					{
						get
						{
							return this.pureInnerObject as ICancel;
						}
					}
					/// <summary>
					/// Forwards an abort request. The exception is caught inside the try and held
					/// in e so that the finally block can pass it to LogExit. It is thrown only
					/// after the exit entry has been written, so a failing call is still logged as
					/// exited.
					/// </summary>
					void IPMSCancel.abortRequest()
					{
					Exception e = null;
					// Read once per call and kept in a local, so the entry and exit log lines for
					// one call are either both written or both skipped.
					bool logging = ComUtils.EntryExitLogging("IPMSCancel");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
					    }

					    if (ICancelRef != null)
					    {
					        ICancelRef.AbortRequest();
					    }
					    else
					    {                   
					        // Thrown inside the try on purpose. The missing-interface case then
					        // goes through ParseException and exit logging just like a failure
					        // inside the inner object.
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
					    }
					}
					catch (Exception ex)
					{
					   // Catches every exception, whether from the inner call or from the
					   // FailException above. Callers receive whatever ParseException returns, not
					   // the original exception object.
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", e);
					    }
					}

					// Runs after the finally block, so exit logging is finished before the
					// converted exception leaves the method.
					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// The abort flag crosses COM as an int: true becomes 1 and false becomes 0.
					/// </summary>
					void IPMSCancel.getAbortFlag([Out] out int pAbortFlag)
					{
					    // C# requires an out value to be assigned before the method can return or
					    // throw. A caller whose call fails therefore sees 0 alongside the error.
					    pAbortFlag = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSCancel");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
					    }

					    if (ICancelRef != null)
					    {
					        pAbortFlag = (ICancelRef.AbortFlag ? 1 : 0);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Forwards a cancel request to the inner object. It is a separate operation
					/// from abortRequest and has its own flag, read by getCancelFlag.
					/// </summary>
					void IPMSCancel.cancelRequest()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSCancel");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
					    }

					    if (ICancelRef != null)
					    {
					        ICancelRef.CancelRequest();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Reports the inner object's cancel flag as 1 for true and 0 for false. The
					/// default of 0 is kept if the call fails.
					/// </summary>
					void IPMSCancel.getCancelFlag([Out] out int pCancelFlag)
					{
					    pCancelFlag = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSCancel");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
					    }

					    if (ICancelRef != null)
					    {
					        pCancelFlag = (ICancelRef.CancelFlag ? 1 : 0);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Same per-access cast as ICancelRef, here for the attribute factory. Null
					/// sends createDataAttribute into its FailException branch.
					/// </summary>
					private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory	IDataAttributeFactoryRef
					{
						get
						{
							return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
						}
					}
					/// <summary>
					/// Creates a data attribute through the inner factory. It returns the attribute
					/// as a raw pointer to the COM interface identified by riid rather than as a
					/// .NET object.
					/// </summary>
					void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, System.String type, ref Guid riid, [Out] out IntPtr ppIDataAttribute)
					{
						// Starts as a zero pointer. The caller receives zero if anything throws
						// before the result is written.
						ppIDataAttribute = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
					    }
					    object result = null;

					    if (IDataAttributeFactoryRef != null)
					    {
					        // Tag arrives as a COM int and is cast to uint. In the default
					        // unchecked context the bits are reinterpreted rather than
					        // range-checked. For example, -2147483648 becomes 2147483648 and -1
					        // becomes 4294967295, so a full 32-bit tag survives the trip.
					        result = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
					    }
					    // Hands the .NET result back as the interface named by riid, writing the
					    // pointer through the ref parameter. It is called inside the try, so a
					    // failure here is logged and rethrown like any other.
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttribute);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Per-access cast to the attribute-value factory. Null means
					/// createDataAttributeValue fails with a FailException.
					/// </summary>
					private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory	IDataAttributeValueFactoryRef
					{
						get
						{
							return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
						}
					}
					/// <summary>
					/// The parameter order here is representation first, then Tag, which is the
					/// reverse of createDataAttribute. Each is forwarded to the inner factory in
					/// the same order it arrives.
					/// </summary>
					void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, System.String type, ref Guid riid, [Out] out IntPtr ppIDataAttributeValue)
					{
						ppIDataAttributeValue = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
					    }
					    object result = null;

					    if (IDataAttributeValueFactoryRef != null)
					    {
					        // Same unchecked int-to-uint cast of Tag as in createDataAttribute.
					        // The type string is passed on unchanged.
					        result = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
					    }
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttributeValue);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Per-access cast to the data-object factory used by createDataObject.
					/// </summary>
					private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory	IDataObjectFactoryRef
					{
						get
						{
							return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
						}
					}
					/// <summary>
					/// Creates a data object of the named type through the inner factory. It
					/// returns the object as the COM interface given by riid.
					/// </summary>
					void IPMSDataObjectFactory.createDataObject(System.String type, ref Guid riid, [Out] out IntPtr ppIDataObject)
					{
						ppIDataObject = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
					    }
					    object result = null;

					    if (IDataObjectFactoryRef != null)
					    {
					        // The type string goes to the inner factory unchanged, and any
					        // validation of it happens there.
					        result = IDataObjectFactoryRef.CreateDataObject(type);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
					    }
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Per-access cast shared by both IPMSGetDataDictionary methods below.
					/// </summary>
					private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary	IGetDataDictionaryRef
					{
						get
						{
							return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
						}
					}
					/// <summary>
					/// Returns the inner object's dictionary as the COM interface named by riid.
					/// </summary>
					void IPMSGetDataDictionary.getDictionary(ref Guid riid, [Out] out IntPtr ppIDataDictionary)
					{
						ppIDataDictionary = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
					    }
					    object result = null;

					    if (IGetDataDictionaryRef != null)
					    {
					        // A property read rather than a method call. Whatever the property
					        // returns, null included, is what gets passed on for conversion.
					        result = IGetDataDictionaryRef.Dictionary;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
					    }
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataDictionary);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Returns the three parts of the dictionary id as separate strings.
					/// </summary>
					void IPMSGetDataDictionary.getDataDictionaryId([Out] out System.String pbstrVersion, [Out] out System.String pbstrIssuer, [Out] out System.String pbstrModality)
					{
					    // All three out strings start as null. A caller that gets an error sees
					    // null for any part not yet read.
					    pbstrModality = pbstrIssuer = pbstrVersion = null;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
					    }

					    if (IGetDataDictionaryRef != null)
					    {
					        // The three properties are read in order: version, issuer, modality.
					        // If a later read throws, the earlier values have already been
					        // assigned to the out parameters before the exception propagates.
					        pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
					        pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
					        pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Per-access cast used by the five IPMSInteractive methods below.
					/// </summary>
					private Zentevik.EvvaVex.Public.Interfaces.Job.IInteractive	IInteractiveRef
					{
						get
						{
							return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IInteractive;
						}
					}
					/// <summary>
					/// Reports whether the inner object is waiting for input, as 1 or 0.
					/// </summary>
					void IPMSInteractive.isWaitingForInput([Out] out int pWaitingForInput)
					{
					    pWaitingForInput = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSInteractive");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.isWaitingForInput");
					    }

					    if (IInteractiveRef != null)
					    {
					        pWaitingForInput = (IInteractiveRef.IsWaitingForInput ? 1 : 0);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.isWaitingForInput", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Reports the interactive-done state as 1 or 0. setInteractiveDone is the
					/// method that changes it from the COM side.
					/// </summary>
					void IPMSInteractive.getInteractiveDone([Out] out int pInteractiveDone)
					{
					    pInteractiveDone = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSInteractive");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getInteractiveDone");
					    }

					    if (IInteractiveRef != null)
					    {
					        pInteractiveDone = (IInteractiveRef.InteractiveDone ? 1 : 0);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getInteractiveDone", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Tells the inner object that interaction is finished. It takes no arguments
					/// and returns nothing; any state change happens inside the inner object.
					/// </summary>
					void IPMSInteractive.setInteractiveDone()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSInteractive");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setInteractiveDone");
					    }

					    if (IInteractiveRef != null)
					    {
					        IInteractiveRef.SetInteractiveDone();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setInteractiveDone", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// riid1 identifies the interface of the incoming control pointer, and riid2
					/// identifies the interface the caller wants back. The two are handled
					/// separately.
					/// </summary>
					void IPMSInteractive.getData(ref Guid riid1, System.IntPtr controlDataObject, ref Guid riid2, [Out] out IntPtr ppDataObject)
					{
						ppDataObject = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSInteractive");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getData");
					    }

					    // The incoming pointer's interface id must match the data-object id before
					    // the pointer is wrapped. If it does not, the exception is handled by the
					    // catch below.
					    ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
					    // Turns the raw COM pointer into a .NET wrapper object, asking for the
					    // data-object wrapper kind.
					    object pureControlDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(controlDataObject, "CPMSDataObject");
					    object result = null;

					    if (IInteractiveRef != null)
					    {
					        // The `as` cast yields null if the wrapper does not implement
					        // IDataObject. In that case the inner object receives null rather than
					        // the cast throwing.
					        result = IInteractiveRef.GetData(pureControlDataObject as IDataObject);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
					    }
					    // The result is returned as the interface named by riid2, not riid1.
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid2, ref ppDataObject);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getData", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Passes a control object and a value object to the inner object. Both arrive
					/// as raw COM pointers.
					/// </summary>
					void IPMSInteractive.setData(ref Guid riid1, System.IntPtr controlDataObject, ref Guid riid2, System.IntPtr valueDataObject)
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSInteractive");
					// Declared before the try because they are filled by reference in a single
					// factory call below.
					object pureControlDataObject = null, pureValueDataObject = null;
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setData");
					    }

					    // Both pointers must carry the data-object interface id. Each check runs
					    // before any wrapping, so a mismatch on either one stops the call.
					    ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
					    ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
					    // Wraps both pointers in one call, writing each wrapper into its own ref
					    // variable.
					    PureDotnetWrapperFactory.GetPureDotnetWrappersFor(controlDataObject, "CPMSDataObject", ref pureControlDataObject, valueDataObject, "CPMSDataObject", ref pureValueDataObject);

					    if (IInteractiveRef != null)
					    {
					        // Each wrapper goes through its own `as` cast, so either one can
					        // arrive as null if it is not an IDataObject.
					        IInteractiveRef.SetData(pureControlDataObject as IDataObject,pureValueDataObject as IDataObject);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setData", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Per-access cast used by every IPMSPerformer method from destroy through
					/// init.
					/// </summary>
					private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer	IPerformerRef
					{
						get
						{
							return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;
						}
					}
					/// <summary>
					/// Forwards destroy to the inner object. The wrapper itself stays alive and
					/// keeps its event adapters.
					/// </summary>
					void IPMSPerformer.destroy()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
					    }

					    if (IPerformerRef != null)
					    {
					        IPerformerRef.Destroy();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Forwards the switch to enabled mode. isDisabled below reads the inner
					/// object's resulting state.
					/// </summary>
					void IPMSPerformer.enabledMode()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
					    }

					    if (IPerformerRef != null)
					    {
					        IPerformerRef.EnabledMode();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Forwards the switch to disabled mode. It is the counterpart of enabledMode,
					/// and its effect shows in isDisabled.
					/// </summary>
					void IPMSPerformer.disabledMode()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
					    }

					    if (IPerformerRef != null)
					    {
					        IPerformerRef.DisabledMode();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Forwards resume to the inner object. Any rules about when resume is valid
					/// are enforced there.
					/// </summary>
					void IPMSPerformer.resume()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
					    }

					    if (IPerformerRef != null)
					    {
					        IPerformerRef.Resume();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Forwards start to the inner object. setStartValues and init, further down,
					/// are the methods that pass data in before or around this call.
					/// </summary>
					void IPMSPerformer.start()
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
					    }

					    if (IPerformerRef != null)
					    {
					        IPerformerRef.Start();
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Sets the run mode from a COM int.
					/// </summary>
					void IPMSPerformer.setRunMode(int mode)
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
					    }

					    if (IPerformerRef != null)
					    {
					        // Casting an int to an enum does not validate it. A number outside
					        // PerformerRunMode's defined values reaches the inner object
					        // unchanged.
					        IPerformerRef.RunMode = (PerformerRunMode) mode;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Returns the run mode as its underlying int value. It mirrors setRunMode.
					/// </summary>
					void IPMSPerformer.getRunMode([Out] out int pMode)
					{
					    pMode = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
					    }

					    if (IPerformerRef != null)
					    {
					        // The inverse of the cast in setRunMode, so a value set through COM
					        // reads back as the same int.
					        pMode = (int)(IPerformerRef.RunMode);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Passes the inner object's completion value through as is. No range is
					/// enforced here.
					/// </summary>
					void IPMSPerformer.getCompletion([Out] out int pCompletion)
					{
					    pCompletion = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
					    }

					    if (IPerformerRef != null)
					    {
					        pCompletion = IPerformerRef.Completion;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Passes progress through unchanged, with the same default of 0 on failure as
					/// getCompletion.
					/// </summary>
					void IPMSPerformer.getProgress([Out] out int pProgress)
					{
					    pProgress = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
					    }

					    if (IPerformerRef != null)
					    {
					        pProgress = IPerformerRef.Progress;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Reports the inner object's hanging state as 1 or 0.
					/// </summary>
					void IPMSPerformer.isHanging([Out] out int pFlag)
					{
					    pFlag = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
					    }

					    if (IPerformerRef != null)
					    {
					        pFlag = (IPerformerRef.IsHanging ? 1 : 0);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Reports the disabled state as 1 or 0. It reflects calls to enabledMode and
					/// disabledMode as handled by the inner object.
					/// </summary>
					void IPMSPerformer.isDisabled([Out] out int pFlag)
					{
					    pFlag = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
					    }

					    if (IPerformerRef != null)
					    {
					        pFlag = (IPerformerRef.IsDisabled ? 1 : 0);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Converts the inner status enum to its int value for COM.
					/// </summary>
					void IPMSPerformer.getStatus([Out] out int pStatus)
					{
					    pStatus = 0;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
					    }

					    if (IPerformerRef != null)
					    {
					        pStatus = (int)IPerformerRef.Status;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Returns the inner object's out-parameter data object as the COM interface
					/// named by riid.
					/// </summary>
					void IPMSPerformer.getOutParameters(ref Guid riid, [Out] out IntPtr ppIDataObject)
					{
						ppIDataObject = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
					    }
					    object result = null;

					    if (IPerformerRef != null)
					    {
					        result = IPerformerRef.OutParameters;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Same as getOutParameters but for the in-parameter data object.
					/// </summary>
					void IPMSPerformer.getInParameters(ref Guid riid, [Out] out IntPtr ppIDataObject)
					{
						ppIDataObject = IntPtr.Zero;
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
					    }
					    object result = null;

					    if (IPerformerRef != null)
					    {
					        result = IPerformerRef.InParameters;
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					    ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);

					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Passes a data object, a progress value and a run mode to the inner object in
					/// one call.
					/// </summary>
					void IPMSPerformer.setStartValues(ref Guid riid, System.IntPtr pIDataObject, int progress, int mode)
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
					    }

					    // riid must be the data-object interface id before the pointer is wrapped,
					    // as in init and getData.
					    ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
					    object purePIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

					    if (IPerformerRef != null)
					    {
					        // mode goes through the same unchecked enum cast as setRunMode.
					        // progress is passed on as is.
					        IPerformerRef.SetStartValues(purePIDataObject as IDataObject, progress, (PerformerRunMode)mode);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
					/// <summary>
					/// Initialises the inner object with a data object supplied as a COM pointer.
					/// </summary>
					void IPMSPerformer.init(ref Guid riid, System.IntPtr pIDataObject)
					{
					Exception e = null;
					bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
					try
					{
					    
					    if (logging)
					    {
					        ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
					    }

					    ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
					    object purePIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

					    if (IPerformerRef != null)
					    {
					        // If the wrapper is not an IDataObject, the `as` cast makes Init
					        // receive null.
					        IPerformerRef.Init(purePIDataObject as IDataObject);
					    }
					    else
					    {                   
					        throw new Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
					    }
					}
					catch (Exception ex)
					{
					   e = ComUtils.ParseException(ex);
					}
					finally
					{
					    if (logging)
					    {
					        
					        ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", e);
					    }
					}

					if (e != null)
					{
					    throw e;
					}
					}
		/// <summary>
		/// Exists only while the inner object's PerformerChanged event is subscribed. It holds the
		/// COM handlers added through onPerformerChanged.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter;
		/// <summary>
		/// Set true only after a successful subscription, so ConnectToPerformerNotify subscribes at
		/// most once per connection.
		/// </summary>
		private bool performerConnected;
		
		/// <summary>
		/// Subscribes to the inner object's PerformerChanged event the first time a COM handler is
		/// added. Nothing is subscribed if the inner object does not implement IPerformerEvents.
		/// </summary>
		private void ConnectToPerformerNotify()
		{
		    if (!performerConnected)
		    {
		        IPerformerEvents source = pureInnerObject as IPerformerEvents;

		        if (source != null)
		        {
		            performerNotifyAdapter = new PerformerNotifyAdapter();
		            // The adapter's AdoptedEvent becomes the single .NET subscriber. COM handlers
		            // are collected on the adapter instead of being subscribed to the inner object
		            // one by one.
		            source.PerformerChanged += new PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
		            performerConnected = true;
		        }
		    }
		}
		/// <summary>
		/// Unsubscribes only when the adapter holds no COM handlers any more. For example, with two
		/// sinks added, removing the first leaves one delegate and the connection stays; removing
		/// the second leaves null and the connection is torn down.
		/// </summary>
		private void DisconnectFromPerformerNotify()
		{
		    if (performerConnected)
		    {
		        if (performerNotifyAdapter.ValueChangedDelegate == null)
		        {
		            IPerformerEvents source = pureInnerObject as IPerformerEvents;

		            if (source != null)
		            {
		                // Unsubscribing with a new delegate instance works because delegates
		                // compare equal when both their target and method match.
		                source.PerformerChanged -= new PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
		                performerNotifyAdapter = null;
		                performerConnected = false;
		            }
		        }
		    }
		    // Runs on every call, including calls where the connection is kept.
		    GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// COM-facing event. Handlers are stored on the adapter, not in a field of this class.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged
		{
		    add
		    {
		        ConnectToPerformerNotify();
		        // Connect runs first so the adapter exists before the handler is combined into its
		        // delegate list.
		        performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
		    }
		    remove
		    {
		        // The handler is removed before Disconnect runs, so Disconnect sees a null list
		        // after the last handler has gone.
		        performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler) Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
		        DisconnectFromPerformerNotify();
		    }
		}
		/// <summary>
		/// Same lifecycle as performerNotifyAdapter, but for the inner object's
		/// PerformerProgressChanged event.
		/// </summary>
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		private bool progressConnected;
		
		/// <summary>
		/// Subscribes once to PerformerProgressChanged when the inner object implements
		/// IPerformerProgressEvents.
		/// </summary>
		private void ConnectToPerformerProgressNotify()
		{
		    if (!progressConnected)
		    {
		        IPerformerProgressEvents source = pureInnerObject as IPerformerProgressEvents;

		        if (source != null)
		        {
		            performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
		            source.PerformerProgressChanged += new PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
		            progressConnected = true;
		        }
		    }
		}
		/// <summary>
		/// Unsubscribes and drops the adapter only after its last COM handler has been removed.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify()
		{
		    if (progressConnected)
		    {
		        if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
		        {
		            IPerformerProgressEvents source = pureInnerObject as IPerformerProgressEvents;

		            if (source != null)
		            {
		                source.PerformerProgressChanged -= new PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
		                performerProgressNotifyAdapter = null;
		                progressConnected = false;
		            }
		        }
		    }
		    GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// COM-facing progress event. Add connects before combining the handler, and remove removes
		/// the handler before attempting to disconnect.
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
		        performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler) Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
		        DisconnectFromPerformerProgressNotify();
		    }
		}
		/// <summary>
		/// Same pattern for user progress. This adapter exposes innerDelegate and
		/// UserProgressDelegate in place of AdoptedEvent and ValueChangedDelegate.
		/// </summary>
		private UserProgressNotifyAdapter userProgressNotifyAdapter;
		private bool userProgressConnected;
		
		/// <summary>
		/// Subscribes once to UserProgressChanged when the inner object implements
		/// IUserProgressEvents.
		/// </summary>
		private void ConnectToUserProgressNotify()
		{
		    if (!userProgressConnected)
		    {
					IUserProgressEvents source = pureInnerObject as IUserProgressEvents;

		        if (source != null)
		        {
		            userProgressNotifyAdapter = new UserProgressNotifyAdapter();
		            // innerDelegate is the adapter member subscribed to the inner event. COM
		            // handlers live in UserProgressDelegate.
		            source.UserProgressChanged += new UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
		            userProgressConnected = true;
		        }
		    }
		}
		/// <summary>
		/// Tears down the user-progress subscription only once UserProgressDelegate is null again.
		/// </summary>
		private void DisconnectToUserProgressNotify()
		{
		    if (userProgressConnected)
		    {
		        if (userProgressNotifyAdapter.UserProgressDelegate == null)
		        {
		            IUserProgressEvents source = pureInnerObject as IUserProgressEvents;

		            if (source != null)
		            {
		                source.UserProgressChanged -= new UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
		                userProgressNotifyAdapter = null;
		                userProgressConnected = false;
		            }
		        }
		    }
		    GarbageCollector.SuggestCleanup();
		}

		/// <summary>
		/// COM-facing user-progress event, in the same add and remove order as the two events
		/// above.
		/// </summary>
		public event COMUserProgressEventHandler onUserProgress
		{
		    add
		    {
		        ConnectToUserProgressNotify();
		        userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
		    }
		    remove
		    {
		        userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler) Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
		        DisconnectToUserProgressNotify();
		    }
		}

		
		
    /// <summary>
    /// Resolves the inner implementation type by its full name instead of referencing it directly.
    /// </summary>
    public CPMSInteractiveExportImageFileFormatPerformer() 
    {
        try
        {
            Type type = null;
            // The type is looked up by string. A wrong name surfaces here as an error, not at
            // compile time.
            type = Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformerInteractive");

            // The inner object is created only for external COM activation. In any other call
            // context this constructor leaves PureDotnetObject unset.
            if (ComUtils.callContextIsExternalCOMActivation())
            {
                PureDotnetObject = Activator.CreateInstance(type);
            }
        }
        catch (Exception ex)
        {
            // Any failure is passed to LogUnexpectedError with true, and whatever it returns is
            // what the constructor throws.
            throw ComUtils.LogUnexpectedError(ex, true);
        }
    }
		
		/// <summary>
		/// Called by COM registration tooling for this type. It delegates to CustomRegistration
		/// with true to register.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
		    // The first GUID is this class's own class id from the Guid attribute. The other GUID
		    // and the text are passed through as they stand.
		    CustomRegistration.ComRegisterFunction(true, "{4C46BFE5-1346-11d7-B72E-0002A58F4CF9}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}",
		        "DICOMMedia application");
		}
		
		/// <summary>
		/// Called on unregistration. It uses the same CustomRegistration entry point with false.
		/// </summary>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
		    // Must pass the same class id and values as COMRegisterFunction, so that
		    // unregistration removes exactly what registration added.
		    CustomRegistration.ComRegisterFunction(false,"{4C46BFE5-1346-11d7-B72E-0002A58F4CF9}","{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}","DICOMMedia application");
		}
	}
}
