/*
 * Exposes a .NET data-repository object to COM clients through eight COM interfaces. Every
 * interface method follows the same sequence: optionally log entry, cast the inherited
 * pureInnerObject to the matching .NET interface, call it, and return the result. COM pointers
 * coming in are wrapped by PureDotnetWrapperFactory, and .NET results going out are marshaled by
 * ComUtils.returnPureAsRequestedCOMInterface. Any exception is captured through
 * ComUtils.ParseException, logged on exit, and rethrown only after the finally block. The
 * constructor resolves the inner type by name and instantiates it only for external COM
 * activation, and the static functions handle COM registration.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Piim
{
	/// <summary>
	/// With ClassInterfaceType.None, COM clients see only the interfaces listed below, each
	/// implemented explicitly, and no generated class interface. The Guid here is the same string
	/// passed to CustomRegistration in both registration functions, so a change must be made in all
	/// three places.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CPMSDataRepository.DICOMNetwork.EVM")]
	[Guid("9BE66A22-AEFF-11d3-8CCC-00C04F9DE824")]
	public class CPMSDataRepositoryDICOMNetwork : ComBaseWrapper,
			IPMSComponentConfig,
			IPMSComponentConfigEx,
			IPMSDataRepository,
			IPMSDataSink,
			IPMSDataSource,
			IPMSGetDataDictionary,
			IPMSGetVolumeLabel,
			IPMSVerifyUsability
	{
		/// <summary>
		/// Unlike the other Ref properties, this one throws instead of returning null when the
		/// inner object lacks IComponentConfig. Callers therefore need no null check, and the
		/// FailException is caught and logged by the calling wrapper method like any other failure.
		/// </summary>
		private IComponentConfig IComponentConfigRef
		{
			get
			{
				if (!(pureInnerObject is IComponentConfig))
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support Interface IComponentConfig");
				}
				return pureInnerObject as IComponentConfig;
			}
		}

		/// <summary>
		/// version is preset to 0 so the out parameter has a defined value even when the inner call
		/// fails.
		/// </summary>
		void IPMSComponentConfig.getVersion(out UInt64 version)
		{
			version = 0;
			Exception exception = null;
			// The returned flag decides, per interface name, whether this call writes entry and
			// exit log records, and it is read again in finally.
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSComponentConfig");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getVersion");
				{
					//User code
					version = IComponentConfigRef.Version;
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getVersion", exception); }
			// The exception is stored in catch rather than thrown there, so LogExit in finally can
			// record it first. The object thrown is whatever ParseException produced, not
			// necessarily the original exception.
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same capture-log-rethrow sequence as getVersion, but name is preset to an empty string
		/// rather than null.
		/// </summary>
		void IPMSComponentConfig.getName(out string name)
		{
			name = "";
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSComponentConfig");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getName");
				{
					//User code
					name = IComponentConfigRef.Name;
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getName", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Entry and exit logging for this method are keyed and labelled under IPMSComponentConfig,
		/// not IPMSComponentConfigEx. riid must equal IPMSDataObjectGuid; otherwise
		/// CheckGUIDAndThrowException throws before any conversion and ppIResult stays IntPtr.Zero.
		/// </summary>
		void IPMSComponentConfigEx.getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult)
		{
			ppIResult = IntPtr.Zero;
			object cs_result = null;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSComponentConfig");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getDetails");
				{
					//Parameter checking
					ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
					//User code
					
			object objectToConvert0 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(details, "CPMSDataObject");
			// The raw details pointer has been wrapped with the type hint "CPMSDataObject". If
			// that wrapper does not implement IDataObject, the as cast passes null to GetDetails.
			cs_result = IComponentConfigRef.GetDetails(objectToConvert0 as IDataObject);
			// resriid, not riid, selects which COM interface the result is marshaled as into
			// ppIResult, so the input and output interface types are independent.
			ComUtils.returnPureAsRequestedCOMInterface(cs_result, resriid, ref ppIResult);
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getDetails", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Returns null when the inner object does not implement IDataRepository, and each caller
		/// turns that null into a FailException.
		/// </summary>
		private IDataRepository IDataRepositoryRef
		{
			get
			{
				return pureInnerObject as IDataRepository;
			}
		}

		/// <summary>
		/// The connection object returned by ConnectToRepository is handed back as the COM
		/// interface requested by riid. No GUID check is made on riid here.
		/// </summary>
		void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
		{
			ppIDataRepositoryConnection = IntPtr.Zero;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
				{
					//User code
					
					object cs_result = null;
					// The property performs a fresh as cast on each access, so the null test and
					// the call below each evaluate it.
					if (IDataRepositoryRef != null)
					{
						cs_result = IDataRepositoryRef.ConnectToRepository();
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
					}
					// Runs only after a successful connect. If anything earlier throws, the out
					// pointer keeps the IntPtr.Zero assigned at entry.
					ComUtils.returnPureAsRequestedCOMInterface(cs_result, riid, ref ppIDataRepositoryConnection);
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Checks riid against IPMSDataObjectGuid before wrapping the pointer. The wrapper is
		/// requested with the type hint "unknown", whereas the sink and source init methods use
		/// "CPMSDataObject".
		/// </summary>
		void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
				{
					//Parameter checking
					ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
					//User code
					
			object objectToConvert1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
					// The wrapper is created before this check, so a missing IDataRepository is
					// reported only after the conversion has already run.
					if (IDataRepositoryRef != null)
					{
				IDataRepositoryRef.Init(objectToConvert1 as IDataObject);
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
					}
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same null-returning cast pattern as IDataRepositoryRef, used by both IPMSDataSink
		/// methods.
		/// </summary>
		private IDataSink IDataSinkRef
		{
			get
			{
				return pureInnerObject as IDataSink;
			}
		}

		/// <summary>
		/// Mirrors connectToRepository for the sink side. The ConnectToSink result is marshaled as
		/// the interface named by riid into ppIDataSinkConnection.
		/// </summary>
		void IPMSDataSink.connectToSink(ref Guid riid, out IntPtr ppIDataSinkConnection)
		{
			ppIDataSinkConnection = IntPtr.Zero;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSDataSink");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.connectToSink");
				{
					//User code
					
					object cs_result = null;
					if (IDataSinkRef != null)
					{
						cs_result = IDataSinkRef.ConnectToSink();
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
					}
					ComUtils.returnPureAsRequestedCOMInterface(cs_result, riid, ref ppIDataSinkConnection);
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.connectToSink", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// riid must be IPMSDataObjectGuid. The data object pointer is wrapped as "CPMSDataObject"
		/// and passed to IDataSink.Init, or as null if the wrapper is not an IDataObject.
		/// </summary>
		void IPMSDataSink.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSDataSink");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.init");
				{
					//Parameter checking
					ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
					//User code
					
			object objectToConvert1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
					if (IDataSinkRef != null)
					{
				IDataSinkRef.Init(objectToConvert1 as IDataObject);
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
					}
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.init", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same null-returning cast pattern, used by both IPMSDataSource methods.
		/// </summary>
		private IDataSource IDataSourceRef
		{
			get
			{
				return pureInnerObject as IDataSource;
			}
		}

		/// <summary>
		/// Mirrors connectToRepository for the source side, marshaling the ConnectToSource result
		/// as the interface named by riid.
		/// </summary>
		void IPMSDataSource.connectToSource(ref Guid riid, out IntPtr ppIDataSourceConnection)
		{
			ppIDataSourceConnection = IntPtr.Zero;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSDataSource");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.connectToSource");
				{
					//User code
					
					object cs_result = null;
					if (IDataSourceRef != null)
					{
						cs_result = IDataSourceRef.ConnectToSource();
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
					}
					ComUtils.returnPureAsRequestedCOMInterface(cs_result, riid, ref ppIDataSourceConnection);
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.connectToSource", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same sequence as IPMSDataSink.init: GUID check, wrap as "CPMSDataObject", then
		/// IDataSource.Init. Only the target interface differs.
		/// </summary>
		void IPMSDataSource.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSDataSource");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.init");
				{
					//Parameter checking
					ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
					//User code
					
			object objectToConvert1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
					if (IDataSourceRef != null)
					{
				IDataSourceRef.Init(objectToConvert1 as IDataObject);
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
					}
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.init", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same null-returning cast pattern, shared by getDictionary and getDataDictionaryId.
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef
		{
			get
			{
				return pureInnerObject as IGetDataDictionary;
			}
		}

		/// <summary>
		/// Reads the Dictionary property and marshals it as the interface named by riid; riid is
		/// not checked against a fixed GUID.
		/// </summary>
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = IntPtr.Zero;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
				{
					//User code
					
					object cs_result = null;
					if (IGetDataDictionaryRef != null)
					{
						cs_result = IGetDataDictionaryRef.Dictionary;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
					}
					ComUtils.returnPureAsRequestedCOMInterface(cs_result, riid, ref ppIDataDictionary);
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Returns the three parts of the dictionary identifier as separate strings. All three are
		/// preset to null, so a failure leaves each one null for the COM caller.
		/// </summary>
		void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion,
 out string pbstrIssuer,
 out string pbstrModality)
		{
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				{
					//User code
					
					if (IGetDataDictionaryRef != null)
					{
						// Each of the three properties is read through a separate as cast of the
						// same inner object.
						pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
						pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
						pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
					}
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same null-returning cast pattern, used only by getVolumeLabel.
		/// </summary>
		private IGetVolumeLabel IGetVolumeLabelRef
		{
			get
			{
				return pureInnerObject as IGetVolumeLabel;
			}
		}

		/// <summary>
		/// bstrVolLabel stays null unless the inner object implements IGetVolumeLabel and the
		/// property read succeeds.
		/// </summary>
		void IPMSGetVolumeLabel.getVolumeLabel(out string bstrVolLabel)
		{
			bstrVolLabel = null;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSGetVolumeLabel");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel");
				{
					//User code
					
					if (IGetVolumeLabelRef != null)
					{
			bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
					}
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", exception); }
			if (exception != null) throw exception;
		}



		/// <summary>
		/// Same null-returning cast pattern, used only by verifyUsability.
		/// </summary>
		private IVerifyUsability IVerifyUsabilityRef
		{
			get
			{
				return pureInnerObject as IVerifyUsability;
			}
		}

		/// <summary>
		/// Converts the .NET result into COM-friendly integers: a usability flag, a status code and
		/// a text. All outputs are zeroed or nulled first, so a thrown exception leaves 0, 0 and
		/// null.
		/// </summary>
		void IPMSVerifyUsability.verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText)
		{
			pStatusText = null;
			pStatusCode = 0;
			pUsableResult = 0;
			Exception exception = null;
			bool logEntryExitExec = ComUtils.EntryExitLogging("IPMSVerifyUsability");
			try
			{
				if (logEntryExitExec)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability");
				{
					//User code
					
					uint scResultStatusCode = 0;
					bool cs_result = false;
					if (IVerifyUsabilityRef != null)
					{
						// The status text is written straight into the COM out parameter, while
						// the status code goes through a local uint because the COM signature uses
						// int.
						cs_result = IVerifyUsabilityRef.VerifyUsability(out scResultStatusCode, out pStatusText);
					}
					else
					{
						throw new FailException(pureInnerObject.GetType().FullName
						+ " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
					}
					// The COM caller receives 1 for usable and 0 for not usable, since a bool
					// cannot cross this signature directly.
					pUsableResult = cs_result ? 1 : 0;
            		// The uint is reinterpreted as int, so in an unchecked context values above
            		// int.MaxValue become negative; for example 3000000000 arrives as -1294967296.
            		pStatusCode = (int)scResultStatusCode;
					//End of user code
				}
			}
			catch (Exception exc) { exception = ComUtils.ParseException(exc); }
			finally
			{
			if (logEntryExitExec) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability", exception); }
			if (exception != null) throw exception;
		}



		//Default inner object instantiation
		public CPMSDataRepositoryDICOMNetwork()
		{
			// Any failure from type lookup or instantiation is turned into an exception by
			// LogUnexpectedError and thrown, so COM activation of this class fails instead of
			// yielding a wrapper with no inner object.
			try
			{
				// The implementation type is resolved by its full name at run time rather than
				// referenced at compile time. Renaming or moving that type breaks construction
				// without a compile error.
				System.Type type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Piim.PMSDICOMNetworkDataRepository");

				// The inner object is created here only when the call context reports external COM
				// activation; otherwise this constructor does not assign PureDotnetObject.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					PureDotnetObject = Activator.CreateInstance(type);
				}
			}
			catch (Exception e)
			{
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}

		//Registration functions: do not change these
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// Passing true registers the class. The first GUID must match the Guid attribute on
			// this class, and the second GUID and the description are passed through as given.
			CustomRegistration.ComRegisterFunction(true, "{9BE66A22-AEFF-11d3-8CCC-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Passing false to the same CustomRegistration call reverses the registration, using
			// identical GUIDs and description so that the entries created at registration are the
			// ones removed.
			CustomRegistration.ComRegisterFunction(false, "{9BE66A22-AEFF-11d3-8CCC-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
		}
	}
}
