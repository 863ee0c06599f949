/*
 * Exposes a .NET repository object to COM clients through the IPMSDataRepository and
 * IPMSGetDataDictionary interfaces. The constructor resolves the inner type by name and creates it
 * only when the class is activated externally through COM. Every interface method reads
 * pureInnerObject through an "as" cast, delegates to it and turns any returned .NET object into
 * the COM interface pointer the caller asked for. Exceptions are caught, parsed by ComUtils and
 * held until exit logging has run, then rethrown to the COM caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;

using System.Reflection;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.CentralDicomQuery.Proxy.Repository
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach this object only
    /// through the interfaces it implements; the Guid here is the same one passed to
    /// CustomRegistration below.
    /// </summary>
    [
	    Guid("B739BB52-9DC9-444d-811B-A934D71CBC81"),
        ProgId("CPMSProxyDataRepository.DICOMNetwork.EVM"),
        ClassInterface(ClassInterfaceType.None),
        ComVisible(true)
    ]
    public class CPMSProxyDataRepositoryDICOMNetwork : ComBaseWrapper,
				IPMSDataRepository,
         IPMSGetDataDictionary

    {
        #region IPMSDataRepository ## member implementations

        /// <summary>
        /// Because of the "as" cast this is null when the inner object does not implement
        /// IDataRepository, and callers throw FailException in that case.
        /// </summary>
        private IDataRepository IDataRepositoryRef
        {
            get
            {
                return this.pureInnerObject as IDataRepository;
            }
        }

        void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
        { 
            
            // Assigned first so the out parameter is definitely assigned on every path, including
            // the one that ends in a rethrow.
            ppIDataRepositoryConnection = IntPtr.Zero;

             // The exception is kept instead of being thrown inside the try, so that the finally
             // block can pass it to LogExit before it is thrown at the end.
             System.Exception LastException = null;
             // The logging flag is read once per call, so entry and exit are either both logged or
             // both skipped.
             bool logging = ComUtils.EntryExitLogging("IPMSDataRepository");
             try
             {

					if (logging)
						ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository");


                    object x = null;
                    if (this.IDataRepositoryRef != null)
                        x = this.IDataRepositoryRef.ConnectToRepository();
					else
						throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");

					
					// Converts the connection object into the COM interface named by riid and
					// writes that pointer into the out parameter.
					ComUtils.returnPureAsRequestedCOMInterface(x, riid, ref ppIDataRepositoryConnection);
			
				  }
             catch (System.Exception e)
             {
                 LastException = ComUtils.ParseException(e);
             }
             finally
             {
                 if (logging)
                     ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository", LastException);
             }
             // This is thrown only after exit logging, and it reaches the COM caller as a failure
             // result.
             if (LastException != null) throw LastException;
        }

        void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
        { 
          
			 System.Exception LastException = null;
             bool logging = ComUtils.EntryExitLogging("IPMSDataRepository");
             try
             {

					if (logging)
						ComUtils.LogEntry (this.GetType ().Assembly.FullName, this.GetType ().Name, "IPMSDataRepository.init");


					// riid is checked against ComUtils.IPMSDataObjectGuid before the raw pointer
					// is unwrapped.
					ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);


					// Wraps the incoming COM pointer in a .NET object, which is then cast with
					// "as", so Init receives null if the wrapper does not implement IDataObject.
					object objPureDotNetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
					if (this.IDataRepositoryRef != null)
						IDataRepositoryRef.Init(objPureDotNetObject as IDataObject);
					else
						throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				  }
             catch (System.Exception e)
             {
                 LastException = ComUtils.ParseException(e);
             }
             finally
             {
                 if (logging)
                     ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init", LastException);
             }
             if (LastException != null) throw LastException;
        }
        #endregion        

        #region Data Dictionary Reference
        /// <summary>
        /// Null when the inner object lacks IGetDataDictionary, which leads to the FailException
        /// branch in both dictionary methods.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return this.pureInnerObject as IGetDataDictionary;
            }
        }

        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        { 

            ppIDataDictionary = IntPtr.Zero;

            System.Exception LastException = null;
            bool logging =ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {

					if (logging)
						ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
					
					object x = null;
					if (this.IGetDataDictionaryRef != null)
						x  = this.IGetDataDictionaryRef.Dictionary;
					else
						throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");

					// Same conversion as in connectToRepository, applied to the Dictionary
					// property value.
					ComUtils.returnPureAsRequestedCOMInterface(x, riid, ref ppIDataDictionary);

            }
            catch (System.Exception e)
            {
                LastException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
					ComUtils.LogExit (this.GetType ().Assembly.FullName, this.GetType ().Name, "IPMSGetDataDictionary.getDictionary", LastException);
            }
            if (LastException != null) throw LastException;
        }

        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
					// All three properties are read into temporaries and copied out only after
					// every read succeeds, so a throw partway through leaves all three outputs
					// null rather than partly filled.
					string pbstrVersTemp = null, pbstrIssuerTemp = null, pbstrModalityTemp = null;
					pbstrVersion = pbstrIssuer = pbstrModality = null;
					
            System.Exception LastException;
            bool logging;
            LastException = null;
            logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {

					if (logging)
						ComUtils.LogEntry (this.GetType ().Assembly.FullName, this.GetType ().Name, "IPMSGetDataDictionary.getDataDictionaryId");

					if (this.IGetDataDictionaryRef != null)
					{
						pbstrVersTemp = this.IGetDataDictionaryRef.DataDictionaryIdVersion;
						pbstrIssuerTemp = this.IGetDataDictionaryRef.DataDictionaryIdIssuer;
						pbstrModalityTemp = this.IGetDataDictionaryRef.DataDictionaryIdModality;
						
						pbstrVersion = pbstrVersTemp;	pbstrIssuer = pbstrIssuerTemp; pbstrModality = pbstrModalityTemp;
					} 
					else
						throw new FailException(this.pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
            	  }
            catch (System.Exception e)
            {
                LastException = ComUtils.ParseException(e);
            }
            finally
            {
                if (logging)
					ComUtils.LogExit(this.GetType ().Assembly.FullName, this.GetType ().Name, "IPMSGetDataDictionary.getDataDictionaryId", LastException);
            }
            if (LastException != null) throw LastException;
        }
        #endregion
				
				/// <summary>
				/// Any failure here is logged and rethrown, so construction fails instead of
				/// producing a wrapper in an unknown state.
				/// </summary>
				public CPMSProxyDataRepositoryDICOMNetwork()
		{
            try
            {
					System.Type type = null;
					// The type is resolved by its full name each time an instance is constructed.
					type= AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.CentralDicomQuery.Proxy.Repository.ProxyDataRepository");
					// Outside external COM activation no inner object is created here, and
					// PureDotnetObject keeps whatever value the base class gives it.
					if (ComUtils.callContextIsExternalCOMActivation())
						PureDotnetObject = Activator.CreateInstance(type);
            }
            catch (System.Exception e)
            {
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }
      
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
				// Passes true to register; the first GUID is the class Guid above.
				CustomRegistration.ComRegisterFunction (true, "{B739BB52-9DC9-444d-811B-A934D71CBC81}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
				// Same call with false and the same GUIDs and description, so unregistering
				// targets exactly the entries that registration wrote.
				CustomRegistration.ComRegisterFunction (false, "{B739BB52-9DC9-444d-811B-A934D71CBC81}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

    }
}
