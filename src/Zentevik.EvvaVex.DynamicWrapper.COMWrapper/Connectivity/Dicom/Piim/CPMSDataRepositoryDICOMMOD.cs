/*
 * Exposes a .NET removable-media DICOM repository to COM clients under a fixed ProgId and class
 * GUID. The constructor looks up the inner implementation type by name and creates it only for
 * external COM activation. Each explicit interface method casts the base class's pureInnerObject
 * to the matching .NET interface, calls it, and turns any object result into a raw pointer for the
 * caller's requested IID. Every method follows one pattern: it reads the logging switch once,
 * optionally logs entry, catches any exception and converts it with ComUtils.ParseException, logs
 * exit with that exception in finally, and only then throws it. The two static functions add and
 * remove the class's COM registration.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Constant;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Piim
{
	/// <summary>
	/// Com2Dotnet Wrapper for CPMSDataRepositoryDICOMMOD
	/// </summary>
	[ProgId("CPMSDataRepository.DICOMMOD.EVM")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[GuidAttribute("2433D08A-AF0A-11d3-8CCC-00C04F9DE824")]
	public class CPMSDataRepositoryDICOMMOD : ComBaseWrapper, IPMSDataRepository,  IPMSDataSource, IPMSGetDataDictionary, IPMSGetVolumeLabel, IPMSVerifyUsability, IPMSComponentConfig, IPMSComponentConfigEx
	{
		/// <summary>
		/// Implements IPMSComponentConfig
		/// </summary>
		private Public.Interfaces.Services.ComponentControl.IComponentConfig IComponentConfigRef
		{
			// Unlike the other ...Ref properties, which return null through `as` and leave the
			// check to each caller, this getter throws FailException itself. Any
			// IPMSComponentConfig or IPMSComponentConfigEx call on an inner object without
			// IComponentConfig therefore reaches the catch block and fails.
			get
			{
                if (!(pureInnerObject is Public.Interfaces.Services.ComponentControl.IComponentConfig))
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support Interface IComponentConfig");
                }
                return (pureInnerObject as Public.Interfaces.Services.ComponentControl.IComponentConfig);
			}
		}

		void IPMSComponentConfig.getVersion(out ulong version)
		{
			// C# requires out parameters to be assigned on every path, so the caller sees 0 unless
			// the inner Version read succeeds.
			version = 0;
			Exception exception = null;
			// The switch is read once into a local, so LogEntry and LogExit are either both called
			// or both skipped for this call.
			bool entryExit = ComUtils.EntryExitLogging("IPMSComponentConfig");
			try
			{
				if (entryExit)
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getVersion");
				}

                version = IComponentConfigRef.Version;
			}
			catch (Exception ex)
			{
                // The exception is kept rather than thrown here so that the finally block can pass
                // it to LogExit. ParseException may return a different exception object, and that
                // returned object is what is thrown below.
                exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getVersion", exception);
				}
			}
			// Throwing after the finally block means the exit log is always written before the
			// caller sees the failure.
			if (exception != null)
			{
				throw exception;
			}
		}

		void IPMSComponentConfig.getName(out string name)
		{
			name = "";
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSComponentConfig");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getName");
				}

                // The name comes straight from the inner IComponentConfig.Name, replacing the
                // empty-string default.
                name = IComponentConfigRef.Name;
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getName", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}

		}

		void IPMSComponentConfigEx.getDetails(ref Guid riid, IntPtr details, ref System.Guid resriid, out IntPtr ppIResult)
		{
			ppIResult = IntPtr.Zero;
			object ipmsResult = null;
			Exception exception = null;
			// This method uses the "IPMSComponentConfig" logging switch, so one setting governs
			// all three component-config methods.
			bool entryExit = ComUtils.EntryExitLogging("IPMSComponentConfig");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getDetails");
				}

				// The incoming details pointer must be offered as IPMSDataObject; any other riid
				// makes this check throw before the pointer is touched.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				// Wraps the raw COM pointer in a .NET wrapper of kind "CPMSDataObject" so the
				// inner object can work with it as a managed data object.
				object detailsObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(details, "CPMSDataObject");
                // If the wrapper does not implement IDataObject, `as` yields null and GetDetails
                // receives null rather than the call failing here.
                ipmsResult = IComponentConfigRef.GetDetails(detailsObject as Public.Interfaces.DataAccess.DataObject.IDataObject);
				// Converts the .NET result to the interface named by resriid and writes the
				// pointer into ppIResult.
				ComUtils.returnPureAsRequestedCOMInterface(ipmsResult, resriid, ref ppIResult);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSComponentConfig.getDetails", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Implements IDataRepository
		/// </summary>
        private Public.Interfaces.DataAccess.Repository.IDataRepository IDataRepositoryRef
		{
			// Returns null when the inner object lacks IDataRepository. Callers test for null and
			// throw their own FailException.
			get
			{
                return pureInnerObject as Public.Interfaces.DataAccess.Repository.IDataRepository;
			}
		}

		void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
		{
			ppIDataRepositoryConnection = IntPtr.Zero;
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository");
				}

                object dataRepositoryConnectionPure = null;
                // The property is evaluated twice, once for the test and once for the call. Each
                // evaluation is a fresh cast of pureInnerObject.
                if (IDataRepositoryRef != null)
                {
                    dataRepositoryConnectionPure = IDataRepositoryRef.ConnectToRepository();
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}

				// The connection object goes back to the caller as the interface given by riid.
				// Unlike init, riid is not checked against a fixed GUID beforehand.
				ComUtils.returnPureAsRequestedCOMInterface(dataRepositoryConnectionPure, riid, ref ppIDataRepositoryConnection);
			}
			catch(Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if(entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository", exception);
				}
			}
			if(exception!=null)
			{
				throw exception;
			}
		}


		void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init");
				}

				// The argument must be declared as IPMSDataObject before the raw pointer is
				// wrapped.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// This call asks the wrapper factory for kind "unknown", whereas
				// IPMSDataSource.init asks for "CPMSDataObject".
				object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
                if (IDataRepositoryRef != null)
                {
                    // Init receives null if the wrapper does not implement IDataObject.
                    IDataRepositoryRef.Init(dataObject as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
        /// Implements IPMSDataSource
		/// </summary>
        private Public.Interfaces.DataAccess.Repository.IDataSource IDataSourceRef
		{
			get
			{
                // Same null-on-unsupported rule as IDataRepositoryRef; callers check for null
                // before using it.
                return pureInnerObject as Public.Interfaces.DataAccess.Repository.IDataSource;
			}
		}

		void IPMSDataSource.connectToSource(ref Guid riid, out IntPtr ppIDataSourceConnection)
		{
			ppIDataSourceConnection = IntPtr.Zero;
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSDataSource");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.connectToSource");
				}

                object dataSourceConnectionPure = null;
                if (IDataSourceRef != null)
				{
                    // The connection is produced by the inner IDataSource and handed back through
                    // riid at the end of the try block.
                    dataSourceConnectionPure = IDataSourceRef.ConnectToSource();
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
				}

				ComUtils.returnPureAsRequestedCOMInterface(dataSourceConnectionPure, riid, ref ppIDataSourceConnection);
			}
			catch(Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if(entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.connectToSource", exception);
				}
			}
			if(exception!=null)
			{
				throw exception;
			}
		}
		
		void IPMSDataSource.init(ref Guid riid, IntPtr pIDataObject)
		{
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSDataSource");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.init");
				}

				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// The pointer is wrapped as "CPMSDataObject" after the GUID check passes. A
				// mismatched riid fails before any wrapping happens.
				object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
				if (IDataSourceRef != null)
                {
                    IDataSourceRef.Init(dataObject as Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
				}
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSource.init", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Implements IPMSGetDataDictionary
		/// </summary>
        private Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
		{
			get
			{
                // Shared by getDictionary and getDataDictionaryId. A null result makes either
                // method throw FailException.
                return pureInnerObject as Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
			}
		}

		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			ppIDataDictionary = IntPtr.Zero;
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
				}

                object dataDictionaryPure = null;
                if (IGetDataDictionaryRef != null)
                {
                    // Dictionary is read as a property, and the object it returns is converted to
                    // the caller's riid just below.
                    dataDictionaryPure = IGetDataDictionaryRef.Dictionary;
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}

				ComUtils.returnPureAsRequestedCOMInterface(dataDictionaryPure, riid, ref ppIDataDictionary);
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
		{
			// All three outputs start as null. They are filled in order, so if a later property
			// getter throws, the earlier strings are already assigned when the exception is
			// rethrown.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (entryExit)
				{
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				}
                if (IGetDataDictionaryRef != null)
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
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Implements IPMSGetVolumeLabel
		/// </summary>
        private Public.Interfaces.DataAccess.Repository.IGetVolumeLabel IGetVolumeLabelRef
		{
			get
			{
                // Returns null when the inner object lacks IGetVolumeLabel, and getVolumeLabel
                // then throws.
                return pureInnerObject as Public.Interfaces.DataAccess.Repository.IGetVolumeLabel;
			}
		}

		void IPMSGetVolumeLabel.getVolumeLabel(out string bstrVolLabel)
		{
			bstrVolLabel = null;
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSGetVolumeLabel");
			try
			{
				if(entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel");
				}
                if (IGetVolumeLabelRef != null)
				{
                    // Any null or empty label the inner object returns is passed through
                    // unchanged.
                    bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
				}
			}
			catch(Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if(entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", exception);
				}
			}
			if(exception!=null)
			{
				throw exception;
			}

		}

		/// <summary>
		/// Implements IPMSVerifyUsability
		/// </summary>
        private Public.Interfaces.DataAccess.Repository.IVerifyUsability IVerifyUsabilityRef
		{
			get
			{
                // Returns null when the inner object lacks IVerifyUsability, and verifyUsability
                // then throws.
                return pureInnerObject as Public.Interfaces.DataAccess.Repository.IVerifyUsability;
			}
		}

		void IPMSVerifyUsability.verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText)
		{
			// The defaults report a successful status with usable set to false. On the
			// unsupported-interface path they are still in place when the exception is thrown.
			pStatusText = null;
			pStatusCode = (int)DORLELIOMediaStatusConstants.DORLELIO_STATUS_CODE_SUCCESS;
			pUsableResult = (int)DORLELIOMediaUsableResultsConstants.DORLELIO_USABLE_FALSE;
			Exception exception = null;
			bool entryExit = ComUtils.EntryExitLogging("IPMSVerifyUsability");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSVerifyUsability.verifyUsability");
				}

				// The inner interface reports status as uint, so a local holds it before it is
				// copied into the int out parameter.
				uint uStatusCode = (uint)DORLELIOMediaStatusConstants.DORLELIO_STATUS_CODE_SUCCESS;
				bool usable = false;
                if (IVerifyUsabilityRef != null)
				{
                    // pStatusText is passed straight through as an out argument, so the inner
                    // object sets the text directly.
                    usable = IVerifyUsabilityRef.VerifyUsability(out uStatusCode, out pStatusText);
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
				}
				// Maps the inner bool onto the TRUE/FALSE usable constants that COM callers
				// expect, instead of returning a raw bool.
				pUsableResult = usable == true ? (int)DORLELIOMediaUsableResultsConstants.DORLELIO_USABLE_TRUE : (int)DORLELIOMediaUsableResultsConstants.DORLELIO_USABLE_FALSE;
				// Under C#'s default unchecked conversion, status codes above int.MaxValue wrap to
				// negative. For example, 0x80000000 becomes -2147483648 and keeps the same bit
				// pattern.
				pStatusCode = (int)uStatusCode;
			}
			catch (Exception ex)
			{
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSVerifyUsability.verifyUsability", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CPMSDataRepositoryDICOMMOD() : base()
		{
			try
			{
                Type innerObjectType = null;
                // The inner type is resolved by its full name through AssemblyUtil rather than
                // referenced at compile time. The lookup runs on every construction, whether or
                // not an instance is created.
                innerObjectType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Piim.PMSDICOMRemovableMediaRepository");

				// Only external COM activation creates the inner instance here. On other paths
				// PureDotnetObject is not assigned by this constructor.
				if(ComUtils.callContextIsExternalCOMActivation())
				{
                    PureDotnetObject = Activator.CreateInstance(innerObjectType);
				}
			}
			catch(Exception ex)
			{
				// Any failure in type lookup or creation is logged through LogUnexpectedError and
				// the exception it returns is thrown, so the constructor fails.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
		}

		/// <summary>
		/// COM registration for this CPMSDataRepository
		/// </summary>
		/// <param name="type"></param>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(Type type)
		{
            // The first GUID string matches this class's GuidAttribute. The same arguments, with
            // true, register the class under the second GUID with the given description.
            CustomRegistration.ComRegisterFunction(true, "{2433D08A-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}

		/// <summary>
		/// COM unregistration for this CPMSDataRepository
		/// </summary>
		/// <param name="type"></param>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(Type type)
		{
            // Calls the same registration helper with false and the identical GUIDs and
            // description, which removes what COMRegisterFunction added.
            CustomRegistration.ComRegisterFunction(false, "{2433D08A-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}

	}
}
