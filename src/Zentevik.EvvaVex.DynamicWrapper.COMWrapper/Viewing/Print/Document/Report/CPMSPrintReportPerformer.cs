/*
 * Exposes a .NET report print performer to COM clients by wrapping an inner .NET object and
 * forwarding COM interface calls to it. Each COM method follows the same path: it sets a default
 * for its out value and optionally logs entry. It then casts the inner object to the matching .NET
 * interface and either forwards the call or throws FailException. Any error passes through
 * ComUtils.ParseException, is logged on exit and is rethrown. Three COM events are relayed through
 * adapter objects that are hooked to the inner object's .NET events when the first handler is
 * added and unhooked when the last one is removed.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Viewing.Print.Document.Report
{
    using TheComObject_PORT = IPMSCancel;
    using TheDotnetObject_PORT = Zentevik.EvvaVex.Public.Interfaces.Job.ICancel;

    using PortWrapper = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComBaseWrapper;
    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Guid = System.Guid;
    using ppIDataObject = System.IntPtr;
    using ppIDataDictionary = System.IntPtr;
    using pbstrVersion = System.String;
    using pbstrIssuer = System.String;
    using pbstrModality = System.String;
    using IDataAttributeFactory_PORT = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
    using ppIDataAttribute = System.IntPtr;
    using IDataAttributeValueFactory_PORT = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
    using ppIDataAttributeValue = System.IntPtr;
    using IDataObjectFactory_PORT = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
    using IGetDataDictionary_PORT = Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
    using IPerformer_PORT = Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;

    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM clients
    /// reach this class only through the interfaces it implements explicitly. The
    /// ComSourceInterfaces string lists three event source interfaces, separated by null characters
    /// as that attribute's string form requires. The three public events further down are what COM
    /// clients subscribe to through these source interfaces.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7A49C2E7-BEB0-4b56-A732-9BD3FB92F51A"),
     ProgId("CPMSPrintReportPerformer.EVM"),
     ComSourceInterfaces(
       "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0" +
     "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0" +
     "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    public class CPMSPrintReportPerformer : PortWrapper, TheComObject_PORT,
      IPMSDataAttributeFactory,
      IPMSDataAttributeValueFactory,
      IPMSDataObjectFactory,
      IPMSGetDataDictionary,
      IPMSPerformer
    {
        /// <summary>
        /// Re-evaluated on every access with an 'as' cast, so it yields null rather than throwing
        /// when the inner object does not implement ICancel. Each method below reads it once for
        /// the null check and again for the call.
        /// </summary>
        private TheDotnetObject_PORT ICancelRef { get { return PureInnerObject as TheDotnetObject_PORT; } }

        // IPMSCancel
        void TheComObject_PORT.abortRequest()
        {
            // Holds the exception to rethrow after the finally block has logged the exit. Null
            // means the call succeeded.
            System.Exception exception = null;
            // Looked up once per call, keyed by the COM interface name, so the entry and exit
            // logging below always agree even if the setting changes mid-call.
            bool logEnabled = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");

                // The cancel members need the inner object to implement ICancel. Otherwise a
                // FailException naming the inner type is thrown, and it goes through the same
                // catch and logging path as errors from the inner call.
                if (ICancelRef != null) ICancelRef.AbortRequest();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", exception); }
            // Thrown outside the try so the catch above does not intercept it again, and only
            // after LogExit has recorded it.
            if (exception != null) throw exception;
        }
       
        void TheComObject_PORT.getAbortFlag(out int pAbortFlag)
        {
            // The out value is set before anything can fail, so a caller that gets an error still
            // sees 0 rather than an unassigned value.
            pAbortFlag = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");

                // The COM side expects an integer flag, so the .NET bool is mapped to 1 for true
                // and 0 for false.
                if (ICancelRef != null) pAbortFlag = (ICancelRef.AbortFlag == true) ? 1 : 0;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", exception); }
            if (exception != null) throw exception;
        }
       
        void TheComObject_PORT.cancelRequest()
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");

                // Same forwarding pattern as abortRequest, but it calls the inner CancelRequest.
                if (ICancelRef != null) ICancelRef.CancelRequest();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", exception); }
            if (exception != null) throw exception;
        }
       
        void TheComObject_PORT.getCancelFlag(out int pCancelFlag)
        {
            pCancelFlag = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");

                // Bool-to-integer mapping as in getAbortFlag: true gives 1, false gives 0.
                if (ICancelRef != null) pCancelFlag = (ICancelRef.CancelFlag == true) ? 1 : 0;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", exception); }
            if (exception != null) throw exception;
        }
       

        /// <summary>
        /// The 'as' cast yields null when the inner object lacks the data attribute factory
        /// interface, which selects the FailException branch in the method below.
        /// </summary>
        private IDataAttributeFactory_PORT IDataAttributeFactoryRef { get { return PureInnerObject as IDataAttributeFactory_PORT; } }

        // IPMSDataAttributeFactory
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, System.String type, ref Guid riid, out ppIDataAttribute ppIDataAttribute)
        {
            // new IntPtr() is IntPtr.Zero, so on any failure the caller receives a null interface
            // pointer.
            ppIDataAttribute = new ppIDataAttribute();
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");

                Object newDotnetObject = null;
                // Tag arrives as a signed COM int and is reinterpreted as uint for the .NET
                // factory. In the default unchecked context, a Tag of -1 becomes 4294967295, so
                // tags with the high bit set keep their bit pattern.
                if (IDataAttributeFactoryRef != null) newDotnetObject = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                else
                    throw new FailException(PureInnerObject.GetType().FullName + 
                        " does not support interfaces " + 
                        "IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");   
                // ComUtils is given the new .NET object and the interface id the caller asked for,
                // and it fills the out pointer from them. Any error it raises takes the same catch
                // path as a failed factory call.
                ComUtils.returnPureAsRequestedCOMInterface(newDotnetObject, riid, ref ppIDataAttribute);
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception); }
            if (exception != null) throw exception;
        }
       

        /// <summary>
        /// Null when the inner object does not implement IDataAttributeValueFactory, which selects
        /// the FailException branch below.
        /// </summary>
        private IDataAttributeValueFactory_PORT IDataAttributeValueFactoryRef { get { return PureInnerObject as IDataAttributeValueFactory_PORT; } }

        // IPMSDataAttributeValueFactory
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, System.String type, ref Guid riid, out ppIDataAttributeValue ppIDataAttributeValue)
        {
            // The out pointer starts as IntPtr.Zero so callers get a null pointer if creation
            // fails.
            ppIDataAttributeValue = new ppIDataAttributeValue();
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");

                Object newDotnetObject = null;
                // The argument order differs from createDataAttribute: the representation comes
                // first and the Tag second. Tag is reinterpreted as uint in the same way as there.
                if (IDataAttributeValueFactoryRef != null) newDotnetObject = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation,(uint)Tag, type);
                else
                    throw new FailException(PureInnerObject.GetType().FullName + 
                        " does not support interfaces " + 
                        "IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");   
                // Fills the caller's out pointer with the new value object, exposed through the
                // interface requested by riid.
                ComUtils.returnPureAsRequestedCOMInterface(newDotnetObject, riid, ref ppIDataAttributeValue);
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception); }
            if (exception != null) throw exception;
        }
       

        /// <summary>
        /// Null when the inner object lacks IDataObjectFactory. In that case createDataObject
        /// throws FailException instead of forwarding.
        /// </summary>
        private IDataObjectFactory_PORT IDataObjectFactoryRef { get { return PureInnerObject as IDataObjectFactory_PORT; } }

        // IPMSDataObjectFactory
        void IPMSDataObjectFactory.createDataObject(System.String type, ref Guid riid, out ppIDataObject ppIDataObject)
        {
            // Defaults to IntPtr.Zero so a failed creation returns a null pointer.
            ppIDataObject = new ppIDataObject();
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");

                Object newDotnetObject = null;
                // The type string is forwarded unchanged, and the inner factory decides which data
                // object to build from it.
                if (IDataObjectFactoryRef != null) newDotnetObject = IDataObjectFactoryRef.CreateDataObject(type);
                else
                    throw new FailException(PureInnerObject.GetType().FullName + 
                        " does not support interfaces " + 
                        "IDataObjectFactoryRef or IPMSDataObjectFactoryRef");   
                // The created object reaches COM only through this call, which uses the caller's
                // riid to choose the interface handed back.
                ComUtils.returnPureAsRequestedCOMInterface(newDotnetObject, riid, ref ppIDataObject);
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception); }
            if (exception != null) throw exception;
        }
       

        /// <summary>
        /// Shared by getDictionary and getDataDictionaryId. Both fail with FailException when this
        /// cast yields null.
        /// </summary>
        private IGetDataDictionary_PORT IGetDataDictionaryRef { get { return PureInnerObject as IGetDataDictionary_PORT; } }

        // IPMSGetDataDictionary
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out ppIDataDictionary ppIDataDictionary)
        {
            // Defaults to IntPtr.Zero so the caller gets a null pointer on failure.
            ppIDataDictionary = new ppIDataDictionary();
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");

                Object newDotnetObject = null;
                // The dictionary is read from a property on the inner object, not created here.
                if (IGetDataDictionaryRef != null) newDotnetObject = IGetDataDictionaryRef.Dictionary;
                else
                    throw new FailException(PureInnerObject.GetType().FullName + 
                        " does not support interfaces " + 
                        "IGetDataDictionaryRef or IPMSGetDataDictionaryRef");   
                // The dictionary object is converted for the interface the caller requested via
                // riid.
                ComUtils.returnPureAsRequestedCOMInterface(newDotnetObject, riid, ref ppIDataDictionary);
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSGetDataDictionary.getDataDictionaryId(out pbstrVersion pbstrVersion, out pbstrIssuer pbstrIssuer, out pbstrModality pbstrModality)
        {
            // The chained assignment sets all three strings to null, so on failure the caller gets
            // null for each of them.
            pbstrModality = pbstrVersion = pbstrIssuer = null;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");

                // The three strings are read one after another. If a later read throws, the
                // earlier out values stay assigned, but the exception is still rethrown.
                if (IGetDataDictionaryRef != null) {
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception); }
            if (exception != null) throw exception;
        }
       

        /// <summary>
        /// Used by every IPMSPerformer member below. Each of them throws FailException when the
        /// inner object is not an IPerformer.
        /// </summary>
        private IPerformer_PORT IPerformerRef { get { return PureInnerObject as IPerformer_PORT; } }

        // IPMSPerformer
        void IPMSPerformer.destroy()
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");

                // Forwards to the inner Destroy. Nothing here releases the wrapper or unhooks the
                // event adapters.
                if (IPerformerRef != null) IPerformerRef.Destroy();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.enabledMode()
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");

                // Forwards to the inner EnabledMode. Any state change belongs to the inner
                // performer.
                if (IPerformerRef != null) IPerformerRef.EnabledMode();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.disabledMode()
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");

                // Forwards to the inner DisabledMode, and its effect can be read back through
                // isDisabled.
                if (IPerformerRef != null) IPerformerRef.DisabledMode();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.resume()
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");

                // Forwards to the inner Resume, using the same logging and error path as the other
                // performer calls.
                if (IPerformerRef != null) IPerformerRef.Resume();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.start()
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");

                // Forwards to the inner Start. Any inputs set through init or setStartValues are
                // held by the inner performer, not by this wrapper.
                if (IPerformerRef != null) IPerformerRef.Start();
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.setRunMode(int mode)
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");

                // The COM integer is cast straight to the PerformerRunMode enum with no range
                // check. Any int, including one the enum does not define, is passed through as
                // that numeric enum value.
                if (IPerformerRef != null) IPerformerRef.RunMode = (PerformerRunMode)mode;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.getRunMode(out int pMode)
        {
            // Defaults to 0 so a failing call still leaves the out value assigned.
            pMode = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");

                // The enum is returned as its underlying integer, so setRunMode(n) followed by
                // getRunMode returns n if the inner performer keeps the value it was given.
                if (IPerformerRef != null) pMode = (int)IPerformerRef.RunMode;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.getCompletion(out int pCompletion)
        {
            pCompletion = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");

                // The inner integer is passed through unchanged, with no scaling or clamping.
                if (IPerformerRef != null) pCompletion = IPerformerRef.Completion;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.getProgress(out int pProgress)
        {
            pProgress = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");

                // Passed through as is, like getCompletion.
                if (IPerformerRef != null) pProgress = IPerformerRef.Progress;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.isHanging(out int pFlag)
        {
            pFlag = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");

                // The bool is mapped to 1 or 0 for the COM caller.
                if (IPerformerRef != null) pFlag = (IPerformerRef.IsHanging == true) ? 1 : 0;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.isDisabled(out int pFlag)
        {
            pFlag = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");

                // The bool is mapped to 1 or 0, reflecting whatever enabledMode and disabledMode
                // did to the inner performer.
                if (IPerformerRef != null) pFlag = (IPerformerRef.IsDisabled == true) ? 1 : 0;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.getStatus(out int pStatus)
        {
            pStatus = 0;
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");

                // The Status enum is returned as its underlying integer value.
                if (IPerformerRef != null) pStatus = (int)IPerformerRef.Status;
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.getOutParameters(ref Guid riid, out ppIDataObject ppIDataObject)
        {
            // Starts as IntPtr.Zero so the caller gets a null pointer if the performer is missing
            // or the conversion fails.
            ppIDataObject = new ppIDataObject();
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");

                Object newDotnetObject = null;
                // Reads the inner performer's OutParameters object, which ComUtils then exposes
                // through the interface the caller asks for.
                if (IPerformerRef != null) newDotnetObject = IPerformerRef.OutParameters;
                else
                    throw new FailException(PureInnerObject.GetType().FullName + 
                        " does not support interfaces " + 
                        "IPerformerRef ");   
                // The riid is not checked here. Handling of the requested interface is left
                // entirely to the ComUtils helper.
                ComUtils.returnPureAsRequestedCOMInterface(newDotnetObject, riid, ref ppIDataObject);
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.getInParameters(ref Guid riid, out ppIDataObject ppIDataObject)
        {
            ppIDataObject = new ppIDataObject();
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");

                Object newDotnetObject = null;
                // Mirrors getOutParameters but reads the inner InParameters.
                if (IPerformerRef != null) newDotnetObject = IPerformerRef.InParameters;
                else
                    throw new FailException(PureInnerObject.GetType().FullName + 
                        " does not support interfaces " + 
                        "IPerformerRef ");   
                ComUtils.returnPureAsRequestedCOMInterface(newDotnetObject, riid, ref ppIDataObject);
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.setStartValues(ref Guid riid, ppIDataObject pIDataObject, int progress, int mode)
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");

                // Unlike the getters, which accept any riid, this input path checks that the
                // caller declared the incoming pointer as the IPMSDataObject interface before
                // touching it.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The raw COM pointer is wrapped as a .NET object under the CPMSDataObject wrapper
                // name. This happens before the IPerformer check, so the wrapper is built even
                // when the call then fails.
                Object newDotnetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                // The 'as' cast gives null if the wrapper does not implement IDataObject, and null
                // is then passed on to the inner SetStartValues. The mode integer is cast to
                // PerformerRunMode without a range check, as in setRunMode.
                if (IPerformerRef != null) IPerformerRef.SetStartValues(newDotnetObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, progress,(Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode);
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exception); }
            if (exception != null) throw exception;
        }
       
        void IPMSPerformer.init(ref Guid riid, ppIDataObject pIDataObject)
        {
            System.Exception exception = null;
            bool logEnabled = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logEnabled) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");

                // The same interface-id check as setStartValues runs before the incoming pointer
                // is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Converts the COM data object pointer into a .NET wrapper so the inner performer
                // receives a .NET IDataObject.
                Object newDotnetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                // The same 'as' cast as in setStartValues: a wrapper that is not an IDataObject
                // reaches Init as null.
                if (IPerformerRef != null) IPerformerRef.Init(newDotnetObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                else
                    throw new FailException(this.PureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef " );   
            }
            catch (System.Exception ex) { exception = ComUtils.ParseException(ex); }
            finally { if (logEnabled) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exception); }
            if (exception != null) throw exception;
        }
       
        #region PerformerNotify related definitions
        // Logical state
        private bool performerConnected = false;

        // Adapter instances
        private PerformerNotifyAdapter performerNotifyAdapter;

        // Methods
        private void ConnectToPerformerNotify()
        {
            // The flag makes repeated adds hook the inner event only once. Later adds only combine
            // onto the existing adapter's delegate.
            if (!this.performerConnected) {
                // Uses the pureInnerObject field directly. If the inner object does not raise
                // IPerformerEvents, no adapter is created and the flag stays false.
                IPerformerEvents innerSupportedNotification = this.pureInnerObject as IPerformerEvents;
                if (innerSupportedNotification != null) {
                    // A fresh adapter is made for each connection, since disconnecting drops the
                    // previous one.
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    // The adapter's AdoptedEvent is the single subscriber on the inner object. It
                    // relays to whatever ValueChangedDelegate holds.
                    innerSupportedNotification.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    this.performerConnected = true;
                }
            }
        }
        /// <summary>
        /// Undoes ConnectToPerformerNotify, but only once no COM handlers remain.
        /// </summary>
        private void DisconnectFromPerformerNotify() 
        {
            // After handlers A and B are added, removing A leaves B in ValueChangedDelegate, so
            // nothing is unhooked. Removing B leaves null, and the adapter is then detached.
            if (this.performerConnected && (performerNotifyAdapter.ValueChangedDelegate == null)) {
                IPerformerEvents innerSupportedNotification = this.pureInnerObject as IPerformerEvents;
                if (innerSupportedNotification != null) {
                    // This must be the same adapter instance that was hooked, which is why the
                    // adapter is cleared only after this line.
                    innerSupportedNotification.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;                    
                    this.performerNotifyAdapter = null;
                    // Resetting the flag lets the next add hook a new adapter.
                    this.performerConnected = false;
                }
            }
            // Runs on every remove, including removes that leave the connection in place.
            GarbageCollector.SuggestCleanup();
        }

        // Events
        /// <summary>
        /// COM Performer Event definition
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            // Connects first so the adapter exists before the handler is combined onto it.
            add {
                this.ConnectToPerformerNotify();
                // Delegate.Combine with a null first argument returns the new handler itself, so
                // the first subscriber becomes the whole delegate.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
            }
            remove {
                // The handler is removed before the disconnect check, so the check sees the
                // remaining handlers. Delegate.Remove takes out the last matching occurrence and
                // leaves null when none remain.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
                this.DisconnectFromPerformerNotify();
            }
        }

        #endregion

        #region PerformerProgressNotify related definitions
        // Logical state
        private bool progressConnected = false;

        // Adapter instances
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;

        // Methods
        private void ConnectToPerformerProgressNotify()
        {
            // Works the same way as the performer notify connection, but for progress events: the
            // inner event is hooked at most once.
            if (!this.progressConnected) {
                // If the inner object lacks IPerformerProgressEvents, the adapter stays unset and
                // progressConnected stays false.
                IPerformerProgressEvents innerSupportedNotification = this.pureInnerObject as IPerformerProgressEvents;
                if (innerSupportedNotification != null) {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    // One adapter subscription on the inner object fans out to all COM progress
                    // handlers through ValueChangedDelegate.
                    innerSupportedNotification.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    this.progressConnected = true;
                }
            }
        }
        private void DisconnectFromPerformerProgressNotify() 
        {
            // Unhooks only when connected and the last COM progress handler has been removed.
            if (this.progressConnected && (performerProgressNotifyAdapter.ValueChangedDelegate == null)) {
                IPerformerProgressEvents innerSupportedNotification = this.pureInnerObject as IPerformerProgressEvents;
                if (innerSupportedNotification != null) {
                    // Detaches the same adapter instance that was attached in
                    // ConnectToPerformerProgressNotify.
                    innerSupportedNotification.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;                    
                    this.performerProgressNotifyAdapter = null;
                    this.progressConnected = false;
                }
            }
            // Called on every remove, whether or not the connection was dropped.
            GarbageCollector.SuggestCleanup();
        }

        // Events
        /// <summary>
        /// COM Performer Progress Event definition
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add {
                // Ensures the progress adapter exists before the handler is combined onto its
                // delegate.
                this.ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
            }
            remove {
                // Removes the handler first, so DisconnectFromPerformerProgressNotify can tell
                // whether any handlers are left.
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
                this.DisconnectFromPerformerProgressNotify();
            }
        }

        #endregion
        #region UserProgressNotify related definitions
        // Logical state
        private bool userProgressConnected = false;

        // Adapter instances
        private UserProgressNotifyAdapter userProgressNotifyAdapter;

        // Methods
        private void ConnectToUserProgressNotify()
        {
            // User progress uses a different adapter shape from the other two events:
            // innerDelegate is hooked to the inner object, and COM handlers go in
            // UserProgressDelegate.
            if (!this.userProgressConnected) {
                // The cast targets the public IUserProgressEvents interface, not the COM
                // IPMSUserProgressNotify source interface.
                Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents innerSupportedNotification = this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
                if (innerSupportedNotification != null) {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // innerDelegate is the single subscriber on the inner object, and it must be
                    // the same reference that is removed on disconnect.
                    innerSupportedNotification.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    this.userProgressConnected = true;
                }
            }
        }
        private void DisconnectToUserProgressNotify() 
        {
            // Disconnects only when connected and UserProgressDelegate has become null after the
            // last removal.
            if (this.userProgressConnected && (userProgressNotifyAdapter.UserProgressDelegate == null)) {
                Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents innerSupportedNotification = this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
                if (innerSupportedNotification != null) {
                    // Unhooks innerDelegate and then drops the adapter, so a later add creates and
                    // hooks a new one.
                    innerSupportedNotification.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;                    
                    this.userProgressNotifyAdapter = null;
                    this.userProgressConnected = false;
                }
            }
            // Runs on every remove of a user progress handler.
            GarbageCollector.SuggestCleanup();
        }

        // Events
        /// <summary>
        /// COM User Progress Event definition
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add {
                this.ConnectToUserProgressNotify();
                // The first add connects and creates the adapter. Later adds combine onto the same
                // adapter's UserProgressDelegate.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
            }
            remove {
                // The handler is removed before the disconnect check, as in the other two events.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
                this.DisconnectToUserProgressNotify();
            }
        }
        #endregion

        #region Constructors
		/// <summary>
		/// Constructs new CPMSPrintReportPerformer.
		/// </summary>
        public CPMSPrintReportPerformer()
        {
            // Errors from resolving the type or creating the instance are caught below and
            // rethrown through ComUtils.LogUnexpectedError.
            try
            {
                System.Type pureType = null;
                // The inner implementation type is resolved by its full name at run time, not
                // referenced directly. If the lookup returns null, Activator.CreateInstance will
                // throw, and the catch below handles it.
                pureType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Viewing.Print.Document.Report.ReportPrintPerformer");
 
	            // The inner object is created only when ComUtils reports an external COM
	            // activation. Otherwise this constructor leaves PureDotnetObject unset.
	            if(ComUtils.callContextIsExternalCOMActivation())
	            {
		            // Requires a public parameterless constructor on the resolved type. The new
		            // object becomes the target of every forwarding call through PureInnerObject.
		            PureDotnetObject = System.Activator.CreateInstance(pureType);	            
	            }
            }
            catch(System.Exception ex)
            {
                // The true argument asks LogUnexpectedError to wrap the error as a COM exception,
                // and the result is thrown so activation fails.
                throw ComUtils.LogUnexpectedError(ex, /*wrapCOMException*/ true);
            }
        }
        #endregion

        #region Custom registration functions
        /// <summary>
        /// The runtime calls this when the assembly is registered for COM. It adds custom
        /// registration on top of the standard entries.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(System.Type type)
        {
            // true selects registration. The first GUID matches this class's Guid attribute, so
            // both must change together.
            CustomRegistration.ComRegisterFunction(
                true, 
                "{7A49C2E7-BEB0-4b56-A732-9BD3FB92F51A}", 
                "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}",
                "Print application"
            );
        }

        /// <summary>
        /// Called when the assembly is unregistered for COM.
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(System.Type type)
        {
            // Calls the same helper as registration with false, passing identical GUIDs and
            // description so it reverses exactly what was registered.
            CustomRegistration.ComRegisterFunction(
                false, 
                "{7A49C2E7-BEB0-4b56-A732-9BD3FB92F51A}", 
                "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}",
                "Print application"
            );
        }
        #endregion
    }
}
