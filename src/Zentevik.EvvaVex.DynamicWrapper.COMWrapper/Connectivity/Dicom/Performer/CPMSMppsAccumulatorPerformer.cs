/*
 * Exposes a .NET performer object to COM clients by forwarding each explicit IPMS* method to the
 * matching .NET interface on the inner object held by the ComBaseWrapper base. Every forwarded
 * method has the same shape: an optional entry log, the call, capture of any exception through
 * ComUtils.ParseException, an exit log in finally, and then a rethrow. Results are converted for
 * COM on the way out: bools become 0 or 1, enums become ints, and objects become interface
 * pointers chosen by the caller's riid. Three COM events are bridged by attaching a notify adapter
 * to the inner object's .NET event on the first subscription and detaching it when the last
 * handler goes. The constructor creates the inner object only on external COM activation, and two
 * static functions handle COM registration.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
	/// <summary>
	/// 
	///       CPMSMppsAccumulatorPerformer is the PMSDICOMMppsAccumulatorPerformer
	///        and Application object.
	///     
	/// </summary>
	[System.Runtime.InteropServices.ProgId("CPMSMppsAccumulatorPerformer.EVM")]
	[System.Runtime.InteropServices.Guid("D3C36141-C53C-11D4-BE52-00B0D038BBD4")]
	[System.Runtime.InteropServices.ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class CPMSMppsAccumulatorPerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer
	{
		#region IPMSCancel interface implementation
		/// <summary>
		/// Evaluated on each access with an as cast, so it yields null instead of throwing when the
		/// inner object does not implement ICancel. The IPMSCancel methods below test for that null
		/// before forwarding.
		/// </summary>
		private ICancel ICancelRef
		{
		    get
		    {
				return pureInnerObject as ICancel; 
		    }
		}

        /// <summary>
        /// Forwards to ICancel.AbortRequest. It shares the logging and exception shape used by
        /// every method in this class, so the comments here apply to the methods that follow.
        /// </summary>
        void IPMSCancel.abortRequest() 
		{
			// Holds the converted exception until the finally block has logged it, so the exit log
			// records the same exception the COM caller then receives.
			Exception dorlelioException = null;
			// Read once per call. The same local decides both the entry log and the exit log, so
			// within one call an exit is never logged without its entry.
			bool bLogging = ComUtils.EntryExitLogging( "IPMSCancel");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.abortRequest");

				if( this.ICancelRef != null )
				{
					this.ICancelRef.AbortRequest( );
				}
				else
				{
					// Thrown inside the try, so it goes through ParseException and the exit log
					// exactly like a failure of the inner call.
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch ( Exception ex)
			{
				// Catches every exception, including the FailException above. What gets rethrown
				// later is the result of ComUtils.ParseException, not the original exception
				// object.
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", dorlelioException);
			}
		    // The rethrow sits outside try/finally so logging has already finished. On success the
		    // variable is still null and the method returns normally.
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Reports the inner object's AbortFlag to COM as an int.
        /// </summary>
        void IPMSCancel.getAbortFlag( out int pAbortFlag) 
		{
			// Assigned before the try because C# requires out parameters to be set on every normal
			// return, and the assignment inside the try is only on one branch.
			pAbortFlag = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSCancel");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.getAbortFlag");

				if( this.ICancelRef != null )
				{
				    // The COM side takes an int, so true maps to 1 and false to 0. A caller
				    // reading 1 means the inner AbortFlag was true.
				    pAbortFlag = this.ICancelRef.AbortFlag ? 1 : 0;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Forwards to ICancel.CancelRequest. Cancel and abort are separate requests here and are
        /// read back through separate flags, CancelFlag and AbortFlag.
        /// </summary>
        void IPMSCancel.cancelRequest() 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSCancel");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.cancelRequest");

				if( this.ICancelRef != null )
				{
					this.ICancelRef.CancelRequest( );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        void IPMSCancel.getCancelFlag( out int pCancelFlag) 
		{
			// Pre-set to 0 for definite assignment, because the only assignment inside the try is
			// in the supported branch.
			pCancelFlag = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSCancel");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSCancel.getCancelFlag");

				if( this.ICancelRef != null )
				{
				    // Same bool-to-int mapping as getAbortFlag, but it reads CancelFlag.
				    pCancelFlag = this.ICancelRef.CancelFlag ? 1 : 0;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}
		#endregion IPMSCancel interface implementation

		#region IPMSDataAttributeFactory interface implementation
		/// <summary>
		/// Null when the inner object does not implement IDataAttributeFactory. createDataAttribute
		/// throws FailException in that case instead of forwarding.
		/// </summary>
		private IDataAttributeFactory IDataAttributeFactoryRef
		{
		    get
		    {
		        return pureInnerObject as IDataAttributeFactory; 
		    }
		}

        /// <summary>
        /// Creates an attribute through the inner factory and hands it back through
        /// ppIDataAttribute in the form named by riid.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute( int Tag,  int dorlelioRepresentation,  int dicomRepresentation,  string type,  
                                                                ref Guid riid, out System.IntPtr ppIDataAttribute)
		{
			// Starts as a null pointer so the out slot holds a defined value if the call fails
			// before returnPureAsRequestedCOMInterface runs.
			ppIDataAttribute = System.IntPtr.Zero;
		
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSDataAttributeFactory");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSDataAttributeFactory.createDataAttribute");

				System.Object result = null;
				if( this.IDataAttributeFactoryRef != null )
				{
				    // Tag arrives as a COM int and is cast to uint. In an unchecked context a tag
				    // with the high bit set keeps its bit pattern, so -1 becomes 4294967295
				    // instead of failing.
				    result = this.IDataAttributeFactoryRef.CreateDataAttribute(  (uint)Tag,  dorlelioRepresentation,  dicomRepresentation,  type );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef" );
				}
				// Reached only when the factory call returned. The helper receives the object
				// together with the caller's riid and fills the out pointer from them.
				ComUtils.returnPureAsRequestedCOMInterface( result, riid, ref ppIDataAttribute);
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}
		#endregion IPMSDataAttributeFactory interface implementation

		#region IPMSDataAttributeValueFactory interface implementation
		/// <summary>
		/// Null when the inner object does not implement IDataAttributeValueFactory. That case ends
		/// in FailException below.
		/// </summary>
		private IDataAttributeValueFactory IDataAttributeValueFactoryRef
		{
		    get
		    {
		        return pureInnerObject as IDataAttributeValueFactory; 
		    }
		}

        /// <summary>
        /// The parameter order differs from createDataAttribute: here the representation comes
        /// before the tag.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue( int dorlelioRepresentation,  int Tag,  string type,  ref Guid riid,  out System.IntPtr ppIDataAttributeValue)
		{
			// Null pointer until a value has been produced, for the same definite-assignment
			// reason as the other out parameters.
			ppIDataAttributeValue = System.IntPtr.Zero;
		
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSDataAttributeValueFactory");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSDataAttributeValueFactory.createDataAttributeValue");

				System.Object result = null;
				if( this.IDataAttributeValueFactoryRef != null )
				{
				    // The argument order matches the COM signature (representation, then tag).
				    // Swapping them would pass the tag as the representation without any compile
				    // error, because both are ints at the COM boundary.
				    result = this.IDataAttributeValueFactoryRef.CreateDataAttributeValue(  dorlelioRepresentation,  (uint)Tag,  type );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef" );
				}
				// Converts the created value object to the interface requested by riid before it
				// crosses back to COM.
				ComUtils.returnPureAsRequestedCOMInterface( result, riid, ref ppIDataAttributeValue);
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}
		#endregion IPMSDataAttributeValueFactory interface implementation

		#region IPMSDataObjectFactory interface implementation
		/// <summary>
		/// Null when the inner object does not implement IDataObjectFactory.
		/// </summary>
		private IDataObjectFactory IDataObjectFactoryRef
		{
		    get
		    {
		        return pureInnerObject as IDataObjectFactory; 
		    }
		}

        /// <summary>
        /// Creates a data object of the given type name and returns it through ppIDataObject as the
        /// interface in riid.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject( string type,  ref Guid riid,  out System.IntPtr ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
		
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSDataObjectFactory");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSDataObjectFactory.createDataObject");

				System.Object result = null;
				if( this.IDataObjectFactoryRef != null )
				{
				    // The type string is passed through unchanged. How an empty or unknown type is
				    // handled is up to the inner factory.
				    result = this.IDataObjectFactoryRef.CreateDataObject(  type );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef" );
				}
				// Uses the same riid-driven return as the attribute factories.
				ComUtils.returnPureAsRequestedCOMInterface( result, riid, ref ppIDataObject);
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}
		#endregion IPMSDataObjectFactory interface implementation

		#region IPMSGetDataDictionary interface implementation
		/// <summary>
		/// Backs both IPMSGetDataDictionary methods. It is null when the inner object does not
		/// implement IGetDataDictionary.
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef
		{
		    get
		    {
		        return pureInnerObject as IGetDataDictionary; 
		    }
		}

        /// <summary>
        /// Reads the Dictionary property instead of calling a method, then returns it by riid like
        /// the factory results.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(  ref Guid riid,  out System.IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = System.IntPtr.Zero;
		
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSGetDataDictionary");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSGetDataDictionary.getDictionary");

				System.Object result = null;
				if( this.IGetDataDictionaryRef != null )
				{
				    // The property value is taken as it is. Whatever object it is, including null,
				    // goes to the conversion helper on the next line.
				    result = this.IGetDataDictionaryRef.Dictionary;					
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );
				}
				// The dictionary object becomes a COM interface pointer in the form named by riid.
				ComUtils.returnPureAsRequestedCOMInterface( result, riid, ref ppIDataDictionary);
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns three strings from three separate properties of the same inner interface.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId( out string pbstrVersion, out string pbstrIssuer, 
		                                                		out string pbstrModality)
		{
			// The chained assignment sets all three out strings to null. C# needs this because the
			// branch that fills them may throw first.
			pbstrVersion = pbstrIssuer = pbstrModality = null;

			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSGetDataDictionary");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSGetDataDictionary.getDataDictionaryId");

				if( this.IGetDataDictionaryRef != null )
				{
				    // The three values are read one after another. If a later getter throws, the
				    // exception path is taken just as for any other failure.
				    pbstrVersion = this.IGetDataDictionaryRef.DataDictionaryIdVersion;
				    pbstrIssuer = this.IGetDataDictionaryRef.DataDictionaryIdIssuer;
				    pbstrModality = this.IGetDataDictionaryRef.DataDictionaryIdModality;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}
		#endregion IPMSGetDataDictionary interface implementation

		#region IPMSPerformer interface implementation
		/// <summary>
		/// Backs every IPMSPerformer method below. When the inner object does not implement
		/// IPerformer, each of those methods throws FailException.
		/// </summary>
		private IPerformer IPerformerRef
		{
		    get
		    {
		        return pureInnerObject as IPerformer; 
		    }
		}

        /// <summary>
        /// Forwards to IPerformer.Destroy. This wrapper keeps no performer state of its own, so
        /// nothing else is released here.
        /// </summary>
        void IPMSPerformer.destroy() 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.destroy");

				if( this.IPerformerRef != null )
				{
					this.IPerformerRef.Destroy( );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Forwards to IPerformer.EnabledMode with no arguments and no result.
        /// </summary>
        void IPMSPerformer.enabledMode() 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.enabledMode");

				if( this.IPerformerRef != null )
				{
					this.IPerformerRef.EnabledMode( );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Forwards to IPerformer.DisabledMode. The resulting state can be read back through
        /// isDisabled.
        /// </summary>
        void IPMSPerformer.disabledMode() 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.disabledMode");

				if( this.IPerformerRef != null )
				{
					this.IPerformerRef.DisabledMode( );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Forwards to IPerformer.Resume. Any rule about which states allow a resume is enforced by
        /// the inner performer, not here.
        /// </summary>
        void IPMSPerformer.resume() 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.resume");

				if( this.IPerformerRef != null )
				{
					this.IPerformerRef.Resume( );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Forwards to IPerformer.Start. The wrapper adds no ordering check against init or
        /// setStartValues.
        /// </summary>
        void IPMSPerformer.start() 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.start");

				if( this.IPerformerRef != null )
				{
					this.IPerformerRef.Start( );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Sets the inner RunMode from a COM int.
        /// </summary>
        void IPMSPerformer.setRunMode( int mode) 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.setRunMode");

				if( this.IPerformerRef != null )
				{
				    // The int is cast straight to PerformerRunMode. C# enum casts do not validate,
				    // so a value with no named member is passed through instead of being rejected
				    // here.
				    this.IPerformerRef.RunMode = (PerformerRunMode)mode;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns the inner RunMode as an int, the counterpart of setRunMode.
        /// </summary>
        void IPMSPerformer.getRunMode( out int pMode) 
		{
			// Pre-set to 0 for definite assignment, because the only assignment is inside the
			// supported branch.
			pMode = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getRunMode");

				if( this.IPerformerRef != null )
				{
				    // Returns the enum's numeric value, which is the inverse of the cast in
				    // setRunMode.
				    pMode = (int)this.IPerformerRef.RunMode;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns the inner performer's Completion value.
        /// </summary>
        void IPMSPerformer.getCompletion( out int pCompletion) 
		{
			pCompletion = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getCompletion");

				if( this.IPerformerRef != null )
				{
				    // Completion is copied as an int without conversion. Its range is whatever the
				    // inner performer reports.
				    pCompletion = this.IPerformerRef.Completion;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns the inner performer's Progress value.
        /// </summary>
        void IPMSPerformer.getProgress( out int pProgress) 
		{
			pProgress = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getProgress");

				if( this.IPerformerRef != null )
				{
				    // Progress is passed through as an int with no scaling or clamping.
				    pProgress = this.IPerformerRef.Progress;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Reports the inner IsHanging flag as 0 or 1.
        /// </summary>
        void IPMSPerformer.isHanging( out int pFlag) 
		{
			pFlag = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.isHanging");

				if( this.IPerformerRef != null )
				{
				    // Maps true to 1 and false to 0 for the COM caller.
				    pFlag = this.IPerformerRef.IsHanging ? 1 : 0;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Reports the inner IsDisabled flag as 0 or 1.
        /// </summary>
        void IPMSPerformer.isDisabled( out int pFlag) 
		{
			pFlag = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.isDisabled");

				if( this.IPerformerRef != null )
				{
				    // Maps true to 1 and false to 0, following the same rule as isHanging.
				    pFlag = this.IPerformerRef.IsDisabled ? 1 : 0;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns the inner Status enum as its numeric value.
        /// </summary>
        void IPMSPerformer.getStatus( out int pStatus) 
		{
			pStatus = 0;
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getStatus");

				if( this.IPerformerRef != null )
				{
				    // Casting the enum to int keeps its numeric value. COM callers must therefore
				    // use the same numbering as the inner enum.
				    pStatus = (int)this.IPerformerRef.Status;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns the inner OutParameters object through ppIDataObject as the interface in riid.
        /// </summary>
        void IPMSPerformer.getOutParameters( ref Guid riid,  out System.IntPtr ppIDataObject) 
		{
			ppIDataObject = System.IntPtr.Zero;
		
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getOutParameters");

				System.Object result = null;
				if( this.IPerformerRef != null )
				{
				    // Reads a property, so the object returned is whatever the inner performer
				    // currently exposes.
				    result = this.IPerformerRef.OutParameters;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
				ComUtils.returnPureAsRequestedCOMInterface( result, riid, ref ppIDataObject);
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Returns the inner InParameters object, and is the counterpart of getOutParameters.
        /// </summary>
        void IPMSPerformer.getInParameters( ref Guid riid,  out System.IntPtr ppIDataObject) 
		{
			ppIDataObject = System.IntPtr.Zero;
		
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.getInParameters");

				System.Object result = null;
				if( this.IPerformerRef != null )
				{
				    // Reads the InParameters property. The result is converted by riid in the same
				    // way as getOutParameters.
				    result = this.IPerformerRef.InParameters;
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
				ComUtils.returnPureAsRequestedCOMInterface( result, riid, ref ppIDataObject);
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Passes a COM data object plus a starting progress and run mode to the inner performer in
        /// one call.
        /// </summary>
        void IPMSPerformer.setStartValues( ref Guid riid,  System.IntPtr pIDataObject,  int progress,  int mode) 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.setStartValues");

				// riid is checked against the data object interface id before the raw pointer is
				// wrapped. The wrapping on the next line assumes the pointer is a CPMSDataObject.
				ComUtils.CheckGUIDAndThrowException( riid, ComUtils.IPMSDataObjectGuid);
				// Wraps the raw COM pointer as a managed object of the CPMSDataObject wrapper
				// kind, so the inner performer receives a .NET object instead of an IntPtr. This
				// happens before the IPerformerRef check.
				object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( pIDataObject, "CPMSDataObject");
				if( this.IPerformerRef != null )
				{
				    // If the wrapper does not implement IDataObject, the as cast passes null
				    // instead of throwing. mode is cast without validation, as in setRunMode.
				    this.IPerformerRef.SetStartValues(  dataObject as IDataObject,  progress,  (PerformerRunMode)mode );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}

        /// <summary>
        /// Initialises the inner performer from a COM data object.
        /// </summary>
        void IPMSPerformer.init( ref Guid riid,  System.IntPtr pIDataObject) 
		{
			Exception dorlelioException = null;
			bool bLogging = ComUtils.EntryExitLogging( "IPMSPerformer");
			try
			{
				if( bLogging)
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name,  "IPMSPerformer.init");

				// Uses the same riid check as setStartValues, applied before the pointer is
				// treated as a data object.
				ComUtils.CheckGUIDAndThrowException( riid, ComUtils.IPMSDataObjectGuid);
				// Wraps the incoming pointer so Init receives a managed data object.
				object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( pIDataObject, "CPMSDataObject");
				if( this.IPerformerRef != null )
				{
				    // The as cast yields null rather than throwing if the wrapped object does not
				    // implement IDataObject.
				    this.IPerformerRef.Init(  dataObject as IDataObject );
				}
				else
				{
					throw new FailException(  pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef " );
				}
			}
			catch ( Exception ex)
			{
				dorlelioException = ComUtils.ParseException( ex);
			}
			finally
			{
				if( bLogging)
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", dorlelioException);
			}
		    if( dorlelioException != null)
		        throw dorlelioException;
		}
		#endregion IPMSPerformer interface implementation

		#region IPMSPerformerNotify interface implementation
        /// <summary>
        /// Attaches to the inner PerformerChanged event at most once. The flag stops a second add
        /// from creating another adapter and a duplicate subscription.
        /// </summary>
        private void ConnectToPerformerNotify()
        {
            if (!this.performerConnected)
            {
                // An inner object without IPerformerEvents leaves nothing to attach to, so the
                // flag stays false and the adapter stays null.
                IPerformerEvents innerObjectEvents = pureInnerObject as IPerformerEvents;
                if (innerObjectEvents != null)
                {
                    // One adapter per wrapper holds the COM-side handlers. The inner event only
                    // ever sees the adapter's AdoptedEvent, never the COM delegates directly.
                    this.performerNotifyAdapter = new PerformerNotifyAdapter();
                    innerObjectEvents.PerformerChanged += this.performerNotifyAdapter.AdoptedEvent;
                    // Set only after the subscription succeeded, so the flag and a non-null
                    // adapter always change together.
                    this.performerConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches only once the last COM handler has been removed. Delegate.Remove returns null
        /// after the final handler is taken out, and that null is what the condition tests.
        /// </summary>
        private void DisconnectFromPerformerNotify()
        {
            if (this.performerConnected && this.performerNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerEvents innerObjectEvents = pureInnerObject as IPerformerEvents;
                if (innerObjectEvents != null)
                {
                    // This must remove the same AdoptedEvent delegate that was added, so the
                    // adapter is cleared only after this line runs.
                    innerObjectEvents.PerformerChanged -= this.performerNotifyAdapter.AdoptedEvent;

                        this.performerNotifyAdapter = null;
                        this.performerConnected = false;
                }
            }
            // Runs on every removal, even when handlers remain and nothing was detached.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// COM clients subscribe to this event through the ComSourceInterfaces binding. Handlers
        /// are kept in the adapter's ValueChangedDelegate, not in a field of this class.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                // Connect must run first because the next line dereferences the adapter that it
                // creates. For example, adding handler A connects and stores A, and adding B then
                // stores A+B without a second inner subscription.
                ConnectToPerformerNotify();
                this.performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Combine(this.performerNotifyAdapter.ValueChangedDelegate, value);
            }
            remove
            {
                // The handler is removed before the disconnect check, because the check needs to
                // see the emptied delegate. For example, removing A from A+B leaves B connected,
                // and removing B leaves null, which detaches.
                this.performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Remove(this.performerNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerNotify();
            }
        }
		#endregion IPMSPerformerNotify interface implementation

		#region IPMSPerformerProgressNotify interface implementation
        /// <summary>
        /// This is the progress counterpart of ConnectToPerformerNotify. progressConnected prevents
        /// a second subscription to PerformerProgressChanged.
        /// </summary>
        private void ConnectToPerformerProgressNotify()
        {
            if (!this.progressConnected)
            {
                IPerformerProgressEvents innerObjectEvents = pureInnerObject as IPerformerProgressEvents;
                if (innerObjectEvents != null)
                {
                    // A fresh adapter is created only on the first connect. Its AdoptedEvent is
                    // the single delegate attached to the inner event.
                    this.performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    innerObjectEvents.PerformerProgressChanged += this.performerProgressNotifyAdapter.AdoptedEvent;
                    // Raised only after subscribing, keeping the flag and the adapter in step.
                    this.progressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches only when progressConnected is set and no COM progress handlers remain on the
        /// adapter.
        /// </summary>
        private void DisconnectFromPerformerProgressNotify()
        {
            if (this.progressConnected && this.performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
                IPerformerProgressEvents innerObjectEvents = pureInnerObject as IPerformerProgressEvents;
                if (innerObjectEvents != null)
                {
                    // Unsubscribes the exact AdoptedEvent delegate that was added, before the
                    // adapter reference is dropped.
                    innerObjectEvents.PerformerProgressChanged -= this.performerProgressNotifyAdapter.AdoptedEvent;

                        this.performerProgressNotifyAdapter = null;
                        this.progressConnected = false;
                }
            }
            // Called on every removal, whether or not the inner event was detached.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// Stores COM progress handlers on performerProgressNotifyAdapter and links them to the
        /// inner PerformerProgressChanged event through that adapter.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                // Ensures the adapter exists before the handler is combined into it.
                ConnectToPerformerProgressNotify();
                this.performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Combine(this.performerProgressNotifyAdapter.ValueChangedDelegate, value);
            }
            remove
            {
                // The handler is removed first, so the disconnect that follows sees null once the
                // last progress handler has gone.
                this.performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Remove(this.performerProgressNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerProgressNotify();
            }
        }
		#endregion IPMSPerformerProgressNotify interface implementation

		#region IPMSUserProgressNotify interface implementation
        /// <summary>
        /// This is the user-progress counterpart of the two connect methods above, guarded by
        /// userProgressConnected.
        /// </summary>
        private void ConnectToUserProgressNotify()
        {
            if (!this.userProgressConnected)
            {
                IUserProgressEvents innerObjectEvents = pureInnerObject as IUserProgressEvents;
                if (innerObjectEvents != null)
                {
                    this.userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // Unlike the other two adapters, this one attaches its innerDelegate field and
                    // keeps COM handlers in UserProgressDelegate. Connect and disconnect must use
                    // the same member names.
                    innerObjectEvents.UserProgressChanged += this.userProgressNotifyAdapter.innerDelegate;
                    this.userProgressConnected = true;
                }
            }
        }

        /// <summary>
        /// Detaches from UserProgressChanged only when connected and UserProgressDelegate has
        /// become null.
        /// </summary>
        private void DisconnectToUserProgressNotify()
        {
            if (this.userProgressConnected && this.userProgressNotifyAdapter.UserProgressDelegate == null)
            {
                IUserProgressEvents innerObjectEvents = pureInnerObject as IUserProgressEvents;
                if (innerObjectEvents != null)
                {
                    // Removes innerDelegate, the same delegate instance added in
                    // ConnectToUserProgressNotify.
                    innerObjectEvents.UserProgressChanged -= this.userProgressNotifyAdapter.innerDelegate;

                        this.userProgressNotifyAdapter = null;
                        this.userProgressConnected = false;
                }
            }
            // Runs on every removal, as in the other two disconnect methods.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        /// COM user-progress subscriptions are combined into
        /// userProgressNotifyAdapter.UserProgressDelegate.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                ConnectToUserProgressNotify();
                // Follows ConnectToUserProgressNotify so the adapter has been created before its
                // delegate is combined.
                this.userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Combine(this.userProgressNotifyAdapter.UserProgressDelegate, value);
            }
            remove
            {
                // The removal happens before the disconnect check so the emptied delegate list can
                // trigger detachment.
                this.userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Remove(this.userProgressNotifyAdapter.UserProgressDelegate, value);
                DisconnectToUserProgressNotify();
            }
        }
		#endregion IPMSUserProgressNotify interface implementation

        /// <summary>
        /// Each event kind has an adapter and a flag. Connect sets both and disconnect clears both,
        /// so an adapter is non-null exactly while its flag is true.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter;
        private bool performerConnected = false;
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        private bool progressConnected = false;
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
        private bool userProgressConnected = false;

        /// <summary>
        /// will create instance of actual pure dotnet class 
        /// </summary>
        public CPMSMppsAccumulatorPerformer() 
        {
            // Any failure while locating or creating the inner type goes to the single catch
            // below.
            try
            {
                Type innerType = null;
                // Resolves the inner performer type by full name at runtime, so this assembly
                // needs no compile-time reference to that type.
                innerType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.PMSDICOMMppsAccumulatorPerformer");

                // The inner object is created only when the call context is an external COM
                // activation. Otherwise this constructor does not assign PureDotnetObject.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    // Activator.CreateInstance uses the type's public parameterless constructor.
                    PureDotnetObject = Activator.CreateInstance(innerType);
                }
            }
            catch (Exception ex)
            {
                // The exception is passed to ComUtils.LogUnexpectedError, and the exception that
                // call returns is thrown, so a failed construction still reaches the caller as an
                // error.
                throw ComUtils.LogUnexpectedError(ex, true);
            }
        }

        /// <summary>
        /// Add key COMCLSID_CPMSMppsAccumulatorPerformer = {D3C36141-C53C-11D4-BE52-00B0D038BBD4} and category key IPMSApplication = {B12EC294-B2D8-11d3-8CCD-00C04F9DE824}("DICOMNetwork application") to class factory CLSID_ContainerFactoryLocal = {B12EC293-B2D8-11d3-8CCD-00C04F9DE824}
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            // Called when the assembly is registered for COM. The first string must equal the
            // class's Guid attribute value, and true selects registration.
            CustomRegistration.ComRegisterFunction(true, "{D3C36141-C53C-11D4-BE52-00B0D038BBD4}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}",  "DICOMNetwork application");
        }

        /// <summary>
        /// Called when the assembly is unregistered for COM.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            // Calls the same helper with false and the same three key values as
            // COMRegisterFunction, so the two must be changed together.
            CustomRegistration.ComRegisterFunction(false, "{D3C36141-C53C-11D4-BE52-00B0D038BBD4}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}",  "DICOMNetwork application");
        }

	}
}
