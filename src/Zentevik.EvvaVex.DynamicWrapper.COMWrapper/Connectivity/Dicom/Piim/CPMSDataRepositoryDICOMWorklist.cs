/*
 * Exposes a .NET worklist repository object to COM callers through seven IPMS interfaces
 * implemented explicitly. The private Ref properties cast the inherited pureInnerObject to the
 * matching .NET interface. Each COM method then follows the same steps: optional entry logging, a
 * call on that interface, conversion of any .NET result into the COM interface the caller asked
 * for, and conversion of any exception by ComUtils.ParseException. After the exit log in the
 * finally block has run, the converted exception is rethrown. The constructor resolves the inner
 * type by its full name and creates it only for external COM activation, and the two static
 * functions run custom COM registration for the class GUID.
 */
using System;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Ipms = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Piim
{
	/// <summary>
	/// This class implements repository reading the patient worklist from DICOM node.
	/// </summary>
	/// <remarks>
	/// \pub
	/// </remarks>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("1F733261-CF41-11D4-BE54-00B0D038BBD4")]
	[System.Runtime.InteropServices.ProgId( "CPMSDataRepository.DICOMWorklist.EVM" )]
	[System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.None )]
	public class CPMSDataRepositoryDICOMWorklist : ComBaseWrapper,
							Ipms.Services.ComponentControl.IPMSComponentConfig, 
							Ipms.Services.ComponentControl.IPMSComponentConfigEx, 
               Ipms.DataAccess.Repository.IPMSDataRepository, 
               Ipms.DataAccess.Repository.IPMSDataSource,
               Ipms.DataAccess.InformationModels.IPMSGetDataDictionary,
               Ipms.DataAccess.Repository.IPMSGetVolumeLabel,
               Ipms.DataAccess.Repository.IPMSVerifyUsability
	{
        #region IComponentConfig wrappers
		///<summary>
		///Gets the interface reference of IComponentConfig of the Pure object
		///on-demand.
		///</summary>
		private IComponentConfig IComponentConfigRef
		{
			// Unlike the other Ref properties, which return null and leave the check to their
			// callers, this getter throws FailException itself when the inner object does not
			// implement IComponentConfig, so callers use the result without a null test.
			get
			{
				if (pureInnerObject is IComponentConfig == false)
				{
					throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IComponentConfig");
				}
				return pureInnerObject as IComponentConfig;
			}
		}

		void Ipms.Services.ComponentControl.IPMSComponentConfig.getVersion(out UInt64 version)
		{
			// C# requires the out value to be assigned on every path, including the one that ends
			// in the throw below; a failed call therefore leaves 0 here.
			version = 0;

			// The exception is kept in a local instead of being thrown from the catch block, so
			// that the finally block can pass it to LogExit before it leaves the method.
			Exception scriptingException = null;
			// The logging switch is read once under the interface name, so the entry and exit logs
			// are either both written or both skipped for this call.
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSComponentConfig" );

			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getVersion" );

				// A FailException from IComponentConfigRef is raised inside the try block, so it
				// is converted and logged like any failure of the inner object.
				version = IComponentConfigRef.Version;
			}
			catch ( Exception ex )
			{
				// ParseException turns the .NET exception into the exception object that is thrown
				// back to the COM caller at the end of the method.
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
          ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getVersion", scriptingException );
			}

			// The throw comes after the try/finally, so the exit log has already recorded the
			// failure when the exception propagates.
			if ( scriptingException != null )
				throw scriptingException;
		}

		/// <summary>
		/// Follows the same pattern as getVersion, returning the Name property of the inner
		/// IComponentConfig.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl.IPMSComponentConfig.getName(out string name)
		{
			name = "";

			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSComponentConfig" );

			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getName" );
              
				name = IComponentConfigRef.Name;
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getName", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		#region IComponentConfigEx wrappers

		/// <summary>
		/// riid describes the incoming details pointer and must be the data object IID, and resriid
		/// selects the COM interface under which the result is returned through ppIResult. Logging
		/// is switched and labelled under "IPMSComponentConfig", so enabling that key also covers
		/// this method.
		/// </summary>
		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl.IPMSComponentConfigEx.getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult)
		{
			// new IntPtr() is a zero pointer, so a failed call returns a null interface pointer to
			// the caller.
			ppIResult = new IntPtr();
			Object pureResult = null;
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSComponentConfig" );

			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getDetails" );

				// When riid differs from the data object IID this throws before the raw pointer is
				// wrapped, and the exception is converted like any other.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid );

				// The raw COM pointer is wrapped in a .NET object. The `as` cast on the next line
				// yields null if that wrapper is not an IDataObject, and the null is passed to
				// GetDetails without a check.
				object pureDetails = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(details, "CPMSDataObject");
				pureResult = IComponentConfigRef.GetDetails( pureDetails as Public.Interfaces.DataAccess.DataObject.IDataObject );
				// The pure result is written into ppIResult as the COM interface identified by
				// resriid.
				ComUtils.returnPureAsRequestedCOMInterface( pureResult, resriid, ref ppIResult );
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getDetails", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		#region IPMSDataRepository wrappers

		/// <summary>
		/// Returns null when the inner object lacks IDataRepository. The callers below test for
		/// null and throw FailException inside their try blocks, so that failure is also logged and
		/// converted.
		/// </summary>
		private IDataRepository IDataRepositoryRef
		{
			get
			{
				return pureInnerObject as IDataRepository;
			}
		}

		/// <summary>
		/// Here riid names the interface the caller wants for the connection object; unlike init,
		/// it is not checked against a fixed IID.
		/// </summary>
		void Ipms.DataAccess.Repository.IPMSDataRepository.connectToRepository(ref Guid riid, out System.IntPtr ppIDataRepositoryConnection)
		{
			ppIDataRepositoryConnection = new IntPtr();
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataRepository" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository" );

				Object connectionOfRepository = null;
				if ( IDataRepositoryRef != null )
				{
					connectionOfRepository = IDataRepositoryRef.ConnectToRepository();
				}
				else
				{
					// Thrown inside the try block, so it reaches the caller as a converted
					// exception after the exit log, like a failure of ConnectToRepository itself.
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}
				// The connection object is handed out as the COM interface requested by riid,
				// through the out pointer that was zeroed at the start.
				ComUtils.returnPureAsRequestedCOMInterface( connectionOfRepository, riid, ref ppIDataRepositoryConnection );
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}

		/// <summary>
		/// riid must be the data object IID. The pointer is wrapped and passed to Init on the inner
		/// IDataRepository, with the same null check as connectToRepository.
		/// </summary>
		void Ipms.DataAccess.Repository.IPMSDataRepository.init(ref Guid riid, System.IntPtr pIDataObject)
		{
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataRepository" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init" );
              
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid );

				// The wrapper factory is given the name "unknown" here, while IPMSDataSource.init
				// passes "CPMSDataObject" for the same kind of pointer.
				object singleValueDA = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
				if ( IDataRepositoryRef != null )
				{
					// An `as` cast yields null if the wrapper is not an IDataObject, and Init
					// receives that null unchanged.
					IDataRepositoryRef.Init( singleValueDA as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		#region IPMSDataSource wrappers

		/// <summary>
		/// Returns null when the inner object lacks IDataSource; each caller below checks for null
		/// and raises FailException.
		/// </summary>
		private IDataSource IDataSourceRef
		{
			get
			{
				return pureInnerObject as IDataSource;
			}
		}

		/// <summary>
		/// Mirrors connectToRepository for the source side: ConnectToSource is called on the inner
		/// object, and the result goes back through riid and the out pointer.
		/// </summary>
		void Ipms.DataAccess.Repository.IPMSDataSource.connectToSource(ref Guid riid, out System.IntPtr ppIDataSourceConnection)
		{
			ppIDataSourceConnection = new IntPtr();
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataSource" );

			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.connectToSource" );

				Object connectionOfSource = null;
				if ( IDataSourceRef != null )
				{
					connectionOfSource = IDataSourceRef.ConnectToSource();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface( connectionOfSource,
				                                            riid, ref ppIDataSourceConnection );
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.connectToSource", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}

		/// <summary>
		/// Mirrors IPMSDataRepository.init for the source side; riid must be the data object IID
		/// before the pointer is wrapped and passed to Init.
		/// </summary>
		void Ipms.DataAccess.Repository.IPMSDataSource.init(ref Guid riid, System.IntPtr pIDataObject)
		{
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSDataSource" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.init" );
              
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid );

				object singleValueDA = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				if ( IDataSourceRef != null )
				{
					IDataSourceRef.Init( singleValueDA as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
				}
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.init", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		#region IPMSGetDataDictionary wrappers

		/// <summary>
		/// Returns null when the inner object lacks IGetDataDictionary; both dictionary methods
		/// check for null and throw FailException.
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef
		{
			get
			{
				return pureInnerObject as IGetDataDictionary;
			}
		}

		/// <summary>
		/// The inner Dictionary property is read and returned as the COM interface named by riid;
		/// the pointer stays zero if anything fails.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, out System.IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = new IntPtr();
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSGetDataDictionary" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary" );

				Object pureDictionary = null;
				if ( IGetDataDictionaryRef != null )
				{
					pureDictionary = IGetDataDictionaryRef.Dictionary;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface( pureDictionary, riid, ref ppIDataDictionary );
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}

		/// <summary>
		/// The three strings start as null and are filled from three separate property reads on the
		/// inner object, in the order version, issuer, modality.
		/// </summary>
		void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality)
		{
			pbstrVersion = null;
			pbstrIssuer = null;
			pbstrModality = null;
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSGetDataDictionary" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId" );
              
				if ( IGetDataDictionaryRef != null )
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
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		#region IPMSGetVolumeLabel wrappers

		private IGetVolumeLabel IGetVolumeLabelRef
		{
			get
			{
				return pureInnerObject as IGetVolumeLabel;
			}
		}

		/// <summary>
		/// Returns the inner VolumeLabel string, or throws FailException inside the try block when
		/// IGetVolumeLabel is not implemented.
		/// </summary>
		void Ipms.DataAccess.Repository.IPMSGetVolumeLabel.getVolumeLabel(out String bstrVolLabel)
		{
			bstrVolLabel = null;
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSGetVolumeLabel" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel" );
              
				if ( IGetVolumeLabelRef != null )
				{
					bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
				}
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		#region IPMSVerifyUsability wrappers

		private IVerifyUsability IVerifyUsabilityRef
		{
			get
			{
				return pureInnerObject as IVerifyUsability;
			}
		}

		/// <summary>
		/// The COM signature uses Int32 values where the inner interface uses bool and uint, so the
		/// results are read into locals first and converted afterwards.
		/// </summary>
		void Ipms.DataAccess.Repository.IPMSVerifyUsability.verifyUsability(out System.Int32 pUsableResult,
		                                                                    out System.Int32 pStatusCode,
		                                                                    out String pStatusText)
		{
			pStatusText = null;
			pStatusCode = 0;
			pUsableResult = 0;
			Exception scriptingException = null;
			bool isCOMEntryExitLoggingEnabled = ComUtils.EntryExitLogging( "IPMSVerifyUsability" );
			try
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability" );
              
				uint pureStatusCode = 0;
				bool pureUsableResult = false;
				if ( IVerifyUsabilityRef != null )
				{
					// pStatusText is passed straight through as an out argument, so the inner
					// object sets it directly, while the other two values go through locals.
					pureUsableResult = IVerifyUsabilityRef.VerifyUsability(out pureStatusCode, out pStatusText);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
				}
				// Convert.ToInt32 maps true to 1 and false to 0.
				pUsableResult = Convert.ToInt32( pureUsableResult );
				// In the default unchecked context this cast reinterprets the bits, so a status
				// above Int32.MaxValue becomes negative; for example, 2147483648 becomes
				// -2147483648.
				pStatusCode = (int)pureStatusCode;
			}
			catch ( Exception ex )
			{
				scriptingException = ComUtils.ParseException( ex );
			}
			finally
			{
				if ( isCOMEntryExitLoggingEnabled )
					ComUtils.LogExit( GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability", scriptingException );
			}

			if ( scriptingException != null )
				throw scriptingException;
		}
		#endregion

		///<summary>
		///Construction
		///</summary>
		public CPMSDataRepositoryDICOMWorklist()
		{
			try
			{
				Type type = null;
				// The inner type is looked up by its full name through AssemblyUtil. The lookup
				// runs on every construction, even when no instance is created.
				type = Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Piim.PMSDICOMWorklistRepository");

				// An instance is created only when ComUtils reports an external COM activation;
				// otherwise this constructor leaves PureDotnetObject unassigned.
				if ( ComUtils.callContextIsExternalCOMActivation() )
				{
					// If the lookup returned null, Activator.CreateInstance throws
					// ArgumentNullException, which the catch below passes to LogUnexpectedError.
					PureDotnetObject = Activator.CreateInstance( type );
				}
			}
			catch ( Exception theException )
			{
				// LogUnexpectedError returns the exception that is thrown here, so construction
				// fails instead of producing a wrapper without an inner object.
				throw ComUtils.LogUnexpectedError( theException, true );
			}
		}

		///<summary>
		///function that is called when the wrapper class is COM registered
		///</summary>
		[System.Runtime.InteropServices.ComRegisterFunction]
		public static void COMRegisterFunction( System.Type type )
		{
			// The first GUID equals the class's Guid attribute, so the two must be changed
			// together.
			CustomRegistration.ComRegisterFunction( true, "{1F733261-CF41-11D4-BE54-00B0D038BBD4}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application" );
		}

		///<summary>
		///function that is called when the wrapper class is COM unregistered	
		///</summary>
		[System.Runtime.InteropServices.ComUnregisterFunction]
		public static void COMUnregisterFunction( System.Type type )
		{
			// Passes false instead of true with otherwise identical arguments, so its arguments
			// must stay in step with those of COMRegisterFunction.
			CustomRegistration.ComRegisterFunction( false, "{1F733261-CF41-11D4-BE54-00B0D038BBD4}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application" );
		}
	}
}
