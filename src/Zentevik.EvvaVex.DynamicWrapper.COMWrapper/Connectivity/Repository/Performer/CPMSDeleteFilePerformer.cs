/*
 * Makes a .NET performer object usable from COM: the class is registered under a fixed CLSID and
 * ProgID, and when COM activates it externally its constructor creates an instance of a type
 * resolved by name. Each COM interface method casts the base class's pureInnerObject to the
 * matching .NET interface and forwards the call, converting ints, enums, bools and interface
 * pointers on the way; a missing interface becomes a FailException. All of these methods share one
 * shape: optional entry logging, exceptions passed through ComUtils.ParseException, exit logging
 * in finally, then a rethrow. Three COM event sources are bridged to .NET events on the inner
 * object through notify adapters, which are hooked on the first COM subscription and unhooked once
 * the last handler is removed.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
    /// <summary>
    /// ClassInterfaceType.None stops interop from generating a class interface, so COM clients
    /// reach this object only through the interfaces it implements, with IPMSPerformer as the
    /// default. The Guid value must stay identical to the first GUID string passed to
    /// CustomRegistration in the register and unregister functions at the end of the class, or
    /// registration will write keys for a different CLSID. ComSourceInterfaces names the three
    /// outgoing interfaces whose methods COM interop binds by name to the public events below.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer))]
    [global::System.Runtime.InteropServices.Guid("2433D085-AF0A-11d3-8CCC-00C04F9DE824")]
    [global::System.Runtime.InteropServices.ComSourceInterfaces(typeof(global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify), typeof(global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify), typeof(global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify))]
    [global::System.Runtime.InteropServices.ProgId("CPMSDeleteFilePerformer.EVM")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public class CPMSDeleteFilePerformer : global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComBaseWrapper,
        global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel,
        global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory,
        global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory,
        global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory,
        global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary,
        global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
    {
        #region Private

        // Receives PerformerChanged from the inner object and holds the COM-side handler chain in
        // its ValueChangedDelegate. It is created lazily by ConnectToPerformerNotify and set back
        // to null when the last COM handler is removed.
        private global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter performerNotifyAdapter = null;
        // Guards against subscribing the adapter to the inner object twice. It is true only
        // between a successful connect and the matching disconnect, and it decides whether a later
        // add reuses the existing adapter and its handler chain.
        private bool performerConnected = false;
        // Same lifecycle as performerNotifyAdapter, but for PerformerProgressChanged: it is
        // created on the first progress subscription and dropped once its ValueChangedDelegate
        // chain is empty again.
        private global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
        // Set only when the inner object actually implements IPerformerProgressEvents and the
        // adapter has been attached. It stays false if the cast fails, so every later add runs the
        // connect attempt again.
        private bool progressConnected = false;
        // Carries the user-progress bridge. Unlike the other two adapters, it exposes
        // innerDelegate for the .NET event and UserProgressDelegate for the COM handler chain.
        private global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter userProgressNotifyAdapter = null;
        // Tracks whether userProgressNotifyAdapter.innerDelegate is currently attached to the
        // inner object's UserProgressChanged event, so that connect and disconnect stay paired.
        private bool userProgressConnected = false;

        #endregion

        #region IPMSCancelRef

        // Re-evaluated on every access with an as-cast, so it yields null rather than throwing
        // when the inner object does not implement ICancel. Each IPMSCancel method checks it for
        // null before use.
        private global::Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef
        {
            get { return pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.ICancel; }
        }

        // Forwards an abort request to the inner object. Like every COM method in this class, it
        // reports failure by throwing after logging, never by returning a status, and it leaves
        // nothing half-done in this wrapper because the wrapper holds no state for cancel.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest()
        {
            // Holds the converted exception across the finally block so the exit log can record it
            // before it is rethrown.
            global::System.Exception error = null;
            // Read once per call so that entry and exit logging are switched by the same decision,
            // even if the setting changes while the call is running.
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSCancel");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.abortRequest");

                // When the inner object lacks ICancel, the call turns into a FailException that
                // names the concrete inner type, which makes the mismatch visible in the exit log.
                if (this.ICancelRef != null)
                {
                    this.ICancelRef.AbortRequest(
                    );
                }
                else
                {
                    // Thrown inside the try on purpose, so that it goes through ParseException and
                    // the exit log exactly like a failure raised by the inner object.
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                // Every exception, including the FailException above, is replaced by whatever
                // ParseException returns; that object, not the original, is logged and rethrown.
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                // Runs on both success and failure, and receives a null error on success, so the
                // log pairs each entry with an exit.
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.abortRequest", error);
            }

            // The rethrow sits after finally so the exit log has already been written. COM interop
            // then maps the exception to the HRESULT the caller sees.
            if (error != null)
            {
                throw error;
            }
        }

        // Reports the inner object's AbortFlag to COM as an int rather than a bool.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(out int pAbortFlag)
        {

            // The out value is preset to 0 before anything can throw, so the caller never receives
            // an unassigned value on the failure path.
            pAbortFlag = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSCancel");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.getAbortFlag");

                if (this.ICancelRef != null)
                {
                    // True maps to 1 and false to 0; for example, an inner AbortFlag of true gives
                    // pAbortFlag = 1. No other values are produced.
                    pAbortFlag = (this.ICancelRef.AbortFlag) ? 1 : 0;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.getAbortFlag", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Forwards a cancel request to the inner ICancel, using the same logging and error funnel
        // as abortRequest.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest()
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSCancel");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.cancelRequest");

                if (this.ICancelRef != null)
                {
                    this.ICancelRef.CancelRequest(
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.cancelRequest", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Exposes the inner object's CancelFlag to COM as 1 or 0, preset to 0 so a failed call
        // leaves a defined value.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(out int pCancelFlag)
        {

            pCancelFlag = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSCancel");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.getCancelFlag");

                if (this.ICancelRef != null)
                {
                    // Same bool-to-int mapping as getAbortFlag: a CancelFlag of false gives 0.
                    pCancelFlag = (this.ICancelRef.CancelFlag) ? 1 : 0;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSCancel.getCancelFlag", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        #endregion

        #region IDataAttributeFactoryRef

        // Null whenever the inner object does not implement IDataAttributeFactory.
        // createDataAttribute relies on that null to choose the FailException branch.
        private global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get { return pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory; }
        }

        // Creates a data attribute through the inner factory and returns it to COM as the
        // interface the caller asks for via riid. The result reaches COM only through the ref
        // pointer filled by returnPureAsRequestedCOMInterface.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, global::System.String type, ref global::System.Guid riid, out global::System.IntPtr ppIDataAttribute)
        {
            // Zeroed first so that a failed call hands COM a null pointer instead of leftover
            // data.
            ppIDataAttribute = global::System.IntPtr.Zero;
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSDataAttributeFactory");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSDataAttributeFactory.createDataAttribute");

                // Stays null until the factory call succeeds; the conversion step below is reached
                // only when that call returned without throwing.
                object registeredPureObject = null;
                if (this.IDataAttributeFactoryRef != null)
                {
                    // The int from COM is cast to UInt32, which keeps the same 32 bits, so in an
                    // unchecked context a Tag of -1 arrives as 4294967295. The arguments keep the
                    // COM order Tag, dorlelioRepresentation, dicomRepresentation, type.
                    registeredPureObject = this.IDataAttributeFactoryRef.CreateDataAttribute(
                        (global::System.UInt32)Tag,
                        dorlelioRepresentation,
                        dicomRepresentation,
                        type
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }

                // Runs inside the try, so a failure to supply the interface requested by riid goes
                // through the same ParseException and exit-log path as a factory failure.
                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(registeredPureObject, riid, ref ppIDataAttribute);
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSDataAttributeFactory.createDataAttribute", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        #endregion

        #region IDataAttributeValueFactoryRef

        // As-cast view of the inner object as IDataAttributeValueFactory; null selects the
        // FailException branch in createDataAttributeValue.
        private global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get { return pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory; }
        }

        // Creates an attribute value through the inner factory. Note that the parameter order here
        // is dorlelioRepresentation before Tag, the reverse of createDataAttribute.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, global::System.String type, ref global::System.Guid riid, out global::System.IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = global::System.IntPtr.Zero;
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSDataAttributeValueFactory");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSDataAttributeValueFactory.createDataAttributeValue");

                object registeredPureObject = null;
                if (this.IDataAttributeValueFactoryRef != null)
                {
                    // The argument order mirrors the COM signature above, with
                    // dorlelioRepresentation first and Tag second. Tag gets the same
                    // bit-preserving UInt32 cast as in createDataAttribute, so swapping these
                    // arguments would silently misroute values.
                    registeredPureObject = this.IDataAttributeValueFactoryRef.CreateDataAttributeValue(
                        dorlelioRepresentation,
                        (global::System.UInt32)Tag,
                        type
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }

                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(registeredPureObject, riid, ref ppIDataAttributeValue);
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSDataAttributeValueFactory.createDataAttributeValue", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        #endregion

        #region IDataObjectFactoryRef

        // As-cast view of the inner object as IDataObjectFactory; null means the object cannot
        // create data objects.
        private global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            get { return pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory; }
        }

        // Creates a data object of the named type through the inner factory and hands it back as
        // the COM interface identified by riid. The out pointer stays zero if any step fails.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(global::System.String type, ref global::System.Guid riid, out global::System.IntPtr ppIDataObject)
        {
            ppIDataObject = global::System.IntPtr.Zero;
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSDataObjectFactory");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSDataObjectFactory.createDataObject");

                object registeredPureObject = null;
                if (this.IDataObjectFactoryRef != null)
                {
                    // The type string from COM is passed through as it is; this wrapper does not
                    // check it for null or empty values.
                    registeredPureObject = this.IDataObjectFactoryRef.CreateDataObject(
                        type
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }

                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(registeredPureObject, riid, ref ppIDataObject);
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSDataObjectFactory.createDataObject", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        #endregion

        #region IGetDataDictionaryRef

        // As-cast view of the inner object as IGetDataDictionary, shared by getDictionary and
        // getDataDictionaryId.
        private global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            get { return pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary; }
        }

        // Fetches the inner object's Dictionary property and returns it as the interface requested
        // through riid, using the same pointer-conversion helper as the factories.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref global::System.Guid riid, out global::System.IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = global::System.IntPtr.Zero;
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSGetDataDictionary");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSGetDataDictionary.getDictionary");

                object registeredPureObject = null;
                if (this.IGetDataDictionaryRef != null)
                {
                    // Reads the property value only; any creation or caching of the dictionary
                    // happens inside the inner object.
                    registeredPureObject = this.IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }

                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(registeredPureObject, riid, ref ppIDataDictionary);
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSGetDataDictionary.getDictionary", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Returns the three identifying strings of the data dictionary in one COM call, by reading
        // three separate properties on the inner object.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outs start as null strings, so a failure before the reads leaves each of
            // them null for the caller.
            pbstrVersion = pbstrIssuer = pbstrModality = default(global::System.String);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSGetDataDictionary");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSGetDataDictionary.getDataDictionaryId");

                if (this.IGetDataDictionaryRef != null)
                {
                    // The reads happen in the order version, issuer, modality. If a later read
                    // throws, the earlier outs may already be set even though the method still
                    // ends by throwing.
                    pbstrVersion = this.IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = this.IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = this.IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSGetDataDictionary.getDataDictionaryId", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        #endregion

        #region IPerformerRef

        // As-cast view of the inner object as IPerformer. Every IPMSPerformer method below depends
        // on it and throws a FailException when it is null.
        private global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            get { return pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer; }
        }

        // Forwards Destroy to the inner performer. The wrapper's own event adapters and connection
        // flags are left unchanged by this call.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy()
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.destroy");

                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.Destroy(
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.destroy", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Forwards EnabledMode to the inner performer; what enabling means and how it interacts
        // with DisabledMode is decided there.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode()
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.enabledMode");

                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.EnabledMode(
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.enabledMode", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Forwards DisabledMode to the inner performer. Its effect can be read back through
        // isDisabled, which reports 1 or 0.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode()
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.disabledMode");

                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.DisabledMode(
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.disabledMode", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Forwards Resume to the inner performer with no arguments, under the shared logging and
        // rethrow pattern.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume()
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.resume");

                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.Resume(
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.resume", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Forwards Start to the inner performer. Any inputs it needs have to have been supplied
        // earlier, for example through init or setStartValues, since this call passes none.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start()
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.start");

                if (this.IPerformerRef != null)
                {
                    this.IPerformerRef.Start(
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.start", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Sets the inner performer's RunMode from a COM int. getRunMode reads the same property
        // back, so a value set here can be checked there.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(int mode)
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.setRunMode");

                if (this.IPerformerRef != null)
                {
                    // A C# cast to an enum does not check that the value is a defined member, so
                    // any int reaches the RunMode setter unchanged; for example, 7 stays 7 on the
                    // way in.
                    this.IPerformerRef.RunMode = (global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.setRunMode", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Returns RunMode as its underlying int, the inverse of the cast in setRunMode, so a round
        // trip keeps the number.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(out int pMode)
        {

            pMode = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getRunMode");

                if (this.IPerformerRef != null)
                {
                    // The enum is converted to its numeric value, which COM receives as an int.
                    pMode = (int)this.IPerformerRef.RunMode;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getRunMode", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Passes the inner performer's Completion value straight through as an int, with 0 preset
        // for the failure path.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(out int pCompletion)
        {

            pCompletion = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getCompletion");

                if (this.IPerformerRef != null)
                {
                    // No scaling or range check is applied here; whatever range Completion uses is
                    // passed on as is.
                    pCompletion = this.IPerformerRef.Completion;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getCompletion", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Reports the inner performer's Progress as an int. Progress is also pushed as an event
        // through onPerformerProgressChanged when that event is subscribed.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(out int pProgress)
        {

            pProgress = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getProgress");

                if (this.IPerformerRef != null)
                {
                    pProgress = this.IPerformerRef.Progress;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getProgress", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Reports IsHanging as 1 or 0, defaulting to 0 if the call fails before the read.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(out int pFlag)
        {

            pFlag = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.isHanging");

                if (this.IPerformerRef != null)
                {
                    // Same mapping as the other flag getters: true gives 1, false gives 0.
                    pFlag = (this.IPerformerRef.IsHanging) ? 1 : 0;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.isHanging", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Reports IsDisabled as 1 or 0, which lets COM callers observe the effect of enabledMode
        // and disabledMode.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(out int pFlag)
        {

            pFlag = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.isDisabled");

                if (this.IPerformerRef != null)
                {
                    pFlag = (this.IPerformerRef.IsDisabled) ? 1 : 0;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.isDisabled", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Returns the inner performer's Status enum as an int through pStatus, preset to 0 in case
        // of failure.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(out int pStatus)
        {

            pStatus = default(global::System.Int32);
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getStatus");

                if (this.IPerformerRef != null)
                {
                    // The cast exposes the enum's underlying number; COM callers must interpret
                    // the number with the same enum values.
                    pStatus = (int)this.IPerformerRef.Status;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getStatus", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Returns the performer's OutParameters object as the COM interface requested through
        // riid. The pointer is zero if the performer is missing or the conversion fails.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(ref global::System.Guid riid, out global::System.IntPtr ppIDataObject)
        {
            ppIDataObject = global::System.IntPtr.Zero;
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getOutParameters");

                object registeredPureObject = null;
                if (this.IPerformerRef != null)
                {
                    // The property value is passed on unchanged; if it is null, the outcome
                    // depends on returnPureAsRequestedCOMInterface.
                    registeredPureObject = this.IPerformerRef.OutParameters;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }

                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(registeredPureObject, riid, ref ppIDataObject);
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getOutParameters", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Mirror of getOutParameters for InParameters, with the same riid-driven conversion and
        // the same zeroed pointer on failure.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(ref global::System.Guid riid, out global::System.IntPtr ppIDataObject)
        {
            ppIDataObject = global::System.IntPtr.Zero;
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getInParameters");

                object registeredPureObject = null;
                if (this.IPerformerRef != null)
                {
                    registeredPureObject = this.IPerformerRef.InParameters;
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }

                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.returnPureAsRequestedCOMInterface(registeredPureObject, riid, ref ppIDataObject);
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.getInParameters", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Supplies the performer with a data object, a progress value and a run mode in one call.
        // The raw COM pointer is turned into a .NET object before it is forwarded.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(ref global::System.Guid riid, global::System.IntPtr pIDataObject, int progress, int mode)
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.setStartValues");

                // riid is checked against ComUtils.IPMSDataObjectGuid before the pointer is used,
                // because the pointer is always wrapped as a CPMSDataObject below. Any exception
                // from the check goes through the catch like other failures.
                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.CheckGUIDAndThrowException(riid, global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid);

                // Runs before the IPerformerRef null check, so the pointer is wrapped even when
                // the performer turns out to be missing, and a wrapping failure is reported ahead
                // of the missing-interface error.
                object registeredPureObject = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, @"CPMSDataObject");

                if (this.IPerformerRef != null)
                {
                    // The as-cast passes null if the wrapper does not implement IDataObject, and
                    // mode receives the same unchecked enum cast as in setRunMode. progress is
                    // passed through without change.
                    this.IPerformerRef.SetStartValues(
                        registeredPureObject as global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject,
                        progress,
                        (global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.setStartValues", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        // Initialises the inner performer with a data object passed as a COM pointer. The check
        // and wrapping steps match setStartValues, but no progress or mode is given.
        void global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(ref global::System.Guid riid, global::System.IntPtr pIDataObject)
        {
            global::System.Exception error = null;
            bool entryExitLogging = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.EntryExitLogging(@"IPMSPerformer");
            try
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.init");

                // Only IPMSDataObjectGuid is accepted for riid here, as in setStartValues, so
                // callers must pass that interface's pointer.
                global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.CheckGUIDAndThrowException(riid, global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.IPMSDataObjectGuid);

                // The wrapper name CPMSDataObject tells PureDotnetWrapperFactory how to interpret
                // pIDataObject. It must agree with the GUID checked just above.
                object registeredPureObject = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, @"CPMSDataObject");

                if (this.IPerformerRef != null)
                {
                    // A wrapper that does not implement IDataObject reaches Init as null instead
                    // of causing an exception in this method.
                    this.IPerformerRef.Init(
                        registeredPureObject as global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject
                    );
                }
                else
                {
                    throw new global::Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (global::System.Exception ex)
            {
                error = global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                    global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, @"IPMSPerformer.init", error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        #endregion

        #region COM Perform Notify

        // Attaches the adapter to the inner object's PerformerChanged event at most once. If the
        // inner object does not implement IPerformerEvents, no adapter is created and the flag
        // stays false.
        private void ConnectToPerformerNotify()
        {
            if (performerConnected == false)
            {
                // The cast is repeated here rather than cached, so it reflects the current
                // pureInnerObject at the moment of the first subscription.
                global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents events = pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;

                if (events != null)
                {
                    performerNotifyAdapter = new global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerNotifyAdapter();
                    // The adapter's AdoptedEvent is the only handler this wrapper places on the
                    // inner object; COM handlers are chained inside the adapter instead, so adding
                    // more of them never adds more .NET subscriptions.
                    events.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }
            }
        }

        // Unhooks the adapter only when no COM handlers remain in its chain. It is called after
        // every remove, so partial removals leave the subscription in place.
        private void DisconnectFromPerformerNotify()
        {
            if (performerConnected == true)
            {
                // For example, with two COM handlers added and one removed, the chain is still
                // non-null and the adapter stays attached. Removing the second leaves null, so the
                // adapter is detached.
                if (performerNotifyAdapter.ValueChangedDelegate == null)
                {
                    global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents events = pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;

                    if (events != null)
                    {
                        // Unsubscribes the same AdoptedEvent instance that the connect step added,
                        // then drops the adapter so the next add creates a fresh one.
                        events.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                        performerNotifyAdapter = null;
                        performerConnected = false;
                    }
                }
            }
            // Called on every disconnect attempt, including those that leave the subscription in
            // place.
            global::Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// PerformerChanged event
        /// </summary>
        public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler onPerformerChanged
        {
            // Connect has to run first so that the adapter exists before the handler is combined
            // into its chain. Delegate.Combine with a null chain simply returns the new handler.
            add
            {
                ConnectToPerformerNotify();
                // Handlers accumulate on the adapter; a repeated add while already connected
                // extends the existing chain.
                this.performerNotifyAdapter.ValueChangedDelegate = (Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler)global::System.Delegate.Combine(this.performerNotifyAdapter.ValueChangedDelegate, value);
            }
            // Removing the handler first lets the disconnect step see an empty chain when the last
            // handler goes.
            remove
            {
                // Delegate.Remove returns null once the last matching handler is removed; removing
                // a handler that was never added leaves the chain unchanged.
                performerNotifyAdapter.ValueChangedDelegate = (Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler)global::System.Delegate.Remove(this.performerNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerNotify();
            }
        }


        #endregion

        #region COM Perform Progress Notify

        // Same lazy hook-up as ConnectToPerformerNotify, for PerformerProgressChanged and
        // IPerformerProgressEvents.
        private void ConnectToPerformerProgressNotify()
        {
            if (progressConnected == false)
            {
                // The cast decides whether progress events are bridged at all: a null result skips
                // creating the adapter and leaves progressConnected false.
                global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents events = pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;

                if (events != null)
                {
                    performerProgressNotifyAdapter = new global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.PerformerProgressNotifyAdapter();
                    // Only the adapter's AdoptedEvent is attached; COM progress handlers live in
                    // its ValueChangedDelegate chain.
                    events.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }

        // Detaches the progress adapter only once its handler chain is empty, and suggests a
        // cleanup every time it runs.
        private void DisconnectFromPerformerProgressNotify()
        {
            if (progressConnected == true)
            {
                // A non-null chain means other COM clients are still listening, so the .NET
                // subscription must remain.
                if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
                {
                    global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents events = pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;

                    if (events != null)
                    {
                        // Uses the same AdoptedEvent instance that was added, so the
                        // unsubscription matches the earlier subscription.
                        events.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                        performerProgressNotifyAdapter = null;
                        progressConnected = false;
                    }
                }
            }
            global::Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// PerformerProgressChanged event
        /// </summary>
        public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            // Ensures the adapter is attached before the handler is added to its
            // ValueChangedDelegate chain.
            add
            {
                ConnectToPerformerProgressNotify();
                // Combining onto the existing chain keeps earlier progress handlers in place.
                this.performerProgressNotifyAdapter.ValueChangedDelegate = (global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler)global::System.Delegate.Combine(this.performerProgressNotifyAdapter.ValueChangedDelegate, value);
            }
            // The handler leaves the chain before the disconnect check, so the last removal
            // detaches the adapter.
            remove
            {
                performerProgressNotifyAdapter.ValueChangedDelegate = (global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler)global::System.Delegate.Remove(this.performerProgressNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerProgressNotify();
            }
        }


        #endregion

        #region USer PrOgressNotify

        // Bridges the inner object's UserProgressChanged event. This adapter uses innerDelegate as
        // the .NET-side handler instead of AdoptedEvent.
        private void ConnectToUserProgressNotify()
        {
            if (userProgressConnected == false)
            {
                // Only an inner object implementing IUserProgressEvents gets a user-progress
                // adapter; otherwise the flag stays false.
                global::Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents events = pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;

                if (events != null)
                {
                    this.userProgressNotifyAdapter = new global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.UserProgressNotifyAdapter();
                    // innerDelegate is the single .NET subscription; COM handlers are kept in
                    // UserProgressDelegate.
                    events.UserProgressChanged += this.userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        // Counterpart of ConnectToUserProgressNotify: it unsubscribes innerDelegate once
        // UserProgressDelegate is empty, then suggests a cleanup.
        private void DisconnectToUserProgressNotify()
        {
            if (userProgressConnected == true)
            {
                // Checks the COM-side chain, not the .NET event, to decide whether the bridge is
                // still needed.
                if (this.userProgressNotifyAdapter.UserProgressDelegate == null)
                {
                    global::Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents events = pureInnerObject as global::Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;

                    if (events != null)
                    {
                        // Removes the same innerDelegate that the connect step added, so the inner
                        // event no longer holds the discarded adapter.
                        events.UserProgressChanged -= this.userProgressNotifyAdapter.innerDelegate;
                        this.userProgressNotifyAdapter = null;
                        userProgressConnected = false;
                    }
                }
            }
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }

        // COM binds the onUserProgress method of the user-progress source interface to this event
        // by name, so the event name has to match that source interface method.
        public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler onUserProgress
        {
            add
            {
                ConnectToUserProgressNotify();
                // The connect step has to run before this line so that userProgressNotifyAdapter
                // is set when the handler is combined into UserProgressDelegate.
                this.userProgressNotifyAdapter.UserProgressDelegate = (Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler)global::System.Delegate.Combine(this.userProgressNotifyAdapter.UserProgressDelegate, value);
            }
            remove
            {
                // After removal, the disconnect step checks whether UserProgressDelegate is now
                // null and detaches only in that case.
                this.userProgressNotifyAdapter.UserProgressDelegate = (Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler)global::System.Delegate.Remove(this.userProgressNotifyAdapter.UserProgressDelegate, value);
                DisconnectToUserProgressNotify();
            }
        }

        #endregion

        #region constructors
        // The .NET type is resolved by name every time an instance is built, but it is
        // instantiated only for an external COM activation; in other call contexts
        // PureDotnetObject is not set by this constructor.
        public CPMSDeleteFilePerformer()
        {
            try
            {
                global::System.Type pureType = null;
                // The type is looked up through AssemblyUtil by its full name, so renaming or
                // moving that class breaks construction at run time rather than at compile time.
                pureType = global::Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DeletePerformer");
                // Decides whether this constructor creates the inner object itself; only the
                // external COM activation path reaches Activator.CreateInstance.
                if (global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.callContextIsExternalCOMActivation())
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // resolved type and throws if there is none or if pureType is null.
                    PureDotnetObject = global::System.Activator.CreateInstance(pureType);
                }
            }
            catch (global::System.Exception e)
            {
                // The exception thrown is whatever LogUnexpectedError returns for e, so a failed
                // construction is logged and then reported to the activator as an error.
                throw global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComUtils.LogUnexpectedError(e, true);
            }
        }
        #endregion

        #region Com Register Support

        /// <summary>
        /// Called when Components registers itself in registry.
        /// </summary>
        /// <param name="type">Current component type.</param>
        [global::System.Runtime.InteropServices.ComRegisterFunction()]
        public static void COMRegisterFunction(global::System.Type type)
        {
            // The first GUID string repeats this class's Guid attribute and must stay in step with
            // it. The true flag selects registration; the second GUID and the description are
            // passed to CustomRegistration as they are.
            global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.CustomRegistration.ComRegisterFunction(true, "{2433D085-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
        /// <summary>
        /// Called when Components unregisters itself in registry.
        /// </summary>
        /// <param name="type">Current component type.</param>
        [global::System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void COMUnregisterFunction(global::System.Type type)
        {
            // Same arguments as the register function with false as the first argument, so
            // unregistration addresses exactly the keys that registration wrote.
            global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.CustomRegistration.ComRegisterFunction(false, "{2433D085-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }

        #endregion
    }
}
