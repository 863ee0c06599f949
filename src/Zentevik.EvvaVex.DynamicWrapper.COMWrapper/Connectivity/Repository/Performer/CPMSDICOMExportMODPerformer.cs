/*
 * Exposes a .NET performer object to COM clients under a fixed class GUID and ProgId, forwarding
 * each COM interface call to the matching .NET interface on the inherited pureInnerObject. Every
 * forwarded method follows one shape: decide once whether entry/exit logging is on for that
 * interface, cast the inner object to the needed interface, call it, and convert the result to the
 * COM form (bool to 1 or 0, enum to int, objects to a raw pointer for the caller's riid). Any
 * failure becomes an exception that is logged on exit and then rethrown. Three COM event sources
 * are bridged from .NET events through adapters that are attached on the first subscription and
 * detached once the last handler is removed. The constructor creates the inner object by type
 * name, and static hooks write or remove the class's custom registration.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer{using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using System.Runtime.InteropServices;

/// <summary>
/// ClassInterfaceType.None means COM callers reach this class only through the interfaces it
/// implements, all of which it implements explicitly below. The three source interfaces listed in
/// ComSourceInterfaces are what COM sinks can connect to, and interop binds their methods by name
/// to this class's public events.
/// </summary>
[ComVisible(true)]
[Guid("2433D08B-AF0A-11d3-8CCC-00C04F9DE824")]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("CPMSDICOMExportMODPerformer.EVM")]
[ComSourceInterfaces(typeof(Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify), typeof(Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify), typeof(Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify))]
public class CPMSDICOMExportMODPerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer {
    /// <summary>
    /// The cast is redone on every read rather than cached, so each call sees what the inner object
    /// currently implements. The `as` cast yields null instead of throwing when ICancel is not
    /// implemented, which sends the caller into its FailException branch.
    /// </summary>
    private ICancel ICancelRef {
      get { return pureInnerObject as ICancel;}
    }

    /// <summary>
    /// Template for every forwarding method here: work inside try, capture the converted exception
    /// in catch, log the exit in finally, and only then rethrow. This order means the exit log
    /// always records the outcome before the exception leaves the wrapper.
    /// </summary>
    void IPMSCancel.abortRequest() {
      System.Exception exception = null;
      // The logging switch is read once per call, so the entry and exit records stay paired even
      // if the setting changes while the call is running.
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");}
        if (ICancelRef != null) {
          ICancelRef.AbortRequest();
        }else {
          // Reaching this branch means the inner object does not implement ICancel; the
          // FailException is caught just below like any other failure.
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      }catch (System.Exception exc) {
        // ParseException's return value, not the original exception, is what gets logged on exit
        // and rethrown to the COM caller.
        exception = ComUtils.ParseException(exc);
      }finally {
        // Runs on both success and failure; exception is null on the success path, so the exit log
        // can tell the two apart.
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", exception);}
      }
      // Rethrowing here, after finally, is what lets the exit log run first; the caller still sees
      // the failure.
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// The out value is zeroed before anything else because C# requires an out parameter to be
    /// assigned before a normal return. It is still 0 if the cast fails and the exception is
    /// captured.
    /// </summary>
    void IPMSCancel.getAbortFlag(out int pAbortFlag) {
      pAbortFlag = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");}
        if (ICancelRef != null) {
          // COM receives an integer flag, so true maps to 1 and false to 0.
          pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Same template as abortRequest, but it forwards to CancelRequest on the inner object.
    /// </summary>
    void IPMSCancel.cancelRequest() {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");}
        if (ICancelRef != null) {
          ICancelRef.CancelRequest();
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", exception);}
      }
      if(exception != null) { throw exception; }
    }

    void IPMSCancel.getCancelFlag(out int pCancelFlag) {
      pCancelFlag = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSCancel");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");}
        if (ICancelRef != null) {
          // The cancel flag gets the same bool-to-int mapping as the abort flag: true is 1, false
          // is 0.
          pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Looked up afresh on each access, like the other interface properties; a null result means
    /// the factory interface is not implemented.
    /// </summary>
    private IDataAttributeFactory IDataAttributeFactoryRef {
      get { return pureInnerObject as IDataAttributeFactory;}
    }

    /// <summary>
    /// Creates an attribute through the inner factory and hands it back as a raw interface pointer
    /// for the interface the caller names in riid.
    /// </summary>
    void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out System.IntPtr ppIDataAttribute) {
      // The pointer must be definitely assigned before it is passed by ref to the conversion
      // helper. It also stays zero if the factory call throws.
      ppIDataAttribute = IntPtr.Zero;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");}
        object createDataAttribute = null;
        if (IDataAttributeFactoryRef != null) {
          // COM delivers the tag as a signed int and it is reinterpreted as uint. In the default
          // unchecked context, -1 arrives as 4294967295 (0xFFFFFFFF), while non-negative values
          // pass through unchanged.
          createDataAttribute = IDataAttributeFactoryRef.CreateDataAttribute((uint) Tag, dorlelioRepresentation, dicomRepresentation, type);
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
        }
        // The helper writes the pointer for riid into the out parameter. It runs inside the try,
        // so a conversion failure is logged and rethrown like a factory failure.
        ComUtils.returnPureAsRequestedCOMInterface(createDataAttribute, riid, ref ppIDataAttribute);
      }catch(System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);}
      }
      if (exception != null) { throw exception; }
    }

    private IDataAttributeValueFactory IDataAttributeValueFactoryRef {
      get { return pureInnerObject as IDataAttributeValueFactory;}
    }

    /// <summary>
    /// The parameter order differs from createDataAttribute: the representation comes before Tag
    /// here. The arguments are forwarded in that same order, so callers must not swap them.
    /// </summary>
    void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out System.IntPtr ppIDataAttributeValue) {
      ppIDataAttributeValue = IntPtr.Zero;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");}
        object createDataAttributeValue = null;
        if (IDataAttributeValueFactoryRef != null) {
          // Tag gets the same signed-to-unsigned reinterpretation as in createDataAttribute.
          createDataAttributeValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint) Tag, type);
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(createDataAttributeValue, riid, ref ppIDataAttributeValue);
      }catch(System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);}
      }
      if (exception != null) { throw exception; }
    }

    private IDataObjectFactory IDataObjectFactoryRef {
      get { return pureInnerObject as IDataObjectFactory;}
    }

    /// <summary>
    /// Creates a data object of the named type through the inner factory and returns it as a
    /// pointer for the caller's riid.
    /// </summary>
    void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out System.IntPtr ppIDataObject) {
      ppIDataObject = IntPtr.Zero;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");}
        object createDataObject = null;
        if (IDataObjectFactoryRef != null) {
          createDataObject = IDataObjectFactoryRef.CreateDataObject(type);
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(createDataObject, riid, ref ppIDataObject);
      }catch(System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);}
      }
      if (exception != null) { throw exception; }
    }

    private IGetDataDictionary IGetDataDictionaryRef {
      get { return pureInnerObject as IGetDataDictionary;}
    }

    /// <summary>
    /// Returns the inner object's Dictionary property as a raw pointer for riid, using the same
    /// conversion helper as the factory methods.
    /// </summary>
    void IPMSGetDataDictionary.getDictionary(ref Guid riid, out System.IntPtr ppIDataDictionary) {
      ppIDataDictionary = IntPtr.Zero;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");}
        object dictionary = null;
        if (IGetDataDictionaryRef != null) {
          dictionary = IGetDataDictionaryRef.Dictionary;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
        }
        ComUtils.returnPureAsRequestedCOMInterface(dictionary, riid, ref ppIDataDictionary);
      }catch(System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);}
      }
      if (exception != null) { throw exception; }
    }

    void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality) {
      // The chained assignment gives all three out strings a value up front, as C# requires for
      // out parameters.
      pbstrVersion = pbstrIssuer = pbstrModality = null;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");}
        if (IGetDataDictionaryRef != null) {
          // The three properties are read one after another. If a later read throws, the outs
          // already assigned keep their values while the exception is rethrown.
          pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
          pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
          pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Every IPMSPerformer method below goes through this cast, so all of them fail the same way if
    /// the inner object lacks IPerformer.
    /// </summary>
    private IPerformer IPerformerRef {
      get { return pureInnerObject as IPerformer;}
    }

    /// <summary>
    /// Forwards destroy to the inner performer; the wrapper keeps no state of its own to release
    /// here.
    /// </summary>
    void IPMSPerformer.destroy() {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");}
        if (IPerformerRef != null) {
          IPerformerRef.Destroy();
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Forwards to EnabledMode on the inner performer; there is no local state change in the
    /// wrapper.
    /// </summary>
    void IPMSPerformer.enabledMode() {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");}
        if (IPerformerRef != null) {
          IPerformerRef.EnabledMode();
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// The counterpart to enabledMode; the current state can be read back through isDisabled.
    /// </summary>
    void IPMSPerformer.disabledMode() {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");}
        if (IPerformerRef != null) {
          IPerformerRef.DisabledMode();
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Forwards to Resume with no arguments.
    /// </summary>
    void IPMSPerformer.resume() {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");}
        if (IPerformerRef != null) {
          IPerformerRef.Resume();
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Forwards to Start; any start values are supplied separately through setStartValues or init.
    /// </summary>
    void IPMSPerformer.start() {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");}
        if (IPerformerRef != null) {
          IPerformerRef.Start();
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// The int is cast straight to PerformerRunMode with no range check. For example, 7 becomes
    /// (PerformerRunMode)7 whether or not the enum names that value, and the inner performer
    /// receives it as is.
    /// </summary>
    void IPMSPerformer.setRunMode(int mode) {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");}
        if (IPerformerRef != null) {
          IPerformerRef.RunMode = (PerformerRunMode) mode;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// The inverse of setRunMode's cast, so a value set through COM reads back as the same integer.
    /// </summary>
    void IPMSPerformer.getRunMode(out int pMode) {
      pMode = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");}
        if (IPerformerRef != null) {
          pMode = (int) IPerformerRef.RunMode;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Completion is already an int and passes through unchanged.
    /// </summary>
    void IPMSPerformer.getCompletion(out int pCompletion) {
      pCompletion = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");}
        if (IPerformerRef != null) {
          pCompletion = IPerformerRef.Completion;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Progress is passed through unchanged. Any scale or range is whatever the inner performer
    /// reports.
    /// </summary>
    void IPMSPerformer.getProgress(out int pProgress) {
      pProgress = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");}
        if (IPerformerRef != null) {
          pProgress = IPerformerRef.Progress;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Converts the hanging state to a COM flag: 1 for true, 0 for false.
    /// </summary>
    void IPMSPerformer.isHanging(out int pFlag) {
      pFlag = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");}
        if (IPerformerRef != null) {
          pFlag = IPerformerRef.IsHanging ? 1 : 0;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Converts the disabled state to a COM flag the same way: 1 for true, 0 for false.
    /// </summary>
    void IPMSPerformer.isDisabled(out int pFlag) {
      pFlag = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");}
        if (IPerformerRef != null) {
          pFlag = IPerformerRef.IsDisabled ? 1 : 0;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// The Status enum is exposed as its underlying integer, so COM callers compare against the
    /// numeric values of the enum.
    /// </summary>
    void IPMSPerformer.getStatus(out int pStatus) {
      pStatus = default(int);
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");}
        if (IPerformerRef != null) {
          pStatus = (int) IPerformerRef.Status;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Returns the performer's output data object as a pointer for the caller's riid.
    /// </summary>
    void IPMSPerformer.getOutParameters(ref Guid riid, out System.IntPtr ppIDataObject) {
      ppIDataObject = IntPtr.Zero;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");}
        object outParameters = null;
        if (IPerformerRef != null) {
          outParameters = IPerformerRef.OutParameters;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
        ComUtils.returnPureAsRequestedCOMInterface(outParameters, riid, ref ppIDataObject);
      }catch(System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", exception);}
      }
      if (exception != null) { throw exception; }
    }

    /// <summary>
    /// Returns the input data object in the same way as getOutParameters.
    /// </summary>
    void IPMSPerformer.getInParameters(ref Guid riid, out System.IntPtr ppIDataObject) {
      ppIDataObject = IntPtr.Zero;
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");}
        object inParameters = null;
        if (IPerformerRef != null) {
          inParameters = IPerformerRef.InParameters;
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
        ComUtils.returnPureAsRequestedCOMInterface(inParameters, riid, ref ppIDataObject);
      }catch(System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", exception);}
      }
      if (exception != null) { throw exception; }
    }

    /// <summary>
    /// Takes an incoming COM data object plus a progress value and a mode, and passes them to the
    /// inner performer's SetStartValues.
    /// </summary>
    void IPMSPerformer.setStartValues(ref Guid riid, System.IntPtr pIDataObject, int progress, int mode) {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");}
        // The interface id is checked against the data-object GUID before the raw pointer is
        // wrapped, so the pointer is only interpreted as that interface.
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
        // Turns the raw COM pointer into a .NET wrapper object, choosing the wrapper by the given
        // class name.
        object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
        if (IPerformerRef != null) {
          // `as IDataObject` passes null rather than throwing if the wrapper does not implement
          // IDataObject. The mode gets the same unchecked enum cast as in setRunMode.
          IPerformerRef.SetStartValues(dataObject as IDataObject, progress, (PerformerRunMode) mode);
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", exception);}
      }
      if(exception != null) { throw exception; }
    }

    /// <summary>
    /// Same steps as setStartValues (GUID check, pointer wrap, null-tolerant cast) but forwards
    /// only the data object to Init.
    /// </summary>
    void IPMSPerformer.init(ref Guid riid, System.IntPtr pIDataObject) {
      System.Exception exception = null;
      bool loggingEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
      try {
        if (loggingEnabled) { ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");}
        ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
        // Wraps the incoming pointer into a .NET object before the interface cast on the next
        // lines.
        object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
        if (IPerformerRef != null) {
          IPerformerRef.Init(dataObject as IDataObject);
        }else {
          throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
        }
      }catch (System.Exception exc) {
        exception = ComUtils.ParseException(exc);
      }finally {
        if (loggingEnabled) { ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", exception);}
      }
      if(exception != null) { throw exception; }
    }
    
    /// <summary>
    /// Holds the COM-side handlers for performer-change events. It is non-null only while connected
    /// to the inner object's event.
    /// </summary>
    private PerformerNotifyAdapter performerNotifyAdapter;
    /// <summary>
    /// Guards against subscribing the adapter to the inner event more than once; it is set and
    /// cleared together with the adapter field.
    /// </summary>
    private bool performerConnected = false;

    /// <summary>
    /// Subscribes once, on the first COM handler. Later adds find performerConnected already true
    /// and reuse the existing adapter.
    /// </summary>
    private void ConnectToPerformerNotify(){
      if (performerConnected == false){
        IPerformerEvents pureObject = pureInnerObject as IPerformerEvents;
        if (pureObject != null){
          performerNotifyAdapter = new PerformerNotifyAdapter();
          // The inner object raises PerformerChanged into the adapter's AdoptedEvent, and the
          // adapter holds the COM handlers in ValueChangedDelegate.
          pureObject.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
          performerConnected = true;
        }
      }
    }

    /// <summary>
    /// Detaches only when the adapter has no handlers left. For example, after two adds and one
    /// remove the delegate is still non-null and the connection stays; the second remove makes it
    /// null and triggers the detach.
    /// </summary>
    private void DisconnectFromPerformerNotify(){
      if (performerConnected == true){
        if (performerNotifyAdapter.ValueChangedDelegate == null){
          IPerformerEvents pureObject = pureInnerObject as IPerformerEvents;
          if (pureObject != null){
            pureObject.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
            // Clearing the adapter and the flag together lets the next add build a fresh adapter
            // and subscribe again.
            performerNotifyAdapter = null;
            performerConnected = false;
          }
        }
      }
      // Called after every remove, whether or not a detach actually happened.
      GarbageCollector.SuggestCleanup();
    }

    /// <summary>
    /// The add accessor connects first so the adapter exists before the handler is combined into
    /// it. The remove accessor drops the handler first so the disconnect check sees the updated
    /// delegate. Reversing either order changes when the adapter is attached or detached.
    /// </summary>
    public event COMPerformerEventHandler onPerformerChanged{
      add{
        ConnectToPerformerNotify();
        performerNotifyAdapter.ValueChangedDelegate += value;
      }
      remove{
        performerNotifyAdapter.ValueChangedDelegate -= value;
        DisconnectFromPerformerNotify();
      }
    }

    /// <summary>
    /// Same lifecycle as the performer-change adapter, but for progress events.
    /// </summary>
    private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
    private bool progressConnected = false;

    /// <summary>
    /// Subscribes the progress adapter to the inner event only on the first COM handler.
    /// </summary>
    private void ConnectToPerformerProgressNotify(){
      if (progressConnected == false){
        IPerformerProgressEvents pureObject = pureInnerObject as IPerformerProgressEvents;
        if (pureObject != null){
          performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
          pureObject.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
          progressConnected = true;
        }
      }
    }

    /// <summary>
    /// Unsubscribes only after the last progress handler is gone, then clears the adapter and the
    /// flag.
    /// </summary>
    private void DisconnectFromPerformerProgressNotify(){
      if (progressConnected == true){
        if (performerProgressNotifyAdapter.ValueChangedDelegate == null){
          IPerformerProgressEvents pureObject = pureInnerObject as IPerformerProgressEvents;
          if (pureObject != null){
            pureObject.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
            performerProgressNotifyAdapter = null;
            progressConnected = false;
          }
        }
      }
      // Runs after every progress-handler removal, connected or not.
      GarbageCollector.SuggestCleanup();
    }

    /// <summary>
    /// Same accessor ordering as onPerformerChanged: connect before combining the handler, and
    /// remove the handler before checking whether to disconnect.
    /// </summary>
    public event COMPerformerProgressEventHandler onPerformerProgressChanged{
      add{
        ConnectToPerformerProgressNotify();
        performerProgressNotifyAdapter.ValueChangedDelegate += value;
      }
      remove{
        performerProgressNotifyAdapter.ValueChangedDelegate -= value;
        DisconnectFromPerformerProgressNotify();
      }
    }

    /// <summary>
    /// Same pattern again, but this adapter exposes innerDelegate for the inner event and
    /// UserProgressDelegate for the COM handlers.
    /// </summary>
    private UserProgressNotifyAdapter userProgressNotifyAdapter;
    private bool userProgressConnected = false;

    private void ConnectToUserProgressNotify(){
      if (userProgressConnected == false){
        IUserProgressEvents pureObject = pureInnerObject as IUserProgressEvents;
        if (pureObject != null){
          userProgressNotifyAdapter = new UserProgressNotifyAdapter();
          // innerDelegate, not AdoptedEvent, is what gets attached to the inner event, and the
          // same member is detached later.
          pureObject.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
          userProgressConnected = true;
        }
      }
    }

    /// <summary>
    /// Detaches when UserProgressDelegate becomes null, mirroring the two other disconnect methods.
    /// </summary>
    private void DisconnectToUserProgressNotify(){
      if (userProgressConnected == true){
        if (userProgressNotifyAdapter.UserProgressDelegate == null){
          IUserProgressEvents pureObject = pureInnerObject as IUserProgressEvents;
          if (pureObject != null){
            pureObject.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
            userProgressNotifyAdapter = null;
            userProgressConnected = false;
          }
        }
      }
      // Runs after every user-progress handler removal, whether or not a detach happened.
      GarbageCollector.SuggestCleanup();
    }

    /// <summary>
    /// Uses the same accessor ordering as the other two events, here applied to
    /// UserProgressDelegate.
    /// </summary>
    public event COMUserProgressEventHandler onUserProgress{
      add{
        ConnectToUserProgressNotify();
        userProgressNotifyAdapter.UserProgressDelegate += value;
      }
      remove{
        userProgressNotifyAdapter.UserProgressDelegate -= value;
        DisconnectToUserProgressNotify();
      }
    }

    /// <summary>
    /// Resolves the inner performer's type by its full name and, only when the current activation
    /// is an external COM one, creates it with its parameterless constructor. In any other context
    /// this constructor leaves PureDotnetObject unset.
    /// </summary>
    public CPMSDICOMExportMODPerformer() {
      try {
        Type classType = null;
        // The type is looked up by string at run time through AssemblyUtil, so a renamed or moved
        // class is only detected here, during construction.
        classType = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");
        if (ComUtils.callContextIsExternalCOMActivation()) {
          this.PureDotnetObject = Activator.CreateInstance(classType);
        }
      }catch(System.Exception exc) {
        // Any failure, including type lookup or instance creation, goes through
        // LogUnexpectedError, and its result is what the constructor throws.
        throw ComUtils.LogUnexpectedError(exc, true);
      }
    }

    /// <summary>
    /// Invoked during COM registration of the assembly. It passes true together with the class GUID
    /// (the same value as the Guid attribute above), a second GUID and a description string.
    /// </summary>
    [ComRegisterFunction]
    public static void COMRegisterFunction(Type type) {
      CustomRegistration.ComRegisterFunction(true, "{2433D08B-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
    }

    /// <summary>
    /// Uses the same helper and arguments as COMRegisterFunction with the flag set to false. Keep
    /// the GUIDs and description identical in both methods.
    /// </summary>
    [ComUnregisterFunction]
    public static void COMUnregisterFunction(Type type) {
      CustomRegistration.ComRegisterFunction(false, "{2433D08B-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
    }
  }
}
