/*
 * Exposes a .NET data repository to COM clients through six IPMS interfaces, each of which
 * forwards to the matching .NET interface on the wrapped inner object. Every COM method follows
 * the same pattern: optional entry log, cast the inner object, forward the call with its arguments
 * converted, capture any exception, write the exit log in finally, then throw the captured
 * exception. Results that are objects are handed back through an out pointer for the interface id
 * the caller asked for. The constructor creates the inner object from a type resolved by name, but
 * only when COM activates the class from outside. The static functions add and remove the COM
 * registration.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Database.Generic.Repository
{

  [GuidAttribute("40865929-A757-4bc1-A3E6-4071BE82B935")]
  [ProgId("CPMSDbFlexibleDataRepository.DB.EVM")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  public class CPMSDbFlexibleDataRepositoryDB : ComBaseWrapper, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSDataRepository, IPMSGetDataDictionary, IPMSVerifyUsability {

    /// <summary>
    /// Evaluated on every access, so it always reflects the current inner object; the as cast
    /// yields null when that object lacks IDataAttributeFactory, which sends the caller to the
    /// FailException branch.
    /// </summary>
    private IDataAttributeFactory IDataAttributeFactoryRef { get {return pureInnerObject as IDataAttributeFactory; } }
    void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute) {
      // The out pointer is zeroed first, so it stays zero if the factory or the conversion fails
      // before it is filled.
      ppIDataAttribute = IntPtr.Zero;
      Exception exception = null;
      // The flag is read once per call so that the entry and exit log lines are either both
      // written or both skipped.
      bool trace = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataAttributeFactory.createDataAttribute");
        object returnValue = null;
        if (IDataAttributeFactoryRef != null)
        {
          // Tag is cast from the signed COM int to uint; in the default unchecked context a Tag of
          // -1 would arrive as 4294967295.
          returnValue = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
        }
        // Converts the pure .NET result into a pointer for the interface named by riid and writes
        // it into the out parameter.
        ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttribute);
      }
      catch (Exception e) {
        // The exception is stored instead of rethrown here so that LogExit in the finally block
        // can record it before it leaves the method.
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataAttributeFactory.createDataAttribute",exception);
      }
      // Thrown only after the finally block, so the exit log is written before the caller sees the
      // failure.
      if (exception != null) {
        throw exception;
      }
    }

    private IDataAttributeValueFactory IDataAttributeValueFactoryRef { get {return pureInnerObject as IDataAttributeValueFactory; } }
    void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue) {
      ppIDataAttributeValue = IntPtr.Zero;
      Exception exception = null;
      bool trace = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue");
        object returnValue = null;
        if (IDataAttributeValueFactoryRef != null)
        {
          // Argument order differs from the COM signature: the representation comes first and Tag
          // second, and Tag is again cast to uint.
          returnValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttributeValue);
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    /// <summary>
    /// Null when the inner object does not implement IDataObjectFactory.
    /// </summary>
    private IDataObjectFactory IDataObjectFactoryRef { get {return pureInnerObject as IDataObjectFactory; } }
    void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject) {
      ppIDataObject = IntPtr.Zero;
      Exception exception = null;
      bool trace = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataObjectFactory.createDataObject");
        object returnValue = null;
        if (IDataObjectFactoryRef != null)
        {
          // Only the type string is forwarded; the caller chooses the returned interface through
          // riid.
          returnValue = IDataObjectFactoryRef.CreateDataObject(type);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataObjectFactory.createDataObject",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    /// <summary>
    /// IDataRepositoryRef is shared by connectToRepository and init, so both fail in the same way
    /// if the inner object lacks IDataRepository.
    /// </summary>
    private IDataRepository IDataRepositoryRef { get {return pureInnerObject as IDataRepository; } }
    void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection) {
      ppIDataRepositoryConnection = IntPtr.Zero;
      Exception exception = null;
      bool trace = ComUtils.EntryExitLogging("IPMSDataRepository");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataRepository.connectToRepository");
        object returnValue = null;
        if (IDataRepositoryRef != null)
        {
          // The connection object comes from the inner repository and is returned as whatever
          // interface riid names.
          returnValue = IDataRepositoryRef.ConnectToRepository();
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataRepositoryConnection);
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataRepository.connectToRepository",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject) {
      Exception exception = null;
      bool trace = ComUtils.EntryExitLogging("IPMSDataRepository");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataRepository.init");
        // The interface id is checked before the incoming pointer is wrapped, so riid must be the
        // data object interface id.
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
        // Wraps the raw COM pointer in a pure .NET wrapper. The as cast in the next step passes
        // null to Init if that wrapper is not an IDataObject.
        object IDataObject_PureRef = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
        if (IDataRepositoryRef != null)
        {
          IDataRepositoryRef.Init(IDataObject_PureRef as IDataObject);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
        }
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSDataRepository.init",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    private IGetDataDictionary IGetDataDictionaryRef { get {return pureInnerObject as IGetDataDictionary; } }
    void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary) {
      ppIDataDictionary = IntPtr.Zero;
      Exception exception = null;
      bool trace = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSGetDataDictionary.getDictionary");
        object returnValue = null;
        if (IGetDataDictionaryRef != null)
        {
          // The dictionary is read from a property rather than a method, then converted to the
          // requested COM interface.
          returnValue = IGetDataDictionaryRef.Dictionary;
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataDictionary);
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSGetDataDictionary.getDictionary",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality) {
      // All three strings start as null so each has a defined value whatever happens.
      pbstrVersion = pbstrIssuer = pbstrModality = null;
      Exception exception = null;
      bool trace = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId");
        if (IGetDataDictionaryRef != null)
        {
          // The three properties are read in order: version, issuer, modality. If one getter
          // throws, the method reports the failure.
          pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
          pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
          pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
        }
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    private IVerifyUsability IVerifyUsabilityRef { get {return pureInnerObject as IVerifyUsability; } }
    void IPMSVerifyUsability.verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText) {
      pStatusText = null;
      pStatusCode = 0;
      pUsableResult = 0;
      Exception exception = null;
      // Logging for this method is switched by the IPMSVerifyUsability name, separately from the
      // other interfaces.
      bool trace = ComUtils.EntryExitLogging("IPMSVerifyUsability");
      try {
        if (trace) ComUtils.LogEntry(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSVerifyUsability.verifyUsability");
        // These locals bridge type differences: the .NET call returns a bool and a uint status,
        // while the COM signature uses ints.
        uint statusCode = 0;
        bool result = false;
        if (IVerifyUsabilityRef != null)
        {
          // pStatusText is passed straight through as an out argument, so the inner object sets
          // the text directly.
          result = IVerifyUsabilityRef.VerifyUsability(out statusCode, out pStatusText);
        }
        else
        {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
        }
        // The boolean maps to 1 for usable and 0 for not usable.
        pUsableResult = result ? 1 : 0;
        // The uint status is cast to int; in the default unchecked context 2147483648 would become
        // -2147483648.
        pStatusCode = (int)statusCode;
      }
      catch (Exception e) {
        exception = ComUtils.ParseException(e);
      }
      finally {
        if (trace) ComUtils.LogExit(this.GetType().Assembly.FullName,this.GetType().Name,"IPMSVerifyUsability.verifyUsability",exception);
      }
      if (exception != null) {
        throw exception;
      }
    }

    /// <summary>
    /// Default ctor
    /// </summary>
    public CPMSDbFlexibleDataRepositoryDB() : base() {
      try
      {
        Type t = null;
        // The repository type is looked up by its full name at run time instead of being
        // referenced directly.
        t = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Database.Generic.Repository.BaseDbDataRepository");
        // The inner object is created only for external COM activation. For other activations
        // PureDotnetObject is left as the base constructor set it.
        if (ComUtils.callContextIsExternalCOMActivation())
        {
          PureDotnetObject = Activator.CreateInstance(t);
        }
      }
      catch (Exception e)
      {
        // LogUnexpectedError returns the exception to throw, so construction still fails after the
        // error is logged.
        throw ComUtils.LogUnexpectedError(e, true);
      }
    }

    /// <summary>
    /// Used internally by .NET to add the wrapper to the registry under HKEY_CLASSES_ROOT
    /// Invoked by Regasm.exe
    /// </summary>
    [ComRegisterFunctionAttribute]
    public static new void COMRegisterFunction(Type type)
    {
      // Registers under the same CLSID as the GuidAttribute on the class; true selects
      // registration.
      CustomRegistration.ComRegisterFunction(true,"{40865929-A757-4bc1-A3E6-4071BE82B935}","{F54E07C6-47DA-46db-8F81-0CB1C749E7BD}", "MIP Repository Lite");
    }

    /// <summary>
    /// Used internally by .NET to remove the wrapper from the registry under HKEY_CLASSES_ROOT
    /// Invoked by Regasm.exe
    /// </summary>
    [ComUnregisterFunctionAttribute]
    public static new void COMUnregisterFunction(Type type)
    {
      // Calls the same helper with the same ids and false, which removes the registration.
      CustomRegistration.ComRegisterFunction(false,"{40865929-A757-4bc1-A3E6-4071BE82B935}","{F54E07C6-47DA-46db-8F81-0CB1C749E7BD}", "MIP Repository Lite");
    }
  }
}
