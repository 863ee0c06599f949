/*
 * Exposes a .NET performer object to COM clients through a COM-creatable class that forwards each
 * COM-style interface call to the inner .NET object held by its base wrapper. When activated
 * externally through COM, the class creates that inner object by reflection from a type name.
 * Every forwarding method has the same shape: set its out value to a default, read the
 * per-interface logging switch, and cast the inner object to the matching .NET interface. It then
 * calls that interface, or throws a FailException when the cast fails, passes any exception
 * through ComUtils.ParseException, logs the exit and rethrows. Incoming data-object pointers are
 * turned into .NET wrappers first, and outgoing objects are returned through
 * ComUtils.returnPureAsRequestedCOMInterface using the caller's interface id. Three events relay
 * the inner object's notifications to COM sinks, and each hooks the inner object only while at
 * least one subscriber is attached.
 */
using Ip  = Zentevik.EvvaVex.Public;
using Ipc = Zentevik.EvvaVex.Private;
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
  using System;
  using System.Runtime.InteropServices;
  using Ipc.Base.Com2Dotnet.Framework;
  using Ipc.Base.Utilities.Brokering;

  /// <summary>
  /// The string form of this attribute takes a null-character-separated list of assembly-qualified
  /// interface names, so the "\0" separators declare three outgoing COM source interfaces. When an
  /// event of this class fires, the CLR calls the sink method with the same name, so these entries
  /// must stay in step with the event names declared further down.
  /// </summary>
  [
  System.Runtime.InteropServices.ComSourceInterfaces(
          "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, " + 
          "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, " + 
          "PublicKeyToken=223d991ebf2e6ef5" + 
          "\0" + 
          "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, " + 
          "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, " + 
          "PublicKeyToken=223d991ebf2e6ef5" + 
          "\0" + 
          "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, " + 
          "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, " + 
          "PublicKeyToken=223d991ebf2e6ef5")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("1524C202-1342-11d7-B72E-0002A58F4CF9")]
  [ProgId("CPMSInteractiveDICOMExportMODPerformer.EVM")]
  public class CPMSInteractiveDICOMExportMODPerformer : 
                Ipc.Base.Com2Dotnet.Framework.ComBaseWrapper,
                Ipc.Base.Com2Dotnet.Ipms.Job.IPMSCancel,
                Ipc.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory,
                Ipc.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory,
                Ipc.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory,
                Ipc.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary,
                Ipc.Base.Com2Dotnet.Ipms.Job.IPMSInteractive,
                Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
  {
    #region IPMSCancel member (Composite)
    // Re-evaluated on every access. The as-cast yields null when the inner object does not
    // implement ICancel, and each IPMSCancel method checks that before calling through, so the
    // cast runs twice per call.
    private Ip.Interfaces.Job.ICancel             ICancelRef             { get{ return pureInnerObject as Ip.Interfaces.Job.ICancel;             }}
    #region IPMSCancel implementation

    // Forwards an abort request to the inner object. All interface methods here share this control
    // flow: the try block does the work, the catch swaps any exception for the one
    // ComUtils.ParseException returns, and the finally logs the exit with that exception (null on
    // success). Only after that is the exception rethrown, so the exit log is always written
    // before the COM caller sees the failure.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest(){
      System.Exception exception = null;
      // The switch is read once per call, so the entry and exit log lines are either both written
      // or both skipped, even if the setting changes during the call.
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
        if(ICancelRef != null){
          ICancelRef.AbortRequest();
        }
        else{
            // Reached when the inner object lacks ICancel. This exception is caught just below
            // like any other failure and reaches the caller after the exit log.
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Reports the inner object's abort flag as a COM-style integer: true becomes 1 and false
    // becomes 0.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(out int pAbortFlag){
      // Set first so that the out value is 0 on every path inside the method, including when the
      // inner object lacks ICancel or the property read throws.
      pAbortFlag = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
        if(ICancelRef != null){
          pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Forwards a cancel request to the inner object's CancelRequest. The matching flag is read by
    // getCancelFlag and is separate from the abort flag.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
        if(ICancelRef != null){
          ICancelRef.CancelRequest();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Applies the same 1/0 conversion as getAbortFlag, here to CancelFlag.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(out int pCancelFlag){
      pCancelFlag = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
        if(ICancelRef != null){
          pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    #endregion
    #endregion
    #region IPMSDataAttributeFactory member (Composite)
    // Null unless the inner object implements IDataAttributeFactory; createDataAttribute checks
    // this.
    private Ip.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef { get{ return pureInnerObject as Ip.Interfaces.DataAccess.DataObject.IDataAttributeFactory;}}
    #region IPMSDataAttributeFactory implementation

    // Creates a data attribute through the inner factory and returns it as a raw COM interface
    // pointer of the kind named by riid. The pointer starts at IntPtr.Zero, so it stays zero on
    // every failure path inside this method.
    void Ipc.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out System.IntPtr ppIDataAttribute){
      ppIDataAttribute = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
        object outRef = null;
        if(IDataAttributeFactoryRef != null){
          // Tag arrives as a signed COM int and is reinterpreted as uint. In an unchecked context
          // a tag with the high bit set keeps its 32 bits; for example, -1 becomes 4294967295. The
          // representation arguments come before the type string here, while
          // createDataAttributeValue puts representation before Tag.
          outRef = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef"));
        }
        // Converts the .NET result into the interface requested by riid and writes it into the out
        // pointer. This runs only after a successful create, so a failed create leaves the pointer
        // at zero.
        ComUtils.returnPureAsRequestedCOMInterface(outRef, riid, ref ppIDataAttribute);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
      }  
      if(exception != null)
        throw exception;
        return ;

    }
    #endregion
    #endregion
    #region IPMSDataAttributeValueFactory member (Composite)
    // Null unless the inner object implements IDataAttributeValueFactory.
    private Ip.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef { get{ return pureInnerObject as Ip.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;}}
    #region IPMSDataAttributeValueFactory implementation

    // Creates a data attribute value through the inner factory and returns it as the COM interface
    // named by riid. The COM parameter order is representation, Tag, type, and the inner call
    // keeps that order.
    void Ipc.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out System.IntPtr ppIDataAttributeValue){
      ppIDataAttributeValue = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
        object outRef = null;
        if(IDataAttributeValueFactoryRef != null){
          // Reinterprets Tag from int to uint in the same way as createDataAttribute.
          outRef = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef"));
        }
        ComUtils.returnPureAsRequestedCOMInterface(outRef, riid, ref ppIDataAttributeValue);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
      }  
      if(exception != null)
        throw exception;
        return ;

    }
    #endregion
    #endregion
    #region IPMSDataObjectFactory member (Composite)
    // Null unless the inner object implements IDataObjectFactory.
    private Ip.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef { get{ return pureInnerObject as Ip.Interfaces.DataAccess.DataObject.IDataObjectFactory;}}
    #region IPMSDataObjectFactory implementation

    // Creates a data object for the given type string through the inner factory and returns it as
    // the COM interface named by riid, or leaves the pointer at zero if anything fails.
    void Ipc.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out System.IntPtr ppIDataObject){
      ppIDataObject = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
        object outRef = null;
        if(IDataObjectFactoryRef != null){
          outRef = IDataObjectFactoryRef.CreateDataObject(type);
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef"));
        }
        ComUtils.returnPureAsRequestedCOMInterface(outRef, riid, ref ppIDataObject);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
      }  
      if(exception != null)
        throw exception;
        return ;

    }
    #endregion
    #endregion
    #region IPMSGetDataDictionary member (Composite)
    // Shared by both dictionary methods; null unless the inner object implements
    // IGetDataDictionary.
    private Ip.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef { get{ return pureInnerObject as Ip.Interfaces.DataAccess.InformationModels.IGetDataDictionary;}}
    #region IPMSGetDataDictionary implementation

    // Returns the inner object's data dictionary as the COM interface named by riid. The
    // dictionary is read from a property rather than created, so each call hands out whatever
    // object that property returns.
    void Ipc.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, out System.IntPtr ppIDataDictionary){
      ppIDataDictionary = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
        object outRef = null;
        if(IGetDataDictionaryRef != null){
          outRef = IGetDataDictionaryRef.Dictionary;
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef"));
        }
        ComUtils.returnPureAsRequestedCOMInterface(outRef, riid, ref ppIDataDictionary);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
      }  
      if(exception != null)
        throw exception;
        return ;

    }
    // Returns the three parts that identify the dictionary as separate out strings, reading
    // version, issuer and modality from the inner object in that order.
    void Ipc.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality){
        // All three start as null, so if one property read throws, the strings after the failing
        // read stay null.
        pbstrVersion = pbstrIssuer = pbstrModality = null;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
        if(IGetDataDictionaryRef != null){
          pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
          pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
          pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    #endregion
    #endregion
    #region IPMSInteractive member (Composite)
    // Null unless the inner object implements IInteractive; used by all five IPMSInteractive
    // methods.
    private Ip.Interfaces.Job.IInteractive         IInteractiveRef         { get{ return pureInnerObject as Ip.Interfaces.Job.IInteractive;         }}
    #region IPMSInteractive implementation

    // Reports whether the inner job is waiting for input, converting the bool to 1 or 0 for COM.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.isWaitingForInput(out int pWaitingForInput){
      pWaitingForInput = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSInteractive");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.isWaitingForInput");
        if(IInteractiveRef != null){
          pWaitingForInput = IInteractiveRef.IsWaitingForInput ? 1 : 0;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.isWaitingForInput", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Reads the inner InteractiveDone flag as 1 or 0. The counterpart setInteractiveDone forwards
    // to SetInteractiveDone.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.getInteractiveDone(out int pInteractiveDone){
      pInteractiveDone = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSInteractive");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getInteractiveDone");
        if(IInteractiveRef != null){
          pInteractiveDone = IInteractiveRef.InteractiveDone ? 1 : 0;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getInteractiveDone", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Forwards SetInteractiveDone to the inner object. It takes no arguments and returns nothing
    // to COM beyond a possible exception.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.setInteractiveDone(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSInteractive");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setInteractiveDone");
        if(IInteractiveRef != null){
          IInteractiveRef.SetInteractiveDone();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setInteractiveDone", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Looks up data on the inner job using a control data object supplied as a raw COM pointer,
    // and returns the result as the COM interface named by riid2. The two ids play different
    // roles: riid1 describes the incoming pointer and must be the data-object interface, while
    // riid2 only selects the form of the outgoing pointer.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.getData(ref Guid riid1, System.IntPtr controlDataObject, ref Guid riid2, out System.IntPtr ppDataObject){
      ppDataObject = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSInteractive");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getData");
        // Runs before any wrapper is built, so a wrong incoming interface id fails through the
        // common catch path without touching the pointer.
        ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
        // Turns the incoming COM pointer into a .NET object, naming the wrapper class to use. The
        // as-cast in the inner call yields null if the result is not an IDataObject, and that null
        // is passed on.
        object w_controlDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(controlDataObject, "CPMSDataObject");
        object dataObjectRef = null;
        if(IInteractiveRef != null){
          dataObjectRef = IInteractiveRef.GetData(w_controlDataObject as Ip.Interfaces.DataAccess.DataObject.IDataObject);
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IInteractiveRef " ));
        }
        // Only riid2 governs the returned pointer; riid1 was used solely for the check above.
        ComUtils.returnPureAsRequestedCOMInterface(dataObjectRef, riid2, ref ppDataObject);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.getData", exception);
      }  
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Passes a control data object and a value data object, both raw COM pointers, to the inner
    // job. Both interface ids must be the data-object interface and are checked in the order riid1
    // then riid2, before either pointer is wrapped.
    void Ipc.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.setData(ref Guid riid1, System.IntPtr controlDataObject, ref Guid riid2, System.IntPtr valueDataObject){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSInteractive");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setData");
        ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
        ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
        object        w_controlDataObject = null, w_valueDataObject = null;
        // Builds both .NET wrappers in one call and writes them into the two ref locals. Each is
        // then as-cast to IDataObject, so a wrapper of another type reaches SetData as null.
        PureDotnetWrapperFactory.GetPureDotnetWrappersFor(controlDataObject, "CPMSDataObject", ref w_controlDataObject, valueDataObject, "CPMSDataObject", ref w_valueDataObject);
        if(IInteractiveRef != null){
          IInteractiveRef.SetData(w_controlDataObject as Ip.Interfaces.DataAccess.DataObject.IDataObject, w_valueDataObject as Ip.Interfaces.DataAccess.DataObject.IDataObject);
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IInteractiveRef " ));
        }
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSInteractive.setData", exception);
      }  
      if(exception != null)
        throw exception;
        return ;
    }
    
    #endregion
    #endregion
    #region IPMSPerformer member (Composite)
    // Null unless the inner object implements IPerformer; used by every IPMSPerformer method.
    private Ip.Interfaces.Job.Performer.IPerformer IPerformerRef { get{ return pureInnerObject as Ip.Interfaces.Job.Performer.IPerformer;}}
    #region IPMSPerformer implementation

    // Forwards Destroy to the inner performer. The notification hooks set up further down are not
    // touched here; they are released only through the event remove accessors.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
        if(IPerformerRef != null){
          IPerformerRef.Destroy();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Forwards EnabledMode to the inner performer. disabledMode is its counterpart, and isDisabled
    // reports the inner IsDisabled flag.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
        if(IPerformerRef != null){
          IPerformerRef.EnabledMode();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Forwards DisabledMode to the inner performer with no arguments.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
        if(IPerformerRef != null){
          IPerformerRef.DisabledMode();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Forwards Resume to the inner performer with no arguments.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
        if(IPerformerRef != null){
          IPerformerRef.Resume();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Forwards Start to the inner performer. This wrapper does not check that init or
    // setStartValues ran first; it passes the call straight on.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start(){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
        if(IPerformerRef != null){
          IPerformerRef.Start();
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", exception);
      }
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Sets the inner performer's run mode from a COM integer.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(int mode){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
        if(IPerformerRef != null){
          // C# enum casts do not validate, so an integer with no matching PerformerRunMode member
          // is passed on unchanged rather than rejected here.
          IPerformerRef.RunMode = (Ip.Interfaces.Job.Performer.PerformerRunMode)mode;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Returns the run mode as its underlying integer, the inverse of the cast in setRunMode. For
    // example, setRunMode(2) followed by getRunMode gives 2, provided the inner performer stores
    // the value as given.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(out int pMode){
      pMode = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
        if(IPerformerRef != null){
          pMode = (int)IPerformerRef.RunMode;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Copies the inner performer's integer Completion straight to the out parameter, with no
    // scaling or range check.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(out int pCompletion){
      pCompletion = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
        if(IPerformerRef != null){
          pCompletion = IPerformerRef.Completion;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Passes Progress through in the same way as getCompletion. setStartValues is where a starting
    // progress value is handed to the inner performer.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(out int pProgress){
      pProgress = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
        if(IPerformerRef != null){
          pProgress = IPerformerRef.Progress;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Converts the inner IsHanging flag to 1 or 0.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(out int pFlag){
      pFlag = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
        if(IPerformerRef != null){
          pFlag = IPerformerRef.IsHanging ? 1 : 0;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Converts the inner IsDisabled flag to 1 or 0.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(out int pFlag){
      pFlag = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
        if(IPerformerRef != null){
          pFlag = IPerformerRef.IsDisabled ? 1 : 0;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Returns the inner performer's Status enum as its underlying integer. The COM caller has to
    // read that number using the same enum numbering.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(out int pStatus){
      pStatus = 0;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
        if(IPerformerRef != null){
          pStatus = (int)IPerformerRef.Status;
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      } catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", exception);
      }
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Returns the inner performer's OutParameters object as the COM interface named by riid. No
    // interface-id check is made here; the requested id goes to the conversion helper as is.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(ref Guid riid, out System.IntPtr ppIDataObject){
      ppIDataObject = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
        object outRef = null;
        if(IPerformerRef != null){
          outRef = IPerformerRef.OutParameters;
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IPerformerRef " ));
        }
        ComUtils.returnPureAsRequestedCOMInterface(outRef, riid, ref ppIDataObject);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", exception);
      }  
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Returns InParameters in the same way that getOutParameters returns OutParameters.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(ref Guid riid, out System.IntPtr ppIDataObject){
      ppIDataObject = System.IntPtr.Zero;
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
        object outRef = null;
        if(IPerformerRef != null){
          outRef = IPerformerRef.InParameters;
        }
        else{
            throw new Ip.Exceptions.FailException(string.Concat(pureInnerObject.GetType().FullName," does not support interfaces IPerformerRef " ));
        }
        ComUtils.returnPureAsRequestedCOMInterface(outRef, riid, ref ppIDataObject);
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", exception);
      }  
      if(exception != null)
        throw exception;
      return ;
    }
    
    // Passes a data object, a starting progress value and a run mode to the inner performer's
    // SetStartValues in a single call.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(ref Guid riid, System.IntPtr pIDataObject, int progress, int mode){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
        // Only the data-object interface id is accepted for the incoming pointer; any other id
        // fails before the pointer is wrapped.
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
        object w_pIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
        if(IPerformerRef != null){
          // progress goes through untouched, while mode gets the same unchecked enum cast as in
          // setRunMode.
          IPerformerRef.SetStartValues(w_pIDataObject as Ip.Interfaces.DataAccess.DataObject.IDataObject, progress, (Ip.Interfaces.Job.Performer.PerformerRunMode)mode);
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", exception);
      }  
      if(exception != null)
        throw exception;
        return ;
    }
    
    // Initializes the inner performer with a data object passed as a raw COM pointer. It first
    // checks that riid is the data-object interface and then wraps the pointer, as setStartValues
    // does.
    void Ipc.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(ref Guid riid, System.IntPtr pIDataObject){
      System.Exception exception = null;
      bool bLogEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if(bLogEnabled) ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
        object w_pIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
        if(IPerformerRef != null){
          IPerformerRef.Init(w_pIDataObject as Ip.Interfaces.DataAccess.DataObject.IDataObject);
        }
        else{
            throw new Ip.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }
      catch(Exception e)
      { 
        exception = ComUtils.ParseException(e);
      }finally{
        if(bLogEnabled) 
          ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", exception);
      }  
      if(exception != null)
        throw exception;
        return ;
    }
    
    #endregion
    #endregion
    #region PerformerNotification

    //Perfomer Notification (Ipms.Job.Performer.IPMSPerformerNotify)
    private Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter performerNotifyAdapter = null;
    // Records whether performerNotifyAdapter is hooked to the inner object's PerformerChanged
    // event. It stays false if the inner object does not implement IPerformerEvents.
    private bool performerConnected = false;
    // Runs on every subscription but hooks the inner object only once. The first subscriber
    // creates the adapter and attaches its AdoptedEvent; later subscribers find the flag set and
    // skip the block.
    private void ConnectToPerformerNotify()
    {
      if(!performerConnected)
      {
        Ip.Interfaces.Job.Performer.IPerformerEvents pureObjectWithEvent = pureInnerObject as Ip.Interfaces.Job.Performer.IPerformerEvents;
        if(pureObjectWithEvent != null)
        {
          performerNotifyAdapter = new Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter();
          pureObjectWithEvent.PerformerChanged += performerNotifyAdapter.AdoptedEvent;                  
          performerConnected = true;
        }
      }
    }
    private void DisconnectFromPerformerNotify()
    {
      // Unhooks only when the last COM subscriber has gone, which shows up as the adapter's
      // delegate list being null after removal. While subscribers remain, the hook and the adapter
      // stay in place.
      if(performerConnected && performerNotifyAdapter.ValueChangedDelegate == null){
        Ip.Interfaces.Job.Performer.IPerformerEvents pureObjectWithEvent = pureInnerObject as Ip.Interfaces.Job.Performer.IPerformerEvents;
        if(pureObjectWithEvent != null)
        {
          pureObjectWithEvent.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;                
          performerNotifyAdapter = null;
          performerConnected = false;
        }
      }
      // Runs on every removal, whether or not the hook was released.
      Ipc.Base.Utilities.GarbageCollector.SuggestCleanup();
    }
    // The adapter's AdoptedEvent is the only handler attached to the inner object, and COM
    // subscribers are held in the adapter's ValueChangedDelegate rather than in a field of this
    // class.
    public event Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler onPerformerChanged
    {
      // Connect must run before the += so that the adapter exists on the first subscription.
      add { ConnectToPerformerNotify();        performerNotifyAdapter.ValueChangedDelegate += (Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler)value; }
      // The handler is removed before the disconnect check, so that the check sees an empty list
      // when the last subscriber leaves.
      remove { performerNotifyAdapter.ValueChangedDelegate -= (Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler)value; DisconnectFromPerformerNotify();}
    }
    //Perfomer Progress Notification (Ipms.Job.Performer.IPMSPerformerProgressNotify)
    private Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
    // Hook state for progress notifications, kept in the same way as performerConnected but for
    // PerformerProgressChanged and its own adapter.
    private bool progressConnected = false;
    // Hooks the inner object's PerformerProgressChanged once, on the first subscription, as
    // ConnectToPerformerNotify does for PerformerChanged.
    private void ConnectToPerformerProgressNotify()
    {
      if(!progressConnected)
      {
        Ip.Interfaces.Job.Performer.IPerformerProgressEvents pureObjectWithEvent = pureInnerObject as Ip.Interfaces.Job.Performer.IPerformerProgressEvents;
        if(pureObjectWithEvent != null)
        {
          performerProgressNotifyAdapter = new Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter();
          pureObjectWithEvent.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;                  
          progressConnected = true;
        }
      }
    }
    private void DisconnectFromPerformerProgressNotify()
    {
      // Releases the progress hook only after the last subscriber has removed its handler.
      if(progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null){
        Ip.Interfaces.Job.Performer.IPerformerProgressEvents pureObjectWithEvent = pureInnerObject as Ip.Interfaces.Job.Performer.IPerformerProgressEvents;
        if(pureObjectWithEvent != null)
        {
          pureObjectWithEvent.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;                
          performerProgressNotifyAdapter = null;
          progressConnected = false;
        }
      }
      Ipc.Base.Utilities.GarbageCollector.SuggestCleanup();
    }
    // The accessors use the same connect-then-add and remove-then-disconnect order as
    // onPerformerChanged.
    public event Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler onPerformerProgressChanged
    {
      add { ConnectToPerformerProgressNotify();        performerProgressNotifyAdapter.ValueChangedDelegate += (Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler)value; }
      remove { performerProgressNotifyAdapter.ValueChangedDelegate -= (Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler)value; DisconnectFromPerformerProgressNotify();}
    }
    //User Progress Notification (Ipms.Job.IPMSUserProgressNotify)
    private Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter userProgressNotifyAdapter = null;
    // Hook state for user-progress notifications. This adapter is used through innerDelegate and
    // UserProgressDelegate, where the other two use AdoptedEvent and ValueChangedDelegate.
    private bool userProgressConnected = false;
    // Hooks the inner object's UserProgressChanged once, attaching the adapter's innerDelegate.
    private void ConnectToUserProgressNotify()
    {
      if(!userProgressConnected)
      {
        Ip.Interfaces.Job.IUserProgressEvents pureObjectWithEvent = pureInnerObject as Ip.Interfaces.Job.IUserProgressEvents;
        if(pureObjectWithEvent != null)
        {
          userProgressNotifyAdapter = new Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter();
          pureObjectWithEvent.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;                  
          userProgressConnected = true;
        }
      }
    }
    private void DisconnectToUserProgressNotify()
    {
      // Releases the user-progress hook once UserProgressDelegate is empty after a removal.
      if(userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null){
        Ip.Interfaces.Job.IUserProgressEvents pureObjectWithEvent = pureInnerObject as Ip.Interfaces.Job.IUserProgressEvents;
        if(pureObjectWithEvent != null)
        {
          pureObjectWithEvent.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;                
          userProgressNotifyAdapter = null;
          userProgressConnected = false;
        }
      }
      Ipc.Base.Utilities.GarbageCollector.SuggestCleanup();
    }
    // Uses the same accessor order as the other two events: connect before adding, remove before
    // disconnecting.
    public event Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler onUserProgress
    {
      add { ConnectToUserProgressNotify();        userProgressNotifyAdapter.UserProgressDelegate += (Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler)value; }
      remove { userProgressNotifyAdapter.UserProgressDelegate -= (Ipc.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler)value; DisconnectToUserProgressNotify();}
    }
    #endregion

    // Builds the wrapper and, only for external COM activation, creates the inner .NET object. The
    // target type is resolved from its full name at run time.
    public CPMSInteractiveDICOMExportMODPerformer(): base() 
    {
      try 
      {
        Type type = null;
        // The lookup runs on every construction, even when the result goes unused because the
        // activation is not external.
        type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformerInteractive");
        // Only a COM client creating this class gets a new inner object; in any other context
        // PureDotnetObject is left as the base constructor set it. Activator.CreateInstance needs
        // a public parameterless constructor and throws if the type is null.
        if( ComUtils.callContextIsExternalCOMActivation())
          PureDotnetObject = System.Activator.CreateInstance(type);
      } 
      catch(Exception e) 
      { 
        // Any failure in the lookup or the creation goes to LogUnexpectedError, and the exception
        // it returns is thrown, so the construction fails.
        throw ComUtils.LogUnexpectedError(e,true); 
      }
    }


    // Called by the runtime when the assembly is registered for COM. It hands CustomRegistration
    // the value true, this class's GUID, a second GUID and a description string.
    [System.Runtime.InteropServices.ComRegisterFunction]
    public static void COMRegisterFunction(Type type)
    {
      // The first GUID string repeats the value of the class's Guid attribute, so the two must be
      // changed together.
      CustomRegistration.ComRegisterFunction(true, "{1524C202-1342-11d7-B72E-0002A58F4CF9}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
    }

    // Called when the assembly is unregistered. It makes the same call with false, so its GUIDs
    // and description must match those in COMRegisterFunction.
    [System.Runtime.InteropServices.ComUnregisterFunction]
    public static void COMUnregisterFunction(Type type)
    {
      CustomRegistration.ComRegisterFunction(false, "{1524C202-1342-11d7-B72E-0002A58F4CF9}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
    }
  }
}
