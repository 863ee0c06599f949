namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Base.Utilities;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces;
    using Zentevik.EvvaVex.Public.Interfaces.Job;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
    #endregion

    /// <summary>
    /// CPMSExportImageFileFormatPerformer CoClass definition
    /// </summary>
    [Guid("FD244E54-7758-11d4-8951-00600846BE96")]
    [ProgId("CPMSExportImageFileFormatPerformer.EVM")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface," +
							" Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0" +
							"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, " +
							"Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neut" +
							"ral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipm" +
							"s.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet" +
							".Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]


    public class CPMSExportImageFileFormatPerformer : ComBaseWrapper, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
    {
        #region Class Members
        /// <summary>
        /// Adapter that bridges the inner object's PerformerChanged event to COM subscribers of
        /// onPerformerChanged. It is null until the first subscriber is added and is set back to
        /// null when the last one leaves and the event is detached.
        /// </summary>
        PerformerNotifyAdapter performerNotifyAdapter = null;
	    /// <summary>
	    /// True exactly while performerNotifyAdapter.AdoptedEvent is attached to the inner object's
	    /// PerformerChanged event. It keeps ConnectToPerformerNotify from attaching a second time
	    /// when several COM clients subscribe.
	    /// </summary>
	    bool performerConnected = false;

        /// <summary>
        /// Plays the same role as performerNotifyAdapter for the PerformerProgressChanged event and
        /// onPerformerProgressChanged; it is created and dropped together with progressConnected.
        /// </summary>
        PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
	    /// <summary>
	    /// Attachment flag paired with performerProgressNotifyAdapter. The three flag and adapter
	    /// pairs are independent, so one event source can be attached while the other two are not.
	    /// </summary>
	    bool progressConnected = false;

        /// <summary>
        /// Adapter for the inner object's UserProgressChanged event, feeding onUserProgress; it is
        /// created and discarded together with userProgressConnected.
        /// </summary>
        UserProgressNotifyAdapter userProgressNotifyAdapter = null;
	    /// <summary>
	    /// Set only after the inner object was found to implement IUserProgressEvents and the
	    /// adapter's handler was attached to it.
	    /// </summary>
	    bool userProgressConnected = false;

        #endregion

        #region IPMSCancel Implementation
        /// <summary>
        /// Casts the wrapped object to the managed cancel interface on every access, with no
        /// caching, and yields null when the inner object does not implement it. Each IPMSCancel
        /// method below reads it twice, once to test for null and once to make the call.
        /// </summary>
        Public.Interfaces.Job.ICancel ICancelRef
        {
            get
            {
				return this.pureInnerObject as Public.Interfaces.Job.ICancel;
            }
        }

        /// <summary>
        /// Forwards an abort request from COM to the inner object. Any exception, including the
        /// FailException for a missing interface, is converted by ComUtils.ParseException and kept
        /// in a local until logging is done. It is then thrown to the COM caller, and the interop
        /// layer turns a thrown exception into a failing HRESULT.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest()
        {
            Exception managedExceptionToThrow = null;
            // The entry and exit logging switch is looked up by interface name on every call, so
            // logging for IPMSCancel can be switched independently of the other interfaces this
            // class implements.
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
                }
                if (null != ICancelRef)
                {
                    ICancelRef.AbortRequest();
                }
                else
                {
                    // Raised inside the try block so that it passes through ParseException and the
                    // exit log like any exception from the inner object.
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception managedException)
            {
                // From here on the converted exception, not the original one, is what the exit log
                // and the caller receive.
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    // The exit entry receives the converted exception, or null on success, so a
                    // log reader can tell failed calls from successful ones.
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", managedExceptionToThrow);
                }
            }
            // A null value means the delegated call completed, and the method returns normally
            // with nothing to report.
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Reports the inner object's AbortFlag to COM as an integer: 1 when the flag is true, 0
        /// when it is false.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
			// Beyond the note already given, this assignment also meets the C# definite-assignment
			// rule, because the compiler sees the catch path reaching the end of the method
			// without any other write to pAbortFlag.
			pAbortFlag = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
                }
                if (null != ICancelRef)
                {
					// Maps the boolean to the COM integer convention; for example, AbortFlag true
					// gives pAbortFlag 1.
					pAbortFlag = ICancelRef.AbortFlag == true ? 1 : 0;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Forwards a cancel request. Apart from the call on ICancelRef it is identical to
        /// abortRequest, so a change to the error or logging shape has to be repeated in every
        /// method of this class.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest()
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
                }
                if (null != ICancelRef)
                {
                    ICancelRef.CancelRequest();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Reports the inner object's CancelFlag as 1 for true and 0 for false, following the same
        /// flow as getAbortFlag.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
			pCancelFlag = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
                }
                if (null != ICancelRef)
                {
					// CancelFlag is a separate property from AbortFlag, so the two requests and
					// their flags are tracked independently by the inner object.
					pCancelFlag = ICancelRef.CancelFlag == true ? 1 : 0;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        #endregion
    
        #region IPMSDataAttributeFactory Implementation
        /// <summary>
        /// Returns the inner object as the managed attribute factory, or null when it lacks
        /// IDataAttributeFactory; like the other Ref properties, it is re-evaluated on every
        /// access.
        /// </summary>
        Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
				return this.pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
            }
        }

        /// <summary>
        /// Creates a data attribute through the inner factory and hands it back as the interface
        /// pointer that the COM caller names in riid.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref System.Guid riid, out IntPtr ppIDataAttribute)
        {
			// ppIDataAttribute is left as IntPtr.Zero whenever the factory is missing or an
			// earlier step throws, because it is written only by the final conversion call.
			ppIDataAttribute = IntPtr.Zero; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                // Holds the managed attribute between the factory call and the conversion to a COM
                // pointer.
                object returnedObject = null;
				if(null != IDataAttributeFactoryRef)
				{
					// Tag arrives as a COM int and is cast to uint. In the default unchecked
					// context a negative value wraps, so -1 becomes 4294967295, while the two
					// representation values and the type string pass through unchanged.
					returnedObject = this.IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
				}
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // Reached only when the factory call returned. It receives the managed object and
                // riid and fills ppIDataAttribute, and any exception it raises is caught and
                // converted like the others.
                ComUtils.returnPureAsRequestedCOMInterface(returnedObject, riid, ref ppIDataAttribute);
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        #endregion
    
        #region IPMSDataAttributeValueFactory Implementation
        /// <summary>
        /// Returns the inner object as the managed attribute value factory, or null when that
        /// interface is not implemented.
        /// </summary>
        Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
				return this.pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
            }
        }

        /// <summary>
        /// The parameter order here puts dorlelioRepresentation before Tag, unlike
        /// createDataAttribute, and the managed call keeps that same order, so the two factory
        /// signatures must not be assumed to line up.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref System.Guid riid, out IntPtr ppIDataAttributeValue)
        {
			ppIDataAttributeValue = IntPtr.Zero; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                object returnedObject = null;
				if(null != IDataAttributeValueFactoryRef)
				{
					// Tag is cast to uint in the same wrapping way as in createDataAttribute; for
					// example, -2 becomes 4294967294.
					returnedObject = this.IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
				}
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // Converts the created value to the interface named by riid and writes the pointer
                // into ppIDataAttributeValue.
                ComUtils.returnPureAsRequestedCOMInterface(returnedObject, riid, ref ppIDataAttributeValue);
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        #endregion
    
        #region IPMSDataObjectFactory Implementation
        /// <summary>
        /// Returns the inner object as the managed data object factory, or null when it lacks that
        /// interface.
        /// </summary>
        Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
				return this.pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
            }
        }

        /// <summary>
        /// Creates a data object from a type string and returns it to COM as the requested
        /// interface pointer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(string type, ref System.Guid riid, out IntPtr ppIDataObject)
        {
			ppIDataObject = IntPtr.Zero; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                object returnedObject = null;
				if(null != IDataObjectFactoryRef)
				{
					// The type string is forwarded untouched; any validation of it is left to the
					// inner factory.
					returnedObject = this.IDataObjectFactoryRef.CreateDataObject(type);
				}
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                // Only this call writes ppIDataObject, so a failure before it leaves the pointer
                // at IntPtr.Zero.
                ComUtils.returnPureAsRequestedCOMInterface(returnedObject, riid, ref ppIDataObject);
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        #endregion
    
        #region IPMSGetDataDictionary Implementation
        /// <summary>
        /// Returns the inner object as the managed data dictionary provider, or null; both
        /// IPMSGetDataDictionary methods rely on it.
        /// </summary>
        Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
				return this.pureInnerObject as Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
            }
        }

        /// <summary>
        /// Returns the inner object's Dictionary property to COM as the interface that riid names.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out IntPtr ppIDataDictionary)
        {
			ppIDataDictionary = IntPtr.Zero; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                object returnedObject = null;
				if(null != IGetDataDictionaryRef)
				{
					// The property value is taken as a plain object with no cast, so the
					// conversion below is what decides whether it matches riid.
					returnedObject = this.IGetDataDictionaryRef.Dictionary;
				}
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                // Converts the dictionary object to the requested COM interface pointer.
                ComUtils.returnPureAsRequestedCOMInterface(returnedObject, riid, ref ppIDataDictionary);
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Returns the three strings that identify the inner object's data dictionary: version,
        /// issuer and modality.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
			// All three out strings start as null, which satisfies definite assignment across the
			// catch path.
			pbstrVersion = pbstrIssuer = pbstrModality = null; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (null != IGetDataDictionaryRef)
                {
					// The three properties are read in the order version, issuer, modality, and an
					// exception from any one of them stops the remaining reads.
					pbstrVersion = this.IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = this.IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = this.IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        #endregion
    
        #region IPMSPerformer Implementation
        /// <summary>
        /// Returns the inner object as the managed performer, or null; every IPMSPerformer method
        /// below tests it before delegating.
        /// </summary>
        Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            get
            {
				return this.pureInnerObject as Public.Interfaces.Job.Performer.IPerformer;
            }
        }

        /// <summary>
        /// Forwards destroy to the inner performer. The wrapper keeps its reference to the inner
        /// object and its event adapters either way.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy()
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.Destroy();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Forwards enabledMode to the inner performer with no arguments and no result.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode()
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.EnabledMode();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Forwards disabledMode to the inner performer; the resulting state can be read back
        /// through isDisabled.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode()
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.DisabledMode();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Forwards resume to the inner performer, using the same error and logging path as start.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume()
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.Resume();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Forwards start to the inner performer. Any exception it throws during the call reaches
        /// the COM caller only after conversion by ParseException.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start()
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
                }
                if (null != IPerformerRef)
                {
                    IPerformerRef.Start();
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Sets the inner performer's run mode from a COM integer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(int mode)
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
                }
                if (null != IPerformerRef)
                {
                    // Casting an int to an enum performs no range check, so a value such as 99
                    // reaches RunMode as (PerformerRunMode)99 even when no member has that value.
                    IPerformerRef.RunMode = (Public.Interfaces.Job.Performer.PerformerRunMode)mode;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Reads the inner performer's run mode and returns it as its underlying integer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(out int pMode)
        {
			pMode = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
                }
                if (null != IPerformerRef)
                {
					// The enum is cast back to int, so setRunMode and getRunMode exchange the same
					// numeric values.
					pMode = (int)IPerformerRef.RunMode;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Returns the inner performer's Completion value, which is already an int and is passed
        /// through unchanged.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(out int pCompletion)
        {
			pCompletion = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
                }
                if (null != IPerformerRef)
                {
					pCompletion = IPerformerRef.Completion;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Returns the inner performer's Progress as is, with no scaling or clamping.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(out int pProgress)
        {
			pProgress = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
                }
                if (null != IPerformerRef)
                {
					pProgress = IPerformerRef.Progress;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Reports IsHanging as 1 for true and 0 for false.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(out int pFlag)
        {
			pFlag = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
                }
                if (null != IPerformerRef)
                {
					pFlag = IPerformerRef.IsHanging == true ? 1 : 0;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Reports IsDisabled as 1 or 0, following the same pattern as isHanging.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(out int pFlag)
        {
			pFlag = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
                }
                if (null != IPerformerRef)
                {
					pFlag = IPerformerRef.IsDisabled == true ? 1 : 0;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Returns the inner performer's Status enum as its underlying integer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(out int pStatus)
        {
			pStatus = 0; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
                }
                if (null != IPerformerRef)
                {
					pStatus = (int)IPerformerRef.Status;
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Returns the inner performer's OutParameters object to COM as the interface that riid
        /// names.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(ref System.Guid riid, out IntPtr ppIDataObject)
        {
			ppIDataObject = IntPtr.Zero; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
                }
                object returnedObject = null;
				if (null != IPerformerRef)
				{
					// The property is read only after the null test, so an inner object without
					// IPerformer never has the property touched.
					returnedObject = this.IPerformerRef.OutParameters;
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
                // Writes ppIDataObject; on any failure before this line the caller receives
                // IntPtr.Zero.
                ComUtils.returnPureAsRequestedCOMInterface(returnedObject, riid, ref ppIDataObject);
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Returns the inner performer's InParameters object through the same conversion as
        /// getOutParameters.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(ref System.Guid riid, out IntPtr ppIDataObject)
        {
			ppIDataObject = IntPtr.Zero; // Must have a direction bigger than [in].
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
                }
                object returnedObject = null;
				if (null != IPerformerRef)
				{
					returnedObject = this.IPerformerRef.InParameters;
				}
				else
				{
					throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
                // Converts InParameters for riid and fills ppIDataObject.
                ComUtils.returnPureAsRequestedCOMInterface(returnedObject, riid, ref ppIDataObject);
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Passes a COM data object, a progress value and a run mode to the inner performer's
        /// SetStartValues.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(ref System.Guid riid, IntPtr pIDataObject, int progress, int mode)
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
                }
                // Checks riid against the expected IPMSDataObjectGuid before the pointer is used,
                // and any exception it raises follows the normal catch path.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The incoming pointer is wrapped as a managed CPMSDataObject before IPerformerRef
                // is tested, so the wrapper is obtained even when the inner object turns out not
                // to support IPerformer.
                object outerDataStructure = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (null != IPerformerRef)
                {
                    // The as cast passes null when the wrapper does not implement IDataObject. The
                    // mode is cast to the enum without a range check, as in setRunMode, and
                    // progress is forwarded as given.
                    IPerformerRef.SetStartValues(outerDataStructure as Public.Interfaces.DataAccess.DataObject.IDataObject, progress, (Public.Interfaces.Job.Performer.PerformerRunMode)mode);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        /// <summary>
        /// Hands the inner performer its initial data object, received from COM as a raw pointer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(ref System.Guid riid, IntPtr pIDataObject)
        {
            Exception managedExceptionToThrow = null;
            bool logEntryExit = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (logEntryExit)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
                }
                // The same riid check as in setStartValues; it runs before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Obtains the managed wrapper for pIDataObject under the CPMSDataObject name, as
                // in setStartValues.
                object outerDataStructure = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (null != IPerformerRef)
                {
                    // Init receives the wrapper cast to IDataObject, or null if the wrapper lacks
                    // that interface.
                    IPerformerRef.Init(outerDataStructure as Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                    throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            }
            catch (Exception managedException)
            {
                managedExceptionToThrow = ComUtils.ParseException(managedException);
            }
            finally
            {
                if (logEntryExit)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", managedExceptionToThrow);
                }
            }
            if (null != managedExceptionToThrow)
                throw managedExceptionToThrow;
        }
        #endregion
    
        #region COMPerformerEventHandler
        /// <summary>
        /// Attaches the performer notify adapter to the inner object's PerformerChanged event the
        /// first time a subscriber arrives.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            // Later subscribers skip this block, so the inner event holds at most one adapter
            // handler no matter how many COM clients subscribe.
            if (performerConnected == false)
            {
                // If the inner object does not implement IPerformerEvents, nothing is created and
                // performerConnected stays false.
                Public.Interfaces.Job.Performer.IPerformerEvents performerEvents = this.pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
                if (null != performerEvents)
                {
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    performerEvents.PerformerChanged += new Public.Interfaces.Job.Performer.PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
                    // The flag is set only after the handler is attached, so it always reflects a
                    // live subscription on the inner object.
                    performerConnected = true;
                }
            }
        }
		/// <summary>
		/// Detaches from PerformerChanged only when the adapter has no subscribers left.
		/// </summary>
		private void DisconnectFromPerformerNotify()
        {
            // A multicast delegate becomes null when its last handler is removed. For example,
            // with two COM subscribers, the first removal leaves one handler and nothing is
            // detached, while the second removal empties the list and detaches the adapter.
            if (performerConnected == true && null == performerNotifyAdapter.ValueChangedDelegate)
            {
                Public.Interfaces.Job.Performer.IPerformerEvents performerEvents = this.pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
                if (null != performerEvents)
                {
                    // A new delegate built from the same adapter instance and method compares
                    // equal to the one that was added, so this removes the original handler.
                    performerEvents.PerformerChanged -= new Public.Interfaces.Job.Performer.PerformerEventHandler(performerNotifyAdapter.AdoptedEvent);
                    // Clearing both the adapter and the flag means the next add starts over with a
                    // fresh adapter and a fresh attachment.
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Called on every remove, whether or not the adapter was detached.
            GarbageCollector.SuggestCleanup();
        }
        /// <summary>
        /// Event raised toward COM clients. Its name lets COM connection points declared through
        /// ComSourceInterfaces map onto it, so a client's advise and unadvise reach these
        /// accessors.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                // Must run before the next line so that the adapter exists when the handler is
                // added to it.
                ConnectToPerformerNotify();
                performerNotifyAdapter.ValueChangedDelegate += value;
            }
            remove
            {
                // The handler is removed first so that the disconnect check sees the updated,
                // possibly empty, delegate list.
                performerNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectFromPerformerNotify();
            }
        }
        #endregion
    
        #region COMPerformerProgressEventHandler
        /// <summary>
        /// Attaches the progress adapter to the inner object's PerformerProgressChanged event once,
        /// on the first subscriber.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (progressConnected == false)
            {
                // A null result, meaning the inner object lacks IPerformerProgressEvents, leaves
                // the adapter unset and progressConnected false.
                Public.Interfaces.Job.Performer.IPerformerProgressEvents progressEvents = this.pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (null != progressEvents)
                {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    // A single AdoptedEvent handler relays every progress change to all handlers
                    // collected in the adapter.
                    progressEvents.PerformerProgressChanged += new Public.Interfaces.Job.Performer.PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
                    progressConnected = true;
                }
            }
        }
		/// <summary>
		/// Detaches from PerformerProgressChanged once the adapter's ValueChangedDelegate has
		/// become null, meaning the last subscriber is gone.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify()
        {
            if (progressConnected == true && null == performerProgressNotifyAdapter.ValueChangedDelegate)
            {
                Public.Interfaces.Job.Performer.IPerformerProgressEvents progressEvents = this.pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (null != progressEvents)
                {
                    // Removal works because a delegate built from the same adapter and method
                    // compares equal to the one that was attached.
                    progressEvents.PerformerProgressChanged -= new Public.Interfaces.Job.Performer.PerformerProgressEventHandler(performerProgressNotifyAdapter.AdoptedEvent);
                    // Resetting the adapter and the flag together lets a later subscriber
                    // reconnect from scratch.
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }
            }
            // Invoked on every remove, regardless of whether the adapter was detached.
            GarbageCollector.SuggestCleanup();
        }
        /// <summary>
        /// COM-visible progress event; subscribers are stored in the adapter, not in a field of
        /// this class.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                // Connects first so that performerProgressNotifyAdapter is created before the
                // handler is added to it.
                ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate += value;
            }
            remove
            {
                // The handler is removed before the disconnect check, so the last removal empties
                // the list and triggers the detach.
                performerProgressNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectFromPerformerProgressNotify();
            }
        }
        #endregion
    
        #region COMUserProgressEventHandler
        /// <summary>
        /// Attaches the user progress adapter to the inner object's UserProgressChanged event on
        /// the first subscriber. Unlike the other two pairs, it uses innerDelegate and
        /// UserProgressDelegate instead of AdoptedEvent and ValueChangedDelegate.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (userProgressConnected == false)
            {
                // Casts the inner object to IUserProgressEvents; if the cast yields null, no
                // adapter is created and the flag stays false.
                Public.Interfaces.Job.IUserProgressEvents progressEvents = this.pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
                if (null != progressEvents)
                {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // The adapter's innerDelegate method becomes the only handler on the inner
                    // event, however many COM clients subscribe.
                    progressEvents.UserProgressChanged += new Public.Interfaces.Job.UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
                    userProgressConnected = true;
                }
            }
        }
		/// <summary>
		/// Detaches from UserProgressChanged once the adapter's UserProgressDelegate list is empty,
		/// meaning the last subscriber has been removed.
		/// </summary>
		private void DisconnectToUserProgressNotify()
        {
            if (userProgressConnected == true && null == userProgressNotifyAdapter.UserProgressDelegate)
            {
                Public.Interfaces.Job.IUserProgressEvents progressEvents = this.pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
                if (null != progressEvents)
                {
                    // A delegate built from the same adapter and method matches the one that was
                    // attached, so this unsubscribes it.
                    progressEvents.UserProgressChanged -= new Public.Interfaces.Job.UserProgressEventHandler(userProgressNotifyAdapter.innerDelegate);
                    // Dropping the adapter and clearing the flag lets the next add rebuild the
                    // connection.
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
            // Runs on every remove, whether or not a detach took place.
            GarbageCollector.SuggestCleanup();
        }
        /// <summary>
        /// COM-visible user progress event; its accessors keep the same order of connect then add,
        /// and remove then disconnect.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                // Ensures userProgressNotifyAdapter exists before the handler is added.
                ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate += value;
            }
            remove
            {
                // The handler is removed before the disconnect check so that the last removal is
                // seen as an empty list.
                userProgressNotifyAdapter.UserProgressDelegate -= value;
                DisconnectToUserProgressNotify();
            }
        }
        #endregion
    
        #region CoClass Constructor
        /// <summary>
        /// Creates the COM-visible wrapper and, when COM activates it from outside, the managed
        /// object it forwards to.
        /// </summary>
        public CPMSExportImageFileFormatPerformer()
        {
            try
            {
				System.Type type = null;
				// The inner type is resolved by name at run time and is a
				// DORLELIOTransferPerformer, not a type named like this class. If the lookup
				// yields null, Activator.CreateInstance throws ArgumentNullException, which the
				// catch below handles.
				type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");
				// The instance is created only for external COM activation; in any other call
				// context the constructor leaves PureDotnetObject unassigned.
				if(ComUtils.callContextIsExternalCOMActivation())
					PureDotnetObject = Activator.CreateInstance(type);
			}
            catch (Exception managedException)
            {
                // Any failure in lookup or activation goes through ComUtils.LogUnexpectedError
                // with true, and its result is thrown, so construction fails instead of leaving a
                // wrapper without an inner object.
                throw ComUtils.LogUnexpectedError(managedException, true);
            }
        }
        #endregion
        #region CoClass Registration
        /// <summary>
        /// Registers the component together with its category.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            // Registers the class under the same CLSID given in its Guid attribute, together with
            // a second GUID and a description string; the leading true selects registration.
            CustomRegistration.ComRegisterFunction(true, "{FD244E54-7758-11d4-8951-00600846BE96}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}

        /// <summary>
        /// Unregisters the component together with its category.
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            // The same call used for registration with false as its first argument, so the
            // registration and removal data must be kept identical in both functions.
            CustomRegistration.ComRegisterFunction(false, "{FD244E54-7758-11d4-8951-00600846BE96}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
        #endregion
	}
}
