/*
 * Exposes a COM object whose calls are forwarded to a backing .NET object held in the base class
 * as pureInnerObject. Each COM method looks up the matching .NET interface on that object with an
 * "as" cast, runs the call or property access, converts bools and enums to ints and returned
 * objects to the interface pointer the caller asked for, and raises FailException when the object
 * lacks the interface. Every method shares one shape: optional entry logging, the work inside try,
 * conversion of any exception through ComUtils.ParseException, exit logging in finally, then a
 * rethrow. Three COM events are bridged to .NET events on the backing object through notify
 * adapters, which are subscribed on the first handler added and dropped when the last is removed.
 * The constructor resolves the backing type by name and instantiates it only when ComUtils reports
 * an external COM activation.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSCMIP.FSPPrintPerformer
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using Zentevik.EvvaVex.Public.Interfaces;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Public.Interfaces.Job;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
    using Zentevik.EvvaVex.Public.Interfaces.Log;
    using Zentevik.EvvaVex.Public.Interfaces.Services;
    using Zentevik.EvvaVex.Public.Exceptions;

    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Base.Utilities;

    /// <summary>
    /// Class implementing the COM CPMSPrintFieldServicePerformer.EVM Object as a DYNAMIC COMWrapper backed by a predefined Dotnet Type or CLSID
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6DCD8B63-1F2B-11d4-8D0E-00C04F9DE824")]
    [ProgId("CPMSPrintFieldServicePerformer.EVM")]
    [ComVisible(true)]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    //
    // The class name is generated automatically for the exact type in scope. It would need modification when attempting to use it for another type
    //
    public class CPMSPrintFieldServicePerformer: 
		ComBaseWrapper,
		IPMSDataAttributeFactory,
		IPMSDataAttributeValueFactory,
		IPMSDataObjectFactory,
		IPMSGetDataDictionary,
		IPMSPerformer,
		IPMSCancel
    {

/// <summary>
/// Adapter that receives the backing object's PerformerChanged event and holds the COM-side
/// handlers; it is created in ConnectToPerformerNotify and set back to null when the last handler
/// is removed.
/// </summary>
private PerformerNotifyAdapter performerNotifyAdapter;
/// <summary>
/// True only while performerNotifyAdapter is subscribed to the backing object, so a second add does
/// not create a second adapter or a second subscription.
/// </summary>
private bool performerConnected;
/// <summary>
/// Adapter for PerformerProgressChanged, with the same lifetime rules as performerNotifyAdapter.
/// </summary>
private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
/// <summary>
/// True only while performerProgressNotifyAdapter is subscribed to the backing object's progress
/// event.
/// </summary>
private bool progressConnected;
/// <summary>
/// Adapter for UserProgressChanged; unlike the other two, it is wired through its innerDelegate
/// member and holds handlers in UserProgressDelegate.
/// </summary>
private UserProgressNotifyAdapter userProgressNotifyAdapter;
/// <summary>
/// True only while userProgressNotifyAdapter is subscribed to the backing object's user progress
/// event.
/// </summary>
private bool userProgressConnected;

/// <summary>
/// Yields null rather than throwing when the backing object does not implement ICancel, which is
/// what each IPMSCancel method tests before forwarding; the cast is repeated on every access.
/// </summary>
private ICancel ICancelRef                 //Convenience code accessing our Dotnet Object's Interface.
{ get { return  pureInnerObject as ICancel;}}	

//Implement COMWrapper.IPMSCancel
void IPMSCancel.abortRequest ()
{
	// Holds the converted failure so the exit log can record it before the exception leaves the
	// method; it stays null on success.
	Exception exception = null;

	bool bEntryExitLogging;

	// The logging switch is looked up once per call by interface name, so entry and exit logging
	// are either both written or both skipped for this call.
	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSCancel");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.abortRequest");
		
		// A backing object without ICancel is reported to the caller as a FailException that names
		// its concrete type, not as a null dereference.
		if (ICancelRef != null)
			ICancelRef.AbortRequest();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
	}
	catch (Exception ex)
	{
		// Every exception, including the FailException above, is passed through
		// ComUtils.ParseException, and the returned exception is the one that reaches the COM
		// caller.
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		// Runs on success and failure alike, so the exit record is written with the converted
		// exception or with null.
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.abortRequest", exception);
	}
	// Rethrowing after the finally block, not inside catch, keeps the exit log ahead of the
	// exception.
	if(exception != null) throw exception;
	return;
}

void IPMSCancel.getAbortFlag (out int pAbortFlag)
{
	// The out value is set to 0 first, so it holds a defined value even when the call fails before
	// it is assigned.
	pAbortFlag = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSCancel");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.getAbortFlag");
		
		if (ICancelRef != null)
		{
			// COM receives the bool as an int: 1 when the abort flag is set, otherwise 0.
			pAbortFlag = (ICancelRef.AbortFlag)?1:0;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.getAbortFlag", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSCancel.cancelRequest ()
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSCancel");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.cancelRequest");
		
		// Forwards to CancelRequest, which is separate from AbortRequest; the two have separate
		// flags, read through getCancelFlag and getAbortFlag.
		if (ICancelRef != null)
			ICancelRef.CancelRequest();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.cancelRequest", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSCancel.getCancelFlag (out int pCancelFlag)
{
	pCancelFlag = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSCancel");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.getCancelFlag");
		
		if (ICancelRef != null)
		{
			// Same 1/0 mapping as getAbortFlag, applied to the cancel flag.
			pCancelFlag = (ICancelRef.CancelFlag)?1:0;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.getCancelFlag", exception);
	}
	if(exception != null) throw exception;
	return;
}


/// <summary>
/// Null when the backing object does not implement IDataAttributeFactory; createDataAttribute then
/// raises FailException.
/// </summary>
private IDataAttributeFactory IDataAttributeFactoryRef                 //Convenience code accessing our Dotnet Object's Interface.
{ get { return  pureInnerObject as IDataAttributeFactory;}}	

//Implement COMWrapper.IPMSDataAttributeFactory
void IPMSDataAttributeFactory.createDataAttribute (int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
{
	// The out pointer starts as IntPtr.Zero, so a failed call hands no interface back to the
	// caller.
	ppIDataAttribute = IntPtr.Zero;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSDataAttributeFactory");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSDataAttributeFactory.createDataAttribute");
		object theResult = null;
		
		if (IDataAttributeFactoryRef != null)
		{
			// The COM side passes Tag as a signed int and the .NET factory takes a uint; in the
			// default unchecked context the bits are reinterpreted, so -1 arrives as 4294967295
			// and values from 0 upward are unchanged.
			theResult = IDataAttributeFactoryRef.CreateDataAttribute(
				(uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
		// The created object is handed to ComUtils together with the caller's riid, and that
		// helper fills the out pointer; it runs inside the try, so its failures take the same
		// exception path as the factory call.
		ComUtils.returnPureAsRequestedCOMInterface(theResult, riid, ref ppIDataAttribute);
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSDataAttributeFactory.createDataAttribute", exception);
	}
	if(exception != null) throw exception;
	return;
}



/// <summary>
/// Null when the backing object does not implement IDataAttributeValueFactory.
/// </summary>
private IDataAttributeValueFactory IDataAttributeValueFactoryRef                 //Convenience code accessing our Dotnet Object's Interface.
{ get { return  pureInnerObject as IDataAttributeValueFactory;}}	

//Implement COMWrapper.IPMSDataAttributeValueFactory
void IPMSDataAttributeValueFactory.createDataAttributeValue (int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
{
	ppIDataAttributeValue = IntPtr.Zero;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSDataAttributeValueFactory");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSDataAttributeValueFactory.createDataAttributeValue");
		object theResult = null;
		
		if (IDataAttributeValueFactoryRef != null)
		{
			// The COM signature lists the representation before Tag, the reverse of
			// createDataAttribute, and the arguments are passed on in that same order; Tag gets
			// the same int-to-uint reinterpretation.
			theResult = IDataAttributeValueFactoryRef.CreateDataAttributeValue(
				dorlelioRepresentation, (uint)Tag, type);
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
		// As in createDataAttribute, the result is returned only as the interface named by riid,
		// through the ref out pointer.
		ComUtils.returnPureAsRequestedCOMInterface(theResult, riid, ref ppIDataAttributeValue);
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
	}
	if(exception != null) throw exception;
	return;
}



/// <summary>
/// Null when the backing object does not implement IDataObjectFactory.
/// </summary>
private IDataObjectFactory IDataObjectFactoryRef                 //Convenience code accessing our Dotnet Object's Interface.
{ get { return  pureInnerObject as IDataObjectFactory;}}	

//Implement COMWrapper.IPMSDataObjectFactory
void IPMSDataObjectFactory.createDataObject (string type, ref Guid riid, out IntPtr ppIDataObject)
{
	ppIDataObject = IntPtr.Zero;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSDataObjectFactory");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSDataObjectFactory.createDataObject");
		object theResult = null;
		
		if (IDataObjectFactoryRef != null)
		{
			// The type string goes to the factory unchanged; the wrapper does no check on it.
			theResult = IDataObjectFactoryRef.CreateDataObject(
				type);
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
		// Converts the new data object to the interface the caller asked for via riid.
		ComUtils.returnPureAsRequestedCOMInterface(theResult, riid, ref ppIDataObject);
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSDataObjectFactory.createDataObject", exception);
	}
	if(exception != null) throw exception;
	return;
}


/// <summary>
/// Null when the backing object does not implement IGetDataDictionary; both dictionary methods test
/// this.
/// </summary>
private IGetDataDictionary IGetDataDictionaryRef                 //Convenience code accessing our Dotnet Object's Interface.
{ get { return  pureInnerObject as IGetDataDictionary;}}	

//Implement COMWrapper.IPMSGetDataDictionary
void IPMSGetDataDictionary.getDictionary (ref Guid riid, out IntPtr ppIDataDictionary)
{
	ppIDataDictionary = IntPtr.Zero;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSGetDataDictionary");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSGetDataDictionary.getDictionary");
		object theResult = null;
		
		if (IGetDataDictionaryRef != null)
		{
			// The dictionary is read from a property, not created, and then returned as the
			// interface named by riid.
			theResult = IGetDataDictionaryRef.Dictionary;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
		ComUtils.returnPureAsRequestedCOMInterface(theResult, riid, ref ppIDataDictionary);
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSGetDataDictionary.getDictionary", exception);
	}
	if(exception != null) throw exception;
	return;
}

void  IPMSGetDataDictionary.getDataDictionaryId (out string  pbstrVersion, out string  pbstrIssuer, out string  pbstrModality)
{
	// All three strings start as null, so a failed call returns no partial text it never read.
	pbstrVersion = pbstrIssuer = pbstrModality = null;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSGetDataDictionary");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSGetDataDictionary.getDataDictionaryId");
		if (IGetDataDictionaryRef != null)
		{
			// The three properties are read in order, so if a later getter throws, the earlier out
			// values are already set even though the call reports failure.
			pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
			 pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
			 pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSGetDataDictionary.getDataDictionaryId", exception);
	}
	if(exception != null) throw exception;
	return;
}


/// <summary>
/// Null when the backing object does not implement IPerformer; every IPMSPerformer method checks
/// this before forwarding.
/// </summary>
private IPerformer IPerformerRef                 //Convenience code accessing our Dotnet Object's Interface.
{ get { return  pureInnerObject as IPerformer;}}	

//Implement COMWrapper.IPMSPerformer
void IPMSPerformer.destroy ()
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.destroy");
		
		// Forwards Destroy with no state change in this wrapper; the event adapters and flags are
		// left as they are.
		if (IPerformerRef != null)
			IPerformerRef.Destroy();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.destroy", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.enabledMode ()
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.enabledMode");
		
		// Each mode and lifecycle call forwards one-to-one to the IPerformer method of the same
		// meaning; the wrapper keeps no copy of the mode.
		if (IPerformerRef != null)
			IPerformerRef.EnabledMode();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.enabledMode", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.disabledMode ()
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.disabledMode");
		
		if (IPerformerRef != null)
			IPerformerRef.DisabledMode();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.disabledMode", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.resume ()
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.resume");
		
		if (IPerformerRef != null)
			IPerformerRef.Resume();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.resume", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.start ()
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.start");
		
		if (IPerformerRef != null)
			IPerformerRef.Start();
		else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.start", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.setRunMode (int  mode)
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.setRunMode");
		
		if (IPerformerRef != null)
		{
			// The int is cast straight to PerformerRunMode; a C# enum cast accepts any int, so a
			// value with no named member (for example 99) is passed on as is.
			IPerformerRef.RunMode = (PerformerRunMode)mode;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.setRunMode", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.getRunMode (out int  pMode)
{
	// Defaults to 0 so a failed call returns a defined mode value.
	pMode = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getRunMode");
		
		if (IPerformerRef != null)
		{
			// The enum is returned as its underlying int, the inverse of the cast in setRunMode.
			pMode = (int) IPerformerRef.RunMode;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getRunMode", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.getCompletion (out int  pCompletion)
{
	pCompletion = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getCompletion");
		
		if (IPerformerRef != null)
		{
			// Completion is passed through unchanged, with no scaling or range check in the
			// wrapper.
			pCompletion = IPerformerRef.Completion;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getCompletion", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.getProgress (out int  pProgress)
{
	pProgress = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getProgress");
		
		if (IPerformerRef != null)
		{
			// Progress is returned as the backing object reports it.
			pProgress = IPerformerRef.Progress;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getProgress", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.isHanging (out int  pFlag)
{
	pFlag = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.isHanging");
		
		if (IPerformerRef != null)
		{
			// The bool becomes 1 when the performer reports hanging, otherwise 0.
			pFlag = (IPerformerRef.IsHanging)?1:0;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.isHanging", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.isDisabled (out int  pFlag)
{
	pFlag = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.isDisabled");
		
		if (IPerformerRef != null)
		{
			// Same 1/0 mapping, for the disabled state.
			pFlag = (IPerformerRef.IsDisabled)?1:0;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.isDisabled", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.getStatus (out int  pStatus)
{
	pStatus = 0;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getStatus");
		
		if (IPerformerRef != null)
		{
			// Status is an enum on the .NET side and goes to COM as its int value.
			pStatus = (int) IPerformerRef.Status;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getStatus", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.getOutParameters (ref Guid riid, out IntPtr ppIDataObject)
{
	// The out pointer starts empty, so the caller gets no interface if the property read or the
	// conversion fails.
	ppIDataObject = IntPtr.Zero;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getOutParameters");
		object theResult = null;
		
		if (IPerformerRef != null)
		{
			// The output parameters are read from a property and converted to the riid interface
			// below.
			theResult = IPerformerRef.OutParameters;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
		ComUtils.returnPureAsRequestedCOMInterface(theResult, riid, ref ppIDataObject);
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getOutParameters", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.getInParameters (ref Guid riid, out IntPtr ppIDataObject)
{
	ppIDataObject = IntPtr.Zero;

	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getInParameters");
		object theResult = null;
		
		if (IPerformerRef != null)
		{
			// Same pattern as getOutParameters, using the input parameters property.
			theResult = IPerformerRef.InParameters;
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
		ComUtils.returnPureAsRequestedCOMInterface(theResult, riid, ref ppIDataObject);
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getInParameters", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.setStartValues (ref Guid riid, IntPtr pIDataObject, int progress, int mode)
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.setStartValues");
		// The caller's riid must match ComUtils.IPMSDataObjectGuid before the pointer is used; on
		// a mismatch the helper throws, which leaves through the normal log-and-rethrow path.
		ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
		// Wraps the raw COM pointer in a .NET object through PureDotnetWrapperFactory under the
		// "CPMSDataObject" name, so the backing performer receives a .NET object rather than an
		// IntPtr.
		object parameterCPMSDataObject = 
		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject
,"CPMSDataObject");		if (IPerformerRef != null)
		{
			// The "as" cast passes null when the wrapper is not an IDataObject; progress and the
			// int mode, cast to PerformerRunMode without a range check, are forwarded with it.
			IPerformerRef.SetStartValues(parameterCPMSDataObject as IDataObject
, progress, (PerformerRunMode)mode);
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.setStartValues", exception);
	}
	if(exception != null) throw exception;
	return;
}

void IPMSPerformer.init (ref Guid riid, IntPtr pIDataObject)
{
	Exception exception = null;

	bool bEntryExitLogging;

	bEntryExitLogging = ComUtils.EntryExitLogging( "IPMSPerformer");

	try
	{
		if (bEntryExitLogging) ComUtils.LogEntry (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.init");
		// Init applies the same riid check as setStartValues before it touches the pointer.
		ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
		object parameterCPMSDataObject = 
		PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject
,"CPMSDataObject");		if (IPerformerRef != null)
		{
			// Only the wrapped data object is forwarded; Init has no progress or mode arguments.
			IPerformerRef.Init(parameterCPMSDataObject as IDataObject
);
		}else
			throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
	}
	catch (Exception ex)
	{
		exception = ComUtils.ParseException(ex);
	}
	finally
	{
		if (bEntryExitLogging) ComUtils.LogExit (GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.init", exception);
	}
	if(exception != null) throw exception;
	return;
}

#region Events IPerformerEvents Notify adaption
/// <summary>
/// Connects to IPerformerEvents provider and creates appropriate handler.
/// </summary>
private void ConnectToPerformerNotify()
{
	// The guard makes connecting idempotent: once subscribed, later handler additions reuse the
	// same adapter.
	if(!performerConnected)
	{
		// The backing object's PerformerChanged event is reached through IPerformerEvents; if it
		// does not implement that interface, nothing is subscribed and the flag stays false.
		IPerformerEvents cookie = pureInnerObject as IPerformerEvents;
		if (cookie!=null)
		{
			performerNotifyAdapter = new PerformerNotifyAdapter();
			// The adapter's AdoptedEvent is the single subscriber on the .NET side; COM handlers
			// are stored on the adapter rather than on the backing object.
			cookie.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
			performerConnected = true;
		}
	}
}//------------------------------------------------

/// <summary>
/// Disconnects from IPerformerEvents provider and kills off the appropriate handler.
/// </summary>
private void DisconnectFromPerformerNotify()
{
	// Unsubscribing happens only when the adapter has no COM handlers left, so removing one of
	// several handlers keeps the connection open.
	if(performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
	{
		IPerformerEvents cookie = pureInnerObject as IPerformerEvents;
		if (cookie!=null)
		{
			cookie.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
			performerNotifyAdapter = null; 
			performerConnected = false;
		}
	}

	// Called on every remove, whether or not a disconnect took place.
	GarbageCollector.SuggestCleanup();
}

/// <summary>
/// Declaration of expected COM event(PerformerChanged).
/// </summary>
   public event COMPerformerEventHandler onPerformerChanged
{
	add
	{
		// Connects first so the adapter exists before the handler is combined into it; for
		// example, two adds create one adapter with one subscription and a combined delegate
		// holding both handlers.
		ConnectToPerformerNotify();
		// Delegate.Combine appends the new COM handler to the adapter's invocation list, starting
		// from null on the first add.
		performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
	}
	remove
	{
		// Delegate.Remove returns null once the last handler is gone, and that null is what lets
		// the disconnect below unsubscribe; with two handlers, the first remove leaves one and the
		// connection stays.
		performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
		// Runs after the removal so that the emptiness test sees the updated delegate.
		DisconnectFromPerformerNotify();
	}
}
#endregion	

#region Events IPerformerProgressEvents Notify adaption
/// <summary>
/// Connects to IPerformerProgressEvents provider and creates appropriate handler.
/// </summary>
private void ConnectToPerformerProgressNotify()
{
	// Same one-time connection rule as ConnectToPerformerNotify, applied to progress events.
	if(!progressConnected)
	{
		IPerformerProgressEvents cookie = pureInnerObject as IPerformerProgressEvents;
		if (cookie!=null)
		{
			performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
			// Progress notifications from the backing object enter through this adapter's
			// AdoptedEvent.
			cookie.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
			progressConnected = true;
		}
	}
}//------------------------------------------------

/// <summary>
/// Disconnects from IPerformerProgressEvents provider and kills off the appropriate handler.
/// </summary>
private void DisconnectFromPerformerProgressNotify()
{
	// Disconnects only when progressConnected is true and no progress handlers remain on the
	// adapter.
	if(progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
	{
		IPerformerProgressEvents cookie = pureInnerObject as IPerformerProgressEvents;
		if (cookie!=null)
		{
			cookie.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
			performerProgressNotifyAdapter = null; 
			progressConnected = false;
		}
	}

	// As with the performer event, this is suggested on every remove.
	GarbageCollector.SuggestCleanup();
}

/// <summary>
/// Declaration of expected COM event(PerformerProgressChanged, PerformerStatusChanged).
/// </summary>
   public event COMPerformerProgressEventHandler onPerformerProgressChanged
{
	add
	{
		ConnectToPerformerProgressNotify();
		// The first add connects and then combines the handler into the progress adapter's
		// delegate.
		performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
	}
	remove
	{
		// Removing the last progress handler leaves the delegate null, which allows the
		// disconnect.
		performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
		DisconnectFromPerformerProgressNotify();
	}
}
#endregion	

#region Events IUserProgressEvents Notify adaption
/// <summary>
/// Connects to IUserProgressEvents provider and creates appropriate handler.
/// </summary>
private void ConnectToUserProgressNotify()
{
	// Same one-time connection rule, for user progress events.
	if(!userProgressConnected)
	{
		IUserProgressEvents cookie = pureInnerObject as IUserProgressEvents;
		if (cookie!=null)
		{
			userProgressNotifyAdapter = new UserProgressNotifyAdapter();
			// This adapter is attached through its innerDelegate member, and the same member must
			// be used for -= so that the subscription is actually removed.
			cookie.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
			userProgressConnected = true;
		}
	}
}//------------------------------------------------

/// <summary>
/// Disconnects from IUserProgressEvents provider and kills off the appropriate handler.
/// </summary>
private void DisconnectToUserProgressNotify()
{
	// Tests UserProgressDelegate rather than ValueChangedDelegate; the user progress adapter
	// stores its COM handlers there.
	if(userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
	{
		IUserProgressEvents cookie = pureInnerObject as IUserProgressEvents;
		if (cookie!=null)
		{
			cookie.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
			userProgressNotifyAdapter = null; 
			userProgressConnected = false;
		}
	}

	// As with the other events, this is suggested on every remove.
	GarbageCollector.SuggestCleanup();
}

/// <summary>
/// Declaration of expected COM event(nM, nCnt).
/// </summary>
   public event COMUserProgressEventHandler onUserProgress
{
	add
	{
		ConnectToUserProgressNotify();
		// The first add connects and then combines the handler into UserProgressDelegate.
		userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
	}
	remove
	{
		// Removal before the disconnect call, so the emptiness test sees the updated list.
		userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
		DisconnectToUserProgressNotify();
	}
}
#endregion	
/// <summary>
/// Constructor that initializes the COMWrapper and preloads the DOtnet Object if needed.
/// </summary>
public CPMSPrintFieldServicePerformer()
{

            //
            //	Since the Wrapper is dynamically backed by a DOtnet Type, we need to create the instance
            //	of the object. However, we only create it when the instantiation takes place from DOtnet.
            //  For a/ any call from COM would do it auomatically, b/ when running some tests from  Nunit it can't be created
            //  because the ctor would create it out of context so other call would not find it.
            //	The limitation being that any interface of the backing DOtnet object must be automatically exposed
            //	(e.g. declare method as public so COMinterfaceGenerator exposed them). Attempting to dynamically
            //	inspect objects from our type inpecting framework hits security restrictions when decorating for COM also.
            //
try
{

    // The backing implementation is found by its full type name at run time, so renaming or moving
    // that class breaks construction of this wrapper.
    Type typeForDotnetImplementation = null;
    // The lookup runs on every construction, even when no instance is created below.
    typeForDotnetImplementation = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.FSCMIP.FSPPrintPerformer.FSPPrintPerformer");
    // An instance is created and stored in PureDotnetObject only when ComUtils reports an external
    // COM activation; otherwise the constructor leaves the backing object unset.
    if(ComUtils.callContextIsExternalCOMActivation())
        PureDotnetObject = Activator.CreateInstance(typeForDotnetImplementation);
}
catch (Exception ex)
{
    // Any failure in lookup or creation is logged by ComUtils.LogUnexpectedError, and the
    // exception it returns is thrown, so construction fails rather than producing a wrapper with
    // no backing object.
    throw ComUtils.LogUnexpectedError(ex, true);
}
}//------------------------------------------------


#region COM Registration Function

		/// <summary>
		/// This function is called during regsvcs.exe. Only when this class is exposed as COM it will register
        /// and unregister the custom registration.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// The first GUID string equals this class's Guid attribute, so the two must be changed
			// together; true selects registration, and the same helper is used for both
			// directions.
			CustomRegistration.ComRegisterFunction(true, "{6DCD8B63-1F2B-11d4-8D0E-00C04F9DE824}", "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}", "Field Print application");
		}//------------------------------------------------

		/// <summary>
		/// This function is called during regsvcs.exe. Only when this class is exposed as COM it will register
        /// and unregister the custom registration.
		/// </summary>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Identical arguments to registration except for false, which makes the same helper
			// undo the custom registration.
			CustomRegistration.ComRegisterFunction(false, "{6DCD8B63-1F2B-11d4-8D0E-00C04F9DE824}", "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}", "Field Print application");
		}//------------------------------------------------

#endregion COM Registration Function
    }//--End Class
}//-- end namespace
