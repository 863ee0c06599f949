/*
 * Exposes a .NET move performer to COM clients. The constructor may create the inner object from a
 * type name. Each explicit COM method then casts pureInnerObject to the matching .NET interface,
 * forwards the call, and converts results into COM shapes: ints for bools and enums, and interface
 * pointers chosen by a requested IID. Every method follows the same path: read the logging switch
 * for its interface, log entry, forward, capture any exception through ComUtils.ParseException,
 * log exit in finally, and rethrow only after finally has run. Three public events bridge the
 * inner object's .NET events to the COM source interfaces through adapter objects, subscribing on
 * the first handler and unsubscribing after the last one is removed.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
    using System.Runtime.InteropServices;
    
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.Job;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
    using IDataAttributeFactory = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
    using IDataAttributeValueFactory = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
    using IDataObjectFactory = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
    using IGetDataDictionary = Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
    using IPerformer = Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;

    /// <summary>
    /// COM wrapper for the DICOM network move performer.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9BE66A24-AEFF-11d3-8CCC-00C04F9DE824")]
    [ProgId("CPMSMoveNetworkPerformer.EVM")]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0" +
 "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgress" +
 "Notify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Cul" +
 "ture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Do" +
 "tnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.In" +
 "terface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    [ComVisible(true)]
    public class CPMSMoveNetworkPerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer
    {
        #region IPMSCancel

        /// <summary>
        /// Evaluated with an 'as' cast on every access, so it is null whenever the current inner
        /// object does not implement ICancel. Each IPMSCancel method tests it and raises a
        /// FailException instead of forwarding.
        /// </summary>
        private ICancel ICancelRef
        {
            get { return this.pureInnerObject as ICancel; }
        }

        /// <summary>
        /// Forwards an abort request to the inner object. An exception is never allowed to escape
        /// from inside try; it is captured so exit logging can record it, then thrown after
        /// finally.
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            // Holds the converted failure and stays null on success, so the final check rethrows
            // nothing.
            System.Exception exception = null;
            // Read once per call and keyed by the interface name, so entry and exit logging stay
            // paired even if the setting changes while the call runs.
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                // The log entry names the assembly, the runtime type and the qualified COM method,
                // matching the string passed to LogExit below.
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest"); }
                // When the inner object lacks ICancel, a FailException naming its runtime type is
                // thrown. It goes through the same capture path as any error raised by
                // AbortRequest itself.
                if (ICancelRef != null) { ICancelRef.AbortRequest(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "); }
            }
            catch (System.Exception e)
            {
                // The caught exception is replaced by whatever ComUtils.ParseException returns,
                // and that value, not the original, is what the COM caller finally receives.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Runs on both success and failure and receives the captured exception (null on
                // success), so the exit record shows the outcome before the exception propagates.
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", exception); }
            }

            // Thrown outside the try block so the catch above does not capture it a second time.
            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Reports the inner AbortFlag as an int, because the COM signature has no bool: true
        /// becomes 1 and false becomes 0.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
            // Preset so the out parameter is definitely assigned on every path, including when the
            // cast fails and no flag is read; a failing call leaves 0 here.
            pAbortFlag = 0;

            // Same capture-then-rethrow holder as in abortRequest.
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag"); }
                // The conditional maps the bool to exactly 1 or 0, so callers can compare against
                // those two values only.
                if (ICancelRef != null) { pAbortFlag = (ICancelRef.AbortFlag ? 1 : 0); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "); }
            }
            catch (System.Exception e)
            {
                // Conversion happens here for both the FailException above and any exception from
                // reading AbortFlag.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", exception); }
            }

            // Rethrown after the exit log line has been written.
            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Forwards a cancel request using the same pattern as abortRequest. Cancel and abort are
        /// separate requests on the inner object, each with its own flag getter below.
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest"); }
                // Only CancelRequest is called; the abort state is not touched here.
                if (ICancelRef != null) { ICancelRef.CancelRequest(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Mirrors getAbortFlag for the inner CancelFlag, mapping true to 1 and false to 0.
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
            // Preset to 0 so the out parameter is assigned even when the inner object does not
            // support ICancel.
            pCancelFlag = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag"); }
                // Reads CancelFlag once per call; the value is not cached, so each call reflects
                // the inner object's current state.
                if (ICancelRef != null) { pCancelFlag = (ICancelRef.CancelFlag ? 1 : 0); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", exception); }
            }

            if (exception != null) { throw exception; }
        }

        #endregion

        #region IPMSDataAttributeFactory

        /// <summary>
        /// Cast per access like the other Ref properties; createDataAttribute depends on it and
        /// fails when the inner object does not implement the factory interface.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef
        {
            get { return this.pureInnerObject as IDataAttributeFactory; }
        }

        /// <summary>
        /// Creates a data attribute through the inner factory and returns it as a raw COM pointer
        /// for the interface identified by riid.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref System.Guid riid, out System.IntPtr ppIDataAttribute)
        {
            // Preset so the pointer is IntPtr.Zero on every path that does not reach the
            // conversion step.
            ppIDataAttribute = System.IntPtr.Zero;

            System.Exception exception = null;
            // Logging switch for this call, looked up under the factory interface's name.
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute"); }
                // Starts null and is replaced only by a successful forward. The int Tag is cast to
                // uint for the .NET call; under default unchecked conversion the bit pattern is
                // kept, so a tag passed from COM as -1 arrives as 4294967295.
                // ComUtils.returnPureAsRequestedCOMInterface then writes the result into
                // ppIDataAttribute using riid.
                object returnObjectLocal = null;
                // ########################  
                // #   Method call start  #
                // ########################
                if (IDataAttributeFactoryRef != null) { returnObjectLocal = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef"); }
                // ############################
                // #   Method call end        #
                // #   Return value available #
                // ############################
                ComUtils.returnPureAsRequestedCOMInterface(returnObjectLocal, riid, ref ppIDataAttribute);
            }
            catch (System.Exception e)
            {
                // Failures from the cast check, the factory call or the pointer conversion all
                // land here.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Exit logging covers the pointer conversion as well as the factory call.
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception); }
            }

            // Rethrown after logging; ppIDataAttribute may still be IntPtr.Zero at this point.
            if (exception != null) { throw exception; }
        }

        #endregion
        #region IPMSDataAttributeValueFactory

        /// <summary>
        /// Resolved per access; null when the inner object does not implement
        /// IDataAttributeValueFactory.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get { return this.pureInnerObject as IDataAttributeValueFactory; }
        }

        /// <summary>
        /// The COM parameter order here puts the representation before Tag, unlike
        /// createDataAttribute. Each method forwards its arguments in the order its own .NET method
        /// takes them.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref System.Guid riid, out System.IntPtr ppIDataAttributeValue)
        {
            // Preset to IntPtr.Zero so the out pointer is assigned on every path.
            ppIDataAttributeValue = System.IntPtr.Zero;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue"); }
                // Starts null. Tag gets the same int-to-uint cast as in createDataAttribute before
                // CreateDataAttributeValue runs, and the result is converted to the interface
                // named by riid.
                object returnObjectLocal = null;
                // ########################  
                // #   Method call start  #
                // ########################
                if (IDataAttributeValueFactoryRef != null) { returnObjectLocal = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef"); }
                // ############################
                // #   Method call end        #
                // #   Return value available #
                // ############################
                ComUtils.returnPureAsRequestedCOMInterface(returnObjectLocal, riid, ref ppIDataAttributeValue);
            }
            catch (System.Exception e)
            {
                // Any failure, including one during the pointer conversion, is captured here.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Exit log written before the captured exception propagates.
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception); }
            }

            // Rethrown outside try so the catch above does not see it again.
            if (exception != null) { throw exception; }
        }

        #endregion
        #region IPMSDataObjectFactory

        /// <summary>
        /// Resolved per access; createDataObject fails with FailException when this is null.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef
        {
            get { return this.pureInnerObject as IDataObjectFactory; }
        }

        /// <summary>
        /// Creates a data object by type string through the inner factory and hands it back as the
        /// COM interface requested by riid.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            // Preset so the out pointer is assigned even when the forward fails.
            ppIDataObject = System.IntPtr.Zero;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject"); }
                // Starts null and receives the result of CreateDataObject(type), which is then
                // written to ppIDataObject according to riid.
                object returnObjectLocal = null;
                // ########################  
                // #   Method call start  #
                // ########################
                if (IDataObjectFactoryRef != null) { returnObjectLocal = IDataObjectFactoryRef.CreateDataObject(type); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef"); }
                // ############################
                // #   Method call end        #
                // #   Return value available #
                // ############################
                ComUtils.returnPureAsRequestedCOMInterface(returnObjectLocal, riid, ref ppIDataObject);
            }
            catch (System.Exception e)
            {
                // Captures failures from both the factory call and the conversion.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Exit logging under the IPMSDataObjectFactory name, paired with the entry above.
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception); }
            }

            // Thrown after logging completes.
            if (exception != null) { throw exception; }
        }

        #endregion

        #region IPMSGetDataDictionary

        /// <summary>
        /// Resolved per access; both dictionary methods below rely on it.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get { return this.pureInnerObject as IGetDataDictionary; }
        }

        /// <summary>
        /// Returns the inner object's Dictionary property as a COM pointer for the interface named
        /// by riid.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out System.IntPtr ppIDataDictionary)
        {
            // Preset to IntPtr.Zero for paths that never reach the conversion.
            ppIDataDictionary = System.IntPtr.Zero;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary"); }
                // Starts null and is replaced by the Dictionary property value before conversion.
                object returnObjectLocal = null;
                // ########################  
                // #   Method call start  #
                // ########################
                if (IGetDataDictionaryRef != null) { returnObjectLocal = IGetDataDictionaryRef.Dictionary; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef"); }
                // ############################
                // #   Method call end        #
                // #   Return value available #
                // ############################
                ComUtils.returnPureAsRequestedCOMInterface(returnObjectLocal, riid, ref ppIDataDictionary);
            }
            catch (System.Exception e)
            {
                // Captures failures from the property read or the conversion.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Exit log line for getDictionary.
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception); }
            }

            // Rethrown once logging is done.
            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Returns the three identifying strings of the inner data dictionary, read in the order
        /// version, issuer, modality.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three are nulled first so none is left unassigned if the cast fails or one of
            // the reads throws partway.
            pbstrModality = pbstrIssuer = pbstrVersion = null;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId"); }
                // Each read below re-evaluates IGetDataDictionaryRef, so the inner object is cast
                // four times in this branch.
                if (IGetDataDictionaryRef != null)
                {
                    // If this or a later read throws, strings already read stay in their out
                    // parameters, but the exception is still rethrown.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef"); }
            }
            catch (System.Exception e)
            {
                // Captured so the exit log runs before propagation.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                // Exit logging for getDataDictionaryId.
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception); }
            }

            // Rethrown after finally completes.
            if (exception != null) { throw exception; }
        }

        #endregion
        #region IPMSPerformer

        /// <summary>
        /// Resolved per access; every IPMSPerformer method below tests it and raises a
        /// FailException if it is null.
        /// </summary>
        private IPerformer IPerformerRef
        {
            get { return this.pureInnerObject as IPerformer; }
        }

        /// <summary>
        /// Forwards Destroy to the inner performer. The wrapper keeps its reference to the inner
        /// object, and nothing here stops later calls.
        /// </summary>
        void IPMSPerformer.destroy()
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy"); }
                // Direct forward with no arguments; any exception from Destroy is captured by the
                // catch below.
                if (IPerformerRef != null) { IPerformerRef.Destroy(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Forwards EnabledMode to the inner performer without changing any state in the wrapper.
        /// </summary>
        void IPMSPerformer.enabledMode()
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode"); }
                // The inner object's IsDisabled, reported by isDisabled below, comes from the
                // inner performer, not from the wrapper.
                if (IPerformerRef != null) { IPerformerRef.EnabledMode(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Forwards DisabledMode; the counterpart of enabledMode.
        /// </summary>
        void IPMSPerformer.disabledMode()
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode"); }
                if (IPerformerRef != null) { IPerformerRef.DisabledMode(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Forwards Resume to the inner performer with the usual capture and rethrow pattern.
        /// </summary>
        void IPMSPerformer.resume()
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume"); }
                if (IPerformerRef != null) { IPerformerRef.Resume(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Forwards Start; the inner performer decides whether init or setStartValues must have
        /// been called first.
        /// </summary>
        void IPMSPerformer.start()
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start"); }
                if (IPerformerRef != null) { IPerformerRef.Start(); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Casting an int to PerformerRunMode does not check that the value is a defined member, so
        /// any int reaches the inner RunMode setter unchanged.
        /// </summary>
        void IPMSPerformer.setRunMode(int mode)
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode"); }
                // Any checking of the mode value is left to the inner setter.
                if (IPerformerRef != null) { IPerformerRef.RunMode = (PerformerRunMode)mode; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Returns the inner RunMode as its underlying integer value, so a mode set through
        /// setRunMode reads back as the same int.
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode)
        {
            // Preset to 0 so a failed call still assigns the out parameter.
            pMode = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode"); }
                if (IPerformerRef != null) { pMode = (int)IPerformerRef.RunMode; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Passes the inner Completion integer through unchanged; no scaling or range check happens
        /// here.
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion)
        {
            // Preset to 0 for the failure paths.
            pCompletion = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion"); }
                if (IPerformerRef != null) { pCompletion = IPerformerRef.Completion; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Passes the inner Progress integer through unchanged, like getCompletion.
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress)
        {
            // Preset to 0 so the out value is defined when the forward fails.
            pProgress = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress"); }
                if (IPerformerRef != null) { pProgress = IPerformerRef.Progress; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Reports the inner IsHanging flag as 1 or 0.
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag)
        {
            // Preset to 0, the same value as false.
            pFlag = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging"); }
                if (IPerformerRef != null) { pFlag = (IPerformerRef.IsHanging ? 1 : 0); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Reports the inner IsDisabled flag as 1 or 0.
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag)
        {
            // Preset to 0, so a failed call reads the same as not disabled if the caller ignores
            // the error.
            pFlag = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled"); }
                if (IPerformerRef != null) { pFlag = (IPerformerRef.IsDisabled ? 1 : 0); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Returns the inner Status enum as its underlying int.
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus)
        {
            // Preset to 0 for paths that never read Status.
            pStatus = 0;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus"); }
                if (IPerformerRef != null) { pStatus = (int)IPerformerRef.Status; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Returns the inner OutParameters object as a COM pointer for the interface named by riid.
        /// </summary>
        void IPMSPerformer.getOutParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            // Preset to IntPtr.Zero.
            ppIDataObject = System.IntPtr.Zero;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters"); }
                // Starts null and receives OutParameters, then is converted through ComUtils
                // according to riid.
                object returnObjectLocal = null;
                // ########################  
                // #   Method call start  #
                // ########################
                if (IPerformerRef != null) { returnObjectLocal = IPerformerRef.OutParameters; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
                // ############################
                // #   Method call end        #
                // #   Return value available #
                // ############################
                ComUtils.returnPureAsRequestedCOMInterface(returnObjectLocal, riid, ref ppIDataObject);
            }
            catch (System.Exception e)
            {
                // Captures failures from the read and from the conversion.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Counterpart of getOutParameters for the inner InParameters object, using the same
        /// conversion path.
        /// </summary>
        void IPMSPerformer.getInParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
        {
            // Preset to IntPtr.Zero.
            ppIDataObject = System.IntPtr.Zero;

            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters"); }
                // Starts null and receives InParameters before conversion to the requested
                // interface.
                object returnObjectLocal = null;
                // ########################  
                // #   Method call start  #
                // ########################
                if (IPerformerRef != null) { returnObjectLocal = IPerformerRef.InParameters; }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
                // ############################
                // #   Method call end        #
                // #   Return value available #
                // ############################
                ComUtils.returnPureAsRequestedCOMInterface(returnObjectLocal, riid, ref ppIDataObject);
            }
            catch (System.Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Takes a data object as a raw COM pointer, wraps it as a .NET object, and forwards it
        /// with progress and mode to SetStartValues. The steps run in a fixed order: check the IID,
        /// wrap the pointer, then forward.
        /// </summary>
        void IPMSPerformer.setStartValues(ref System.Guid riid, System.IntPtr pIDataObject, int progress, int mode)
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues"); }
                // The riid check runs before the pointer is wrapped, so if it throws, no wrapper
                // is built and the failure is captured like any other.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // ########################  
                // #   Conversion parameter  #  IntPtr pIDataObject  ==>  object
                // ########################
                var pIDataObjectDynamicWrapperObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                // ########################  
                // #   Method call start  #
                // ########################
                if (IPerformerRef != null) { IPerformerRef.SetStartValues(pIDataObjectDynamicWrapperObject as Public.Interfaces.DataAccess.DataObject.IDataObject, progress, (PerformerRunMode)mode); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                // Errors from the IID check, the wrapping or SetStartValues all arrive here.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Same path as setStartValues without progress or mode. The 'as' cast yields null when the
        /// wrapper does not implement IDataObject, and in that case Init receives null instead of
        /// this method failing.
        /// </summary>
        void IPMSPerformer.init(ref System.Guid riid, System.IntPtr pIDataObject)
        {
            System.Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logging) { ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init"); }
                // Checked first, so the wrapper factory only ever sees a pointer whose declared
                // IID matched.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // ########################  
                // #   Conversion parameter  #  IntPtr pIDataObject  ==>  object
                // ########################
                var pIDataObjectDynamicWrapperObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                // ########################  
                // #   Method call start  #
                // ########################
                if (IPerformerRef != null) { IPerformerRef.Init(pIDataObjectDynamicWrapperObject as Public.Interfaces.DataAccess.DataObject.IDataObject); }
                else { throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef "); }
            }
            catch (System.Exception e)
            {
                // Captures failures from any of the three steps.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging) { ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exception); }
            }

            if (exception != null) { throw exception; }
        }

        /// <summary>
        /// Adapter that receives the inner PerformerChanged event and invokes the COM handlers held
        /// in its ValueChangedDelegate. It is non-null only while performerConnected is true.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter;
        /// <summary>
        /// True while this wrapper is subscribed to the inner PerformerChanged event; it prevents a
        /// second subscription when more handlers are added.
        /// </summary>
        private bool performerConnected;

        /// <summary>
        /// Subscribes the adapter to the inner event at most once, however many COM handlers are
        /// added.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            // Repeat calls return here, so the existing adapter and its handler chain are kept.
            if (performerConnected) { return; }
            // If the inner object does not expose IPerformerEvents, nothing is created and the
            // flag stays false.
            IPerformerEvents viaInterface = this.pureInnerObject as IPerformerEvents;
            if (viaInterface != null)
            {
                // A fresh adapter starts with an empty handler chain.
                performerNotifyAdapter = new PerformerNotifyAdapter();
                viaInterface.PerformerChanged +=
                    performerNotifyAdapter.AdoptedEvent;
                // Set only after the subscription succeeds.
                performerConnected = true;
            }
        }

        /// <summary>
        /// Unsubscribes from the inner event only when no COM handler remains in the adapter's
        /// chain.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            // Delegate.Remove returns null once the last handler is gone, which is what triggers
            // the unhook. Example: two adds give one inner subscription; removing one leaves the
            // chain non-null, so the subscription stays; removing the second makes it null, and
            // the inner event is unhooked.
            if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerEvents viaInterface = this.pureInnerObject as IPerformerEvents;
                if (viaInterface != null)
                {
                    viaInterface.PerformerChanged -=
                        performerNotifyAdapter.AdoptedEvent;
                    // Dropping the adapter means the next add builds a new one with an empty
                    // chain.
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Called on every removal, whether or not the subscription was actually dropped.
            EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// COM-facing event. Handlers are kept in the adapter's chain, not in a field of this
        /// class.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                // Connecting first ensures the adapter exists before its chain is extended.
                // Delegate.Combine with a null chain returns just the new handler.
                ConnectToPerformerNotify();
                performerNotifyAdapter.ValueChangedDelegate =
                    (COMPerformerEventHandler)
                    System.Delegate.Combine(
                    performerNotifyAdapter.ValueChangedDelegate,
                    value);
            }
            // Removes the handler from the adapter's chain, then lets the disconnect step decide
            // whether to unhook.
            remove
            {
                performerNotifyAdapter.ValueChangedDelegate =
                    (COMPerformerEventHandler)
                    System.Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate,
                    value);
                // Must follow the Delegate.Remove call, because the disconnect test reads the
                // updated chain.
                DisconnectFromPerformerNotify();
            }
        }

        /// <summary>
        /// Progress-event counterpart of performerNotifyAdapter; it exists only while
        /// progressConnected is true.
        /// </summary>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        /// <summary>
        /// Guards against subscribing the progress adapter to the inner event twice.
        /// </summary>
        private bool progressConnected;

        /// <summary>
        /// Same once-only subscription as ConnectToPerformerNotify, but for
        /// PerformerProgressChanged through IPerformerProgressEvents.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (progressConnected) { return; }
            // Leaves the progress flag false when the inner object lacks IPerformerProgressEvents.
            IPerformerProgressEvents viaInterface = this.pureInnerObject as IPerformerProgressEvents;
            if (viaInterface != null)
            {
                // New adapter with an empty handler chain.
                performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                viaInterface.PerformerProgressChanged +=
                    performerProgressNotifyAdapter.AdoptedEvent;
                progressConnected = true;
            }
        }

        /// <summary>
        /// Unhooks the progress adapter only when its handler chain has become null.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            // Both conditions are needed: the adapter must be connected and must have no handlers
            // left.
            if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerProgressEvents viaInterface = this.pureInnerObject as IPerformerProgressEvents;
                if (viaInterface != null)
                {
                    viaInterface.PerformerProgressChanged -=
                        performerProgressNotifyAdapter.AdoptedEvent;
                    // The next add after this point creates a new progress adapter.
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }
            }
            // Runs on every removal, as in the performer-change disconnect.
            EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// COM-facing progress event, stored in the progress adapter's chain.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                // Ensures the adapter exists and is subscribed before the handler is combined into
                // its chain.
                ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate =
                    (COMPerformerProgressEventHandler)
                    System.Delegate.Combine(
                    performerProgressNotifyAdapter.ValueChangedDelegate,
                    value);
            }
            remove
            {
                // The handler is removed first so the disconnect check below sees the reduced
                // chain.
                performerProgressNotifyAdapter.ValueChangedDelegate =
                    (COMPerformerProgressEventHandler)
                    System.Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate,
                    value);
                // Unsubscribes from the inner event only if this was the last handler.
                DisconnectFromPerformerProgressNotify();
            }
        }

        /// <summary>
        /// Adapter for user-progress notifications. Unlike the other two adapters, it subscribes to
        /// the inner event through innerDelegate and keeps COM handlers in UserProgressDelegate.
        /// </summary>
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
        /// <summary>
        /// True while innerDelegate is attached to the inner UserProgressChanged event.
        /// </summary>
        private bool userProgressConnected;

        /// <summary>
        /// Attaches the adapter's innerDelegate to the inner event once, when the inner object
        /// implements IUserProgressEvents.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            // Repeat calls keep the existing adapter and its handlers.
            if (userProgressConnected) { return; }
            IUserProgressEvents viaInterface = this.pureInnerObject as IUserProgressEvents;
            if (viaInterface != null)
            {
                userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                // The member attached here is innerDelegate, and the same member is detached in
                // the disconnect method.
                viaInterface.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                userProgressConnected = true;
            }
        }

        /// <summary>
        /// Detaches innerDelegate only after UserProgressDelegate has become null, that is, after
        /// the last COM handler is removed.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            // Connected plus an empty UserProgressDelegate chain is the only case that unhooks.
            if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
            {
                IUserProgressEvents viaInterface = this.pureInnerObject as IUserProgressEvents;
                if (viaInterface != null)
                {
                    viaInterface.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                    // Cleared so the next add starts a new adapter.
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
            // Called on every removal, whether or not anything was detached.
            EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// COM-facing user-progress event backed by the adapter's UserProgressDelegate chain.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                // Connect runs before Combine so the adapter is in place; Combine with a null
                // chain yields just the new handler.
                ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate =
                    (COMUserProgressEventHandler)
                    System.Delegate.Combine(
                    userProgressNotifyAdapter.UserProgressDelegate,
                    value);
            }
            remove
            {
                // The chain is reduced first so the disconnect step sees whether any handlers are
                // left.
                userProgressNotifyAdapter.UserProgressDelegate =
                    (COMUserProgressEventHandler)
                    System.Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate,
                    value);
                // Detaches from the inner event only when that chain is now null.
                DisconnectToUserProgressNotify();
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public CPMSMoveNetworkPerformer()
        {
            // All construction failures are routed through ComUtils.LogUnexpectedError below.
            try
            {
                System.Type pureType = null;
                // The inner implementation type is resolved by its full name through AssemblyUtil
                // rather than through a compile-time reference.
                pureType = EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.DICOMNetworkMovePerformer");
                // An instance is created and assigned to PureDotnetObject only when ComUtils
                // reports an external COM activation. Otherwise this constructor does not assign
                // it.
                if (ComUtils.callContextIsExternalCOMActivation()) { PureDotnetObject = System.Activator.CreateInstance(pureType); }
            }
            catch (System.Exception e)
            {
                // Any failure, including an unresolved type reaching CreateInstance, is passed to
                // LogUnexpectedError. The exception it returns is thrown, so construction fails.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }

        /// <summary>
        /// Invoked during COM registration of this type; 'new' hides the base class member of the
        /// same name. The first GUID matches this class's Guid attribute, and true selects
        /// registration.
        /// </summary>
        [ComRegisterFunction]
        public static new void COMRegisterFunction(System.Type type) { CustomRegistration.ComRegisterFunction(true, "{9BE66A24-AEFF-11d3-8CCC-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application"); }

        /// <summary>
        /// Passes the same GUIDs and name as the registration function but with false, so the
        /// matching entries are removed on unregistration.
        /// </summary>
        [ComUnregisterFunction]
        public static new void COMUnregisterFunction(System.Type type) { CustomRegistration.ComRegisterFunction(false, "{9BE66A24-AEFF-11d3-8CCC-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application"); }

    }
}
