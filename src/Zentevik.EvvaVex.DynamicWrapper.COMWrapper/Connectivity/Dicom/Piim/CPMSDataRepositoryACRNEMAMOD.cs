/*
 * Exposes an inner .NET object to COM clients under a fixed CLSID and ProgId, forwarding each COM
 * interface call to the matching .NET interface on that inner object. The constructor creates the
 * inner object by type name only when ComUtils reports an external COM activation. Every
 * forwarding method follows one pattern: optional entry logging, a cast of the inner object to the
 * needed .NET interface, the call itself, conversion of any exception through
 * ComUtils.ParseException, exit logging that receives that exception, and only then a rethrow.
 * Object results go back as raw interface pointers for a GUID the caller chooses, and incoming
 * data-object pointers are wrapped before use. The static registration pair hands the same CLSID
 * to CustomRegistration with a true or false flag.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Piim
{
    /// <summary>
    /// ClassInterfaceType.None suppresses the automatically generated class interface, so COM
    /// clients reach this object only through the interfaces listed below. The Guid here is
    /// repeated as a string in both registration functions at the end of the class, so all three
    /// must change together.
    /// </summary>
    [ComVisible(true),
	Guid("E9DFB742-AF0B-11d3-8CCC-00C04F9DE824"),
	ClassInterface(ClassInterfaceType.None),
	ProgId("CPMSDataRepository.ACRNEMAMOD.EVM")]

    public class CPMSDataRepositoryACRNEMAMOD : ComBaseWrapper, 
                                                          IPMSComponentConfig,
                                                          IPMSComponentConfigEx,
                                                          IPMSDataRepository,
                                                          IPMSDataSource,
                                                          IPMSGetDataDictionary,
                                                          IPMSGetVolumeLabel,
                                                          IPMSVerifyUsability
    {
        /// <summary>
        /// The inner object is created only when ComUtils reports an external COM activation.
        /// Otherwise this constructor leaves PureDotnetObject as the base class set it.
        /// </summary>
        public CPMSDataRepositoryACRNEMAMOD()
        {
            try
            {
                Type classType = null;
                // The type is looked up by its full name at run time rather than referenced
                // directly, so a renamed or moved class shows up only at run time, not at build
                // time.
                classType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Piim.PMSDICOMRemovableMediaRepository");

                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    PureDotnetObject = Activator.CreateInstance(classType);
                }
            }
            catch (Exception exc)
            {
                // Construction failures are not swallowed: the exception returned by
                // LogUnexpectedError is thrown, so activation fails rather than handing out a
                // wrapper.
                throw ComUtils.LogUnexpectedError(exc, true);
            }
        }

        //
        // IPMSComponentConfig Methods
        //
        private IComponentConfig IComponentConfigRef
        {
            // Unlike the other Ref properties, which return null and leave the check to their
            // callers, this one throws FailException itself when the inner object lacks
            // IComponentConfig. That is why getVersion, getName and getDetails contain no null
            // check.
            get
            {
                if ( !(pureInnerObject is IComponentConfig) )
                {
                    throw new FailException((pureInnerObject.GetType().FullName) + "does not support Interface IComponentConfig");
                }
                return pureInnerObject as IComponentConfig;
            }
        }

        void IPMSComponentConfig.getVersion(out UInt64 version)
        {
            // Out parameters get defaults before the try because the catch block lets control
            // reach the end of the method. Without them, the compiler would reject the
            // normal-return path as leaving version unassigned.
            version = 0;
            Exception theException = null;
            // The flag is read once per call and keyed by interface name, so LogEntry and LogExit
            // are either both written or both skipped, even if the setting changes during the
            // call.
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getVersion");
                }

                version = IComponentConfigRef.Version;
            }
            catch (Exception exc)
            {
                // The exception is converted and parked instead of rethrown, so the finally block
                // can pass it to LogExit. It is thrown only after exit logging has run.
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getVersion", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }

        void IPMSComponentConfig.getName(out string name)
        {
            // Same pattern as getVersion. The default here is an empty string, whereas every other
            // string out parameter in this class defaults to null.
            name = "";
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getName");
                }

                name = IComponentConfigRef.Name;
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getName", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        void IPMSComponentConfigEx.getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object resultObject = null;
            Exception theException = null;
            // Logging for this IPMSComponentConfigEx method is keyed and labelled under
            // IPMSComponentConfig, so it switches on and off together with getVersion and getName.
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSComponentConfig");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getDetails");
                }
                // riid describes the incoming details pointer and must equal IPMSDataObjectGuid.
                // Any other value makes CheckGUIDAndThrowException throw before the pointer is
                // wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The raw pointer is wrapped as a .NET object. If that wrapper does not implement
                // IDataObject, the as cast on the next line yields null, and GetDetails receives
                // null rather than an error.
                object theObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(details, "CPMSDataObject");
                resultObject = IComponentConfigRef.GetDetails((theObject as IDataObject));
                // resriid is independent of riid: riid checks the input pointer, while resriid
                // selects which COM interface the result is written as into ppIResult.
                ComUtils.returnPureAsRequestedCOMInterface(resultObject, resriid, ref ppIResult);
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentConfig.getDetails", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        //
        // IPMSDataRepository Methods
        //
        private IDataRepository IDataRepositoryRef
        {
            // Returns null instead of throwing when the inner object lacks IDataRepository; each
            // caller checks for null and throws FailException itself. Every read of the property
            // repeats the cast.
            get
            {
                return (pureInnerObject as IDataRepository);
            }
        }

        void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
        {
            ppIDataRepositoryConnection = IntPtr.Zero;
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
                }
                object resultObject = null;
                if (null != IDataRepositoryRef)
                {
                    resultObject = IDataRepositoryRef.ConnectToRepository();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
                // The connection object goes back as whatever COM interface riid names.
                // ppIDataRepositoryConnection stays IntPtr.Zero unless this step writes to it.
                ComUtils.returnPureAsRequestedCOMInterface(resultObject, riid, ref ppIDataRepositoryConnection);
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }

        void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
                }
                // Only a pointer declared as IPMSDataObjectGuid is accepted. The check runs before
                // wrapping, so a pointer declared as another interface is never wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // This call passes "unknown" as the factory's second argument, where
                // IPMSDataSource.init and getDetails pass "CPMSDataObject". Both init methods then
                // rely on the result casting to IDataObject, and a failed cast gives Init a null
                // argument.
                object theObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");

                if (null != IDataRepositoryRef)
                {
                    IDataRepositoryRef.Init(theObject as IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        //
        // IPMSDataSource Methods
        //
        private IDataSource IDataSourceRef
        {
            // Same null-returning cast as IDataRepositoryRef, used by connectToSource and
            // IPMSDataSource.init.
            get
            {
                return (pureInnerObject as IDataSource);
            }
        }


        /// <summary>
        /// Mirrors connectToRepository but against IDataSource. The out pointer is the only result
        /// and stays IntPtr.Zero unless the final marshalling step writes to it.
        /// </summary>
        void IPMSDataSource.connectToSource(ref Guid riid, out IntPtr ppIDataSourceConnection)
        {
            ppIDataSourceConnection = IntPtr.Zero;
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSDataSource");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.connectToSource");
                }
                object resultObject = null;
                if (null != IDataSourceRef)
                {
                    resultObject = IDataSourceRef.ConnectToSource();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(resultObject, riid, ref ppIDataSourceConnection);
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.connectToSource", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }



        /// <summary>
        /// Follows IPMSDataRepository.init step for step. The two differ only in the target .NET
        /// interface and the name hint given to the wrapper factory.
        /// </summary>
        void IPMSDataSource.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSDataSource");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.init");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object theObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

                if (null != IDataSourceRef)
                {
                    IDataSourceRef.Init(theObject as IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSourceRef or IPMSDataSourceRef");
                }
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSource.init", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        //
        // IPMSGetDataDictionary Methods
        //
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return (pureInnerObject as IGetDataDictionary);
            }
        }

        /// <summary>
        /// The dictionary is read as a property rather than through a method call, then returned
        /// through riid in the same way as the connection objects.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }

                object resultObject = null;
                if (null != IGetDataDictionaryRef)
                {
                    resultObject = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef" );
                }
                ComUtils.returnPureAsRequestedCOMInterface(resultObject, riid, ref ppIDataDictionary);
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outputs start as null and are read from three separate properties in
            // order. A throw from a later property leaves earlier outputs assigned, but the method
            // still ends by throwing.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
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
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        //
        // IPMSGetVolumeLabel Methods
        //
        private IGetVolumeLabel IGetVolumeLabelRef
        {
            get
            {
                return (pureInnerObject as IGetVolumeLabel);
            }
        }



        void IPMSGetVolumeLabel.getVolumeLabel(out String bstrVolLabel)
        {
            bstrVolLabel = null;
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSGetVolumeLabel");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel");
                }

                if (null != IGetVolumeLabelRef)
                {
                    // The label is forwarded unchanged, so a null from the inner object reaches
                    // the caller as null.
                    bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
                }
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }


        // 
        // IPMSVerifyUsability Methods
        // 
        private IVerifyUsability IVerifyUsabilityRef
        {
            get
            {
                return (pureInnerObject as IVerifyUsability);
            }	   	
        }

        void IPMSVerifyUsability.verifyUsability(out int pUsableResult, out int pStatusCode, out String pStatusText)
        {
            pStatusText = null;
            pStatusCode = 0;
            pUsableResult = 0;
            Exception theException = null;
            bool bEntryExit = ComUtils.EntryExitLogging("IPMSVerifyUsability");
            try
            {
                if (bEntryExit)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability");
                }
                // The inner call reports its status as uint, so the status goes into a local first
                // and is converted only after the call returns.
                uint ucStatusCode = 0;
                bool bResult = false;

                if (null != IVerifyUsabilityRef)
                {
                    // pStatusText is passed straight through as the inner call's out argument, so
                    // it holds whatever text the inner object wrote, even when that object reports
                    // it is not usable.
                    bResult = IVerifyUsabilityRef.VerifyUsability(out ucStatusCode, out pStatusText);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
                }
                // The COM side gets an int flag: true becomes 1 and false becomes 0.
                pUsableResult = (bResult == false) ? 0 : 1;
                // The cast reinterprets the bits in the default unchecked context. For example, 5
                // stays 5, but 2147483649 (0x80000001) becomes -2147483647.
                pStatusCode = (int) ucStatusCode;
            }
            catch (Exception exc)
            {
                theException = ComUtils.ParseException(exc);
            }
            finally
            {
                if (bEntryExit)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability", theException);
                }
            }
            if (null != theException)
            {
                throw theException;
            }
        }



		#region RegisterCOM + UnregisterCOM
		/// <summary>
		/// Called during COM registration with the Type being registered, which is not used here.
		/// The CLSID string repeats the Guid attribute on the class, so changing only one of them
		/// registers a class id the wrapper does not carry.
		/// </summary>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(Type type)
		{
				CustomRegistration.ComRegisterFunction(true, "{E9DFB742-AF0B-11d3-8CCC-00C04F9DE824}", "{B12EC292-B2D8-11d3-8CCD-00C04F9DE824}", "ACRNEMA-MOD application");
		}

		
		/// <summary>
		/// Unregistration calls the same CustomRegistration.ComRegisterFunction with false and
		/// identical strings. Keeping the arguments equal makes the flag the only difference from
		/// the registration call.
		/// </summary>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(Type type)
		{
				CustomRegistration.ComRegisterFunction(false, "{E9DFB742-AF0B-11d3-8CCC-00C04F9DE824}", "{B12EC292-B2D8-11d3-8CCD-00C04F9DE824}", "ACRNEMA-MOD application");
		}
		#endregion


    }
}
