/*
 * Forwards COM calls for cancelling, creating data attributes, attribute values and data objects,
 * reading a data dictionary, and driving a performer to a .NET inner object that the constructor
 * creates from a type looked up by name. Each forwarding method has the same shape: read the
 * logging switch for its interface, log entry, cast the inner object to the matching .NET
 * interface, call it, convert the result to a COM-friendly int, string or interface pointer, then
 * log exit and rethrow any captured exception. Calls that return objects give the .NET result to
 * ComUtils.returnPureAsRequestedCOMInterface together with the caller's riid. init and
 * setStartValues work the other way, wrapping an incoming COM pointer as a .NET data object. Three
 * COM events are bridged to the inner object's events through adapters that subscribe on the first
 * add and unsubscribe when the last handler is removed, and two static functions register and
 * unregister the class.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
	/// <summary>
	///   CPMSFormatMODPerformer, derived from ComBaseWrapper, exposes the .NET
	///   format performer (server object) as a COM-visible class.
	/// </summary>
	[ComSourceInterfaces(typeof(IPMSPerformerNotify), typeof(IPMSPerformerProgressNotify), typeof(IPMSUserProgressNotify))]
    [ClassInterface( ClassInterfaceType.None )]
	[ProgId("CPMSFormatMODPerformer.EVM")]
	[Guid("44566CD5-8D62-11d4-BE45-00B0D038BBD4")] // the CLSID for CPMSFormatMODPerformer
	[ComVisible(true)]

	public class CPMSFormatMODPerformer :
        ComBaseWrapper,
        IPMSCancel,
        IPMSDataAttributeFactory,
        IPMSDataAttributeValueFactory, 
        IPMSDataObjectFactory,
        IPMSGetDataDictionary,
        IPMSPerformer

{
		#region Private variables

		/// <summary>
		/// Adapter that holds the COM-side handlers for performer-changed notifications. It is
		/// created only in ConnectToPerformerNotify and set to null only in
		/// DisconnectFromPerformerNotify, in the same branches that set and clear
		/// performerConnected, so the two fields change together.
		/// </summary>
		private PerformerNotifyAdapter performerNotifyAdapter;
		/// <summary>
		/// True while the adapter's AdoptedEvent is attached to the inner object's PerformerChanged
		/// event. This guard stops a second COM subscriber from attaching the inner handler again
		/// and receiving duplicate notifications.
		/// </summary>
		private bool performerConnected;
		/// <summary>
		/// Same role as performerNotifyAdapter, but for progress notifications. It is created and
		/// released alongside progressConnected.
		/// </summary>
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
		/// <summary>
		/// True while the progress adapter is attached to the inner PerformerProgressChanged event.
		/// It prevents a second attachment when more COM handlers are added.
		/// </summary>
		private bool progressConnected;
		/// <summary>
		/// Adapter for user-progress notifications. Unlike the other two, it is wired to the inner
		/// event through its innerDelegate field rather than a method group.
		/// </summary>
		private UserProgressNotifyAdapter userProgressNotifyAdapter;
		/// <summary>
		/// True while userProgressNotifyAdapter.innerDelegate is attached to the inner
		/// UserProgressChanged event.
		/// </summary>
		private bool userProgressConnected;

        /// <summary>
        /// The as-cast runs again on every access and yields null when the inner object does not
        /// implement ICancel. The methods below test the property and then read it a second time
        /// instead of caching it.
        /// </summary>
        private ICancel ICancelRef
		{
			get
			{
                return pureInnerObject as ICancel;
			}
		}

		#endregion //Private variables

        #region ICancel members

        /// <summary>
        /// Forwards an abort to the inner ICancel. Every COM method in this class uses the same
        /// try/catch/finally layout: the exception is captured rather than thrown, so the exit log
        /// in finally can record it, and it is rethrown to the COM caller only after finally has
        /// run.
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            Exception exception = null;
            // The switch is read once per call and keyed by interface name, so entry and exit
            // lines for one call are either both written or both skipped, even if the setting
            // changes while the call runs.
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
                }
                if (null != ICancelRef)
                {
                    ICancelRef.AbortRequest();
                }
                else
                {
                    // The message carries the runtime type name of the inner object, so the log
                    // shows which implementation lacked the interface.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", exception);
                }
            }
            // The exception is thrown here, outside finally, so the exit log is always written
            // first. What is thrown is the object ParseException returned, which need not be the
            // original exception instance.
            if (exception != null)
            {
                throw exception;
            }
        }
        /// <summary>
        /// Converts the inner boolean AbortFlag to the COM convention of 1 for true and 0 for
        /// false.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
            // The out parameter is assigned before the try because the catch lets control reach
            // the end of the method. The compiler requires the parameter to be definitely assigned
            // on that path.
            pAbortFlag = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
                }
                if (null != ICancelRef)
                {
                    pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        /// <summary>
        /// Forwards a cancel request. This wrapper treats cancel and abort as two independent calls
        /// on ICancel and keeps no flag of its own for either.
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
                }
                if (null != ICancelRef)
                {
                    ICancelRef.CancelRequest();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        /// <summary>
        /// Reports the inner CancelFlag as 1 or 0. It is read fresh from the inner object on each
        /// call, so it reflects any change made by cancelRequest or by the inner object itself.
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
            // Initialised for the same definite-assignment reason as pAbortFlag.
            pCancelFlag = 0;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
                }
                if (null != ICancelRef)
                {
                    pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        #endregion ICancel members

        #region IDataAttributeFactory members

        /// <summary>
        /// Evaluates to null when the inner object cannot create data attributes.
        /// createDataAttribute turns that into a FailException.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return pureInnerObject as IDataAttributeFactory;
            }
        }

        /// <summary>
        /// Creates an attribute through the inner factory and hands it back as the COM interface
        /// named by riid, through ppIDataAttribute, which starts as IntPtr.Zero. Note the parameter
        /// order, Tag then dorlelioRepresentation, which differs from createDataAttributeValue
        /// below.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            ppIDataAttribute = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                Object innerPureIDataAttribute = null;
                if (null != IDataAttributeFactoryRef)
                {
                    // Tag arrives as a signed COM int and is reinterpreted as uint. In an
                    // unchecked context a value with the high bit set, such as -1, becomes
                    // 4294967295, while a non-negative value such as 16 passes through as 16.
                    innerPureIDataAttribute = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // narrow to the REQUESTED interface and return it in ppIDataAttribute
                ComUtils.returnPureAsRequestedCOMInterface(innerPureIDataAttribute, riid, ref ppIDataAttribute);
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        #endregion IDataAttributeFactory members

        #region IDataAttributeValueFactory members

        /// <summary>
        /// Evaluates to null when the inner object does not implement IDataAttributeValueFactory.
        /// The caller below checks for that before using it.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return pureInnerObject as IDataAttributeValueFactory;
            }
        }

        /// <summary>
        /// Here the representation comes before Tag, the reverse of createDataAttribute. The inner
        /// call keeps this same order, so swapping arguments at either end would pass a tag as a
        /// representation without any compile error, since both are ints.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                Object innerPureIDataAttributeValue = null;
                if (null != IDataAttributeValueFactoryRef)
                {
                    // Same signed-to-unsigned reinterpretation of Tag as in createDataAttribute.
                    innerPureIDataAttributeValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // narrow to the REQUESTED interface and return it in ppIDataAttributeValue
                ComUtils.returnPureAsRequestedCOMInterface(innerPureIDataAttributeValue, riid, ref ppIDataAttributeValue);
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        #endregion IDataAttributeValueFactory members

        #region DataObjectFactory members
        /// <summary>
        /// Evaluates to null when the inner object cannot create data objects.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return pureInnerObject as IDataObjectFactory;
            }
        }

        /// <summary>
        /// Creates a data object from only a type string and returns it narrowed to the interface
        /// the caller asked for in riid.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                Object innerPureIDataObject = null;
                if (null != IDataObjectFactoryRef)
                {
                    innerPureIDataObject = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                // narrow to the REQUESTED interface and return it in ppIDataObject
                ComUtils.returnPureAsRequestedCOMInterface(innerPureIDataObject, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        #endregion DataObjectFactory members

        #region GetDataDictionary members

        /// <summary>
        /// Evaluates to null when the inner object does not expose a data dictionary.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return pureInnerObject as IGetDataDictionary;
            }
        }

        /// <summary>
        /// Returns the inner object's Dictionary property, narrowed to riid. The local below holds
        /// the dictionary even though its name mentions an attribute factory.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                Object innerPureDataAttributeFactory = null;
                if (null != IGetDataDictionaryRef)
                {
                    innerPureDataAttributeFactory = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                // narrow to the REQUESTED interface and return it in ppIDataDictionary
                ComUtils.returnPureAsRequestedCOMInterface(innerPureDataAttributeFactory, riid, ref ppIDataDictionary);
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }
        /// <summary>
        /// Returns three identifying strings in one call, each read from its own inner property in
        /// the order version, issuer, modality.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // The chained assignment sets all three out strings to null, so each is definitely
            // assigned even if the inner object is missing.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception exception = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logging)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (null != IGetDataDictionaryRef)
                {
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (Exception e)
            {
                //If an exception is thrown, then exit tracing, log exception and rethrow exception.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        #endregion // GetDataDictionary members

        #region Performer Members

		/// <summary>
		///   Property for accessing the innterObject as an IPerformer
		/// </summary>
		private IPerformer IPerformerRef
		{
			get
			{
                return pureInnerObject as IPerformer;
			}
		}

		#region destroy
     
		/// <summary>
		/// Forwards destroy to the inner performer. This method does not touch the notify adapters
		/// or the connection flags, so any event subscriptions stay in place until their remove
		/// accessors run.
		/// </summary>
		void IPMSPerformer.destroy()
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
				}
                if (null != IPerformerRef)
				{
					IPerformerRef.Destroy();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion destroy

		#region enabledMode

        /// <summary>
        /// Forwards the switch to enabled mode. The wrapper stores no mode of its own, and
        /// isDisabled reads the state back from the inner performer.
        /// </summary>
        void IPMSPerformer.enabledMode()
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
				}
                if (null != IPerformerRef)
				{
					IPerformerRef.EnabledMode();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion enabledMode

		#region disabledMode
        
		/// <summary>
		/// Forwards the switch to disabled mode. As with enabledMode, the effect can be observed
		/// only through isDisabled on the inner object.
		/// </summary>
		void IPMSPerformer.disabledMode()
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
				}
                if (null != IPerformerRef)
				{
					IPerformerRef.DisabledMode();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion disabledMode

		#region resume
        
		/// <summary>
		/// Forwards resume to the inner performer, with no precondition checked at this layer.
		/// </summary>
		void IPMSPerformer.resume()
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
				}
                if (null != IPerformerRef)
				{
					IPerformerRef.Resume();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion resume

		#region start
        
		/// <summary>
		/// Forwards start to the inner performer. Any ordering requirement relative to init or
		/// setStartValues is enforced, if at all, by the inner object, not here.
		/// </summary>
		void IPMSPerformer.start()
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
				}
                if (null != IPerformerRef)
				{
					IPerformerRef.Start();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion start

		#region setRunMode
        
		/// <summary>
		/// Stores the run mode on the inner performer.
		/// </summary>
		void IPMSPerformer.setRunMode(int mode)
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
				}
                if (null != IPerformerRef)
				{
					// Casting an int to an enum does not check it against the defined members, so
					// whatever number COM sends reaches the inner RunMode property unchanged.
					IPerformerRef.RunMode = (PerformerRunMode)mode;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion setRunMode

		#region getRunMode
        
		/// <summary>
		/// Returns the underlying integer of the inner RunMode. A value set through setRunMode
		/// therefore round-trips as the same int.
		/// </summary>
		void IPMSPerformer.getRunMode(out int pMode)
		{
			pMode = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
				}
                if (null != IPerformerRef)
				{
					pMode = (int)IPerformerRef.RunMode;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion getRunMode

		#region getCompletion
        
		/// <summary>
		/// Passes the inner Completion value through unchanged. Its range is whatever the inner
		/// performer reports.
		/// </summary>
		void IPMSPerformer.getCompletion(out int pCompletion)
		{
			pCompletion = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
				}
                if (null != IPerformerRef)
				{
					pCompletion = IPerformerRef.Completion;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");

				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion getCompletion

		#region getProgress
        
		/// <summary>
		/// Passes the inner Progress value through unchanged. setStartValues is the only method
		/// here that supplies a progress value to the inner performer.
		/// </summary>
		void IPMSPerformer.getProgress(out int pProgress)
		{
			pProgress = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
				}
                if (null != IPerformerRef)
				{
					pProgress = IPerformerRef.Progress;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion getProgress

		#region isHanging
        
		/// <summary>
		/// Reports the inner IsHanging flag as 1 or 0.
		/// </summary>
		void IPMSPerformer.isHanging(out int pFlag)
		{
			pFlag = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
				}
                if (null != IPerformerRef)
				{
					pFlag = IPerformerRef.IsHanging ? 1 : 0;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion isHanging

		#region isDisabled
        
		/// <summary>
		/// Reports the inner IsDisabled flag as 1 or 0. It reflects the effect of enabledMode and
		/// disabledMode.
		/// </summary>
		void IPMSPerformer.isDisabled(out int pFlag)
		{
			pFlag = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
				}
                if (null != IPerformerRef)
				{
					pFlag = IPerformerRef.IsDisabled ? 1 : 0;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion isDisabled

		#region getStatus
        
		/// <summary>
		/// Returns the underlying integer of the inner Status enum, so a COM client must interpret
		/// the same numeric values.
		/// </summary>
		void IPMSPerformer.getStatus(out int pStatus)
		{
			pStatus = 0;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
				}
                if (null != IPerformerRef)
				{
					pStatus = (int)IPerformerRef.Status;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion getStatus

		#region getOutParameters

		/// <summary>
		/// Returns the inner OutParameters object narrowed to riid. No copy is made at this layer.
		/// </summary>
		void IPMSPerformer.getOutParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
				}
				Object pureDotNetObject = null;
                if (null != IPerformerRef)
				{
					pureDotNetObject = IPerformerRef.OutParameters;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				// narrow to the REQUESTED interface and return it in ppIDataObject
				ComUtils.returnPureAsRequestedCOMInterface(pureDotNetObject, riid, ref ppIDataObject);
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion getOutParameters

		#region getInParameters

		/// <summary>
		/// Returns the inner InParameters object narrowed to riid, in the same way as
		/// getOutParameters.
		/// </summary>
		void IPMSPerformer.getInParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
				}
				Object pureDotNetObject = null;
                if (null != IPerformerRef)
				{
					pureDotNetObject = IPerformerRef.InParameters;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
				// narrow to the REQUESTED interface and return it in ppIDataObject
				ComUtils.returnPureAsRequestedCOMInterface(pureDotNetObject, riid, ref ppIDataObject);
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion getInParameters

		#region setStartValues
        
		/// <summary>
		/// Seeds the inner performer with a data object, a progress value and a run mode taken from
		/// COM.
		/// </summary>
		void IPMSPerformer.setStartValues(ref System.Guid riid,
			System.IntPtr pIDataObject,
			int progress,
			int mode)
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
				}
                // Rejects any riid other than the data object interface before the pointer is
                // used. The pointer is then wrapped as a CPMSDataObject whatever interface the
                // caller had in mind.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				// get .Net wrapper for COM object
				object realData = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                // The wrapper for pIDataObject is already built by the time this check runs, so it
                // is created even when the inner object turns out not to be a performer.
                if (null != IPerformerRef)
				{
					// If the wrapper is not an IDataObject, the as-cast passes null to the inner
					// performer instead of failing here. mode is cast without range checking, as
					// in setRunMode.
					IPerformerRef.SetStartValues(realData as IDataObject,
						progress,
						(PerformerRunMode)mode);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion setStartValues

		#region init
        
		/// <summary>
		/// Hands the inner performer its initial data object, using the same riid check and pointer
		/// wrapping as setStartValues.
		/// </summary>
		void IPMSPerformer.init(ref System.Guid riid, System.IntPtr pIDataObject)
		{
			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
			try
			{
				if (logging)
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
				}
                // Only the data object interface ID is accepted for riid. Any other value throws
                // before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				// get .Net wrapper for COM object
				object realData = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                if (null != IPerformerRef)
				{
					// The as-cast gives null, not an exception, when the wrapper is not an
					// IDataObject. That null is what Init receives.
					IPerformerRef.Init(realData as IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}
			}
			catch (Exception e)
			{
				//If an exception is thrown, then exit tracing, log exception and rethrow exception.
				exception = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		#endregion init

		#region Notifications

		/// <summary>
		///   For PerformerMngr connection point advise/unadvise
		/// </summary>
		private void ConnectToPerformerNotify()
		{
			// Attaches to the inner event only once, however many COM handlers are later combined
			// into the adapter.
			if (!performerConnected)
			{
                // If the inner object does not raise performer events, nothing is created and
                // performerConnected stays false.
                IPerformerEvents performerEventAccess = pureInnerObject as IPerformerEvents;
				if (null != performerEventAccess)
				{
					// The adapter's AdoptedEvent is the only handler this class attaches to the
					// inner event. The COM handlers are kept separately in the adapter's
					// ValueChangedDelegate.
					performerNotifyAdapter = new PerformerNotifyAdapter();
					performerEventAccess.PerformerChanged += 
						new PerformerEventHandler (performerNotifyAdapter.AdoptedEvent);
					performerConnected = true;
				}
			}
		}//end ConnectToPerformerNotify

		/// <summary>
		///   Disconnect the external system when last subscriber has gone.
		/// </summary>
		private void DisconnectFromPerformerNotify()
		{
			// Detaches only when ValueChangedDelegate is null, which happens after Delegate.Remove
			// has taken out the last handler. With two COM handlers, removing one leaves the inner
			// subscription in place.
			if (performerConnected && (null == performerNotifyAdapter.ValueChangedDelegate))
			{
                IPerformerEvents performerEventAccess = pureInnerObject as IPerformerEvents;
				if (null != performerEventAccess)
				{
					// A new delegate over the same target and method compares equal to the one
					// that was added, so this -= removes the original subscription.
					performerEventAccess.PerformerChanged -= 
						new PerformerEventHandler (performerNotifyAdapter.AdoptedEvent);
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}
			// Runs on every remove, whether or not the inner subscription was actually dropped.
			GarbageCollector.SuggestCleanup();
		}//end DisconnectFromPerformerNotify

		/// <summary>
		///   Provide custom add accessor to connect internal to external system before the 
		///   actual subscription.
		/// </summary>
		public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerEventHandler
			onPerformerChanged
		{ 
			// Connect runs before the combine so the adapter exists when its delegate list is
			// updated. Repeated adds reuse the same adapter.
			add 
			{ 
				ConnectToPerformerNotify();
                // Delegate.Combine with a null first argument returns the new handler, so the
                // first subscriber becomes the whole list. Adding the same handler twice puts it
                // in the list twice.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value); 
			} 
			remove 
			{ 
                // The handler is removed before the disconnect check, so that check sees the
                // updated list. Removing the last handler leaves null, and removing a handler that
                // was never added leaves the list as it was.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value); 
				DisconnectFromPerformerNotify();
			} 
		}//end event onPerformerChanged

		/// <summary>
		///   For PerformerMngr connection point advise/unadvise
		/// </summary>
		private void ConnectToPerformerProgressNotify()
		{
			// Attaches the progress adapter once, following the same rules as
			// ConnectToPerformerNotify.
			if (!progressConnected)
			{
                IPerformerProgressEvents performerEventAccess = pureInnerObject as IPerformerProgressEvents;
				if (null != performerEventAccess)
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
					// The progress adapter's AdoptedEvent is the single inner handler, and the COM
					// handlers live in its ValueChangedDelegate.
					performerEventAccess.PerformerProgressChanged += 
						new PerformerProgressEventHandler (performerProgressNotifyAdapter.AdoptedEvent);
					progressConnected = true;
				}
			}
		}//end ConnectToPerformerProgressNotify

		/// <summary>
		///   Disconnect the external system when last subscriber has gone.
		/// </summary>
		private void DisconnectFromPerformerProgressNotify()
		{
			// Detaches from the inner progress event only after the last COM progress handler has
			// been removed.
			if (progressConnected && (null == performerProgressNotifyAdapter.ValueChangedDelegate))
			{
                IPerformerProgressEvents performerEventAccess = pureInnerObject as IPerformerProgressEvents;
				if (null != performerEventAccess)
				{
					// Equal-delegate removal, as in DisconnectFromPerformerNotify, so a freshly
					// built handler matches the one attached earlier.
					performerEventAccess.PerformerProgressChanged -= 
						new PerformerProgressEventHandler (performerProgressNotifyAdapter.AdoptedEvent);
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}//end DisconnectFromPerformerProgressNotify

		/// <summary>
		///   Provide custom add accessor to connect internal to external system before the 
		///   actual subscription.
		/// </summary>
		public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMPerformerProgressEventHandler
			onPerformerProgressChanged 
		{ 
			add 
			{ 
				ConnectToPerformerProgressNotify();
                // Combine after connect, so the first COM subscriber triggers the inner attachment
                // and later ones only extend the list.
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value); 
			} 
			remove 
			{ 
                // Removal comes first, so DisconnectFromPerformerProgressNotify sees whether any
                // progress handlers remain.
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value); 
				DisconnectFromPerformerProgressNotify();
			} 
		}//end event onPerformerProgressChanged

		/// <summary>
		///   For IUserProgressNotify connection point advise/unadvise
		/// </summary>
		private void ConnectToUserProgressNotify()
		{
			// Attaches the user-progress adapter once, on the first COM subscription.
			if (!userProgressConnected)
			{
                IUserProgressEvents iUserProgressAccess = pureInnerObject as IUserProgressEvents;
				if (null != iUserProgressAccess)
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
					// The adapter's innerDelegate field is attached directly. The same field is
					// used for -= below, so it must still refer to the same delegate then for the
					// unsubscription to take effect.
					iUserProgressAccess.UserProgressChanged += 
						userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}//end ConnectToUserProgressNotify()

		/// <summary>
		///   Disconnect the external system when last subscriber has gone.
		/// </summary>
		private void DisconnectToUserProgressNotify()
		{
			// This check reads UserProgressDelegate, the list this adapter keeps for its COM
			// handlers, rather than ValueChangedDelegate.
			if (userProgressConnected && (null == userProgressNotifyAdapter.UserProgressDelegate))
			{
                IUserProgressEvents iUserProgressAccess = pureInnerObject as IUserProgressEvents;
				if (null != iUserProgressAccess)
				{
					// Detaches the same innerDelegate instance that ConnectToUserProgressNotify
					// attached, then drops the adapter so the next add creates a fresh one.
					iUserProgressAccess.UserProgressChanged -= 
						userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}
			GarbageCollector.SuggestCleanup();
		}//end DisconnectToUserProgressNotify

		/// <summary>
		///   Provide custom add accessor to connect internal to external system before the 
		///   actual subscription.
		/// </summary>
		public event Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters.COMUserProgressEventHandler
			onUserProgress
		{ 
			add 
			{ 
				ConnectToUserProgressNotify();
                // Combine runs after the connect, as in the other two events, so the adapter is
                // present before its list changes.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value); 
			} 
			remove 
			{ 
                // The handler is removed before DisconnectToUserProgressNotify runs, so that
                // method sees whether any user-progress handlers are left.
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value); 
				DisconnectToUserProgressNotify();
			} 
		}//end event UserProgress

		#endregion Notifications

		#endregion Performer Members

		//Constructor

		#region public CPMSFormatMODPerformer()

		/// <summary>
		///   COM CPMSFormatMODPerformer constructor.
		///   .NET Object is created when activated externally through COM.
		/// </summary>

		public CPMSFormatMODPerformer()
		{
			try
			{
				Type type = null;
                // The implementation type is found by its full name string rather than by a
                // compile-time reference. Renaming or moving that class therefore breaks
                // activation at runtime, not at build time.
                type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.FormatPerformer");
				// The inner object is created only when the call context is external COM
				// activation. In any other context this constructor leaves PureDotnetObject
				// unassigned.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					// Activator.CreateInstance requires a public parameterless constructor. If the
					// lookup returned null, this call throws ArgumentNullException, which the
					// catch below handles.
					PureDotnetObject = Activator.CreateInstance(type);
				}
			}
			catch (Exception e)
			{
				// Throws the exception that LogUnexpectedError returns, so a failed lookup or
				// creation surfaces to the COM activator as a failed construction.
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}//end constructor

		#endregion public CPMSFormatMODPerformer()

		#region public static void COMRegisterFunction(System.Type type)

		/// <summary>
		///   Instructs ComManagedRegistrationServices to call this method when registering the
		///   assembly. 
		/// </summary>
		/// <param name="type">type marshalled to com</param>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(System.Type type)
		{
			// The first identifier string has the same value as the class's Guid attribute, so the
			// two must change together. The leading true selects registration.
			CustomRegistration.ComRegisterFunction(true,
                "{44566CD5-8D62-11d4-BE45-00B0D038BBD4}",
				"{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}",
				"DICOMMedia application");
		}//end public void COMRegisterFunction()

		#endregion public static void COMRegisterFunction(System.Type type)

		#region public static void COMUnregisterFunction()

		/// <summary>
		///   COMUnregisterFunction, unregister the class from the system registry.
		/// </summary>
		/// <param name="type">type marshalled to com</param>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(System.Type type)
		{
			// Unregistration calls the same helper with false and identical strings, so these
			// arguments must stay in step with COMRegisterFunction.
			CustomRegistration.ComRegisterFunction(false,
                "{44566CD5-8D62-11d4-BE45-00B0D038BBD4}",
				"{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}",
				"DICOMMedia application");
		}//end public void COMUnregisterFunction()

		#endregion public static void COMUnregisterFunction(System.Type type)
	}
}
