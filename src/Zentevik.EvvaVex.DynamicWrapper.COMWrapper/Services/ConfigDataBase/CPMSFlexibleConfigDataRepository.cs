/*
 * Exposes a .NET configuration-data repository to COM clients by forwarding each COM interface
 * method to the matching .NET interface on the inner object that the ComBaseWrapper base holds as
 * pureInnerObject. Every method follows the same sequence. It resets its out values and optionally
 * logs entry. It checks through an `as` cast that the inner object supports the needed interface
 * and calls it. Object results go through ComUtils.returnPureAsRequestedCOMInterface for the
 * caller's riid. Any exception is converted by ComUtils.ParseException, exit is logged in finally,
 * and the converted exception is rethrown afterwards. The constructor resolves the .NET
 * implementation type by name, and static functions add or remove the class in a component
 * category during COM registration.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.ConfigDataBase
{
    /// <summary>
    /// COM clients create this class by the ProgId or the class GUID. ClassInterfaceType.None
    /// generates no automatic class interface, so clients reach it only through the explicitly
    /// implemented IPMS interfaces below. The GUID must match the classGuid constants in the
    /// registration functions.
    /// </summary>
    [ProgId("CPMSFlexibleConfigDataRepository.EVM")]
    [ClassInterface(ClassInterfaceType.None), Guid("99069C36-BAB2-44c3-8931-6E0D42AE7637"), ComVisible(true)]
    public class CPMSFlexibleConfigDataRepository : ComBaseWrapper,
        IPMSDataAttributeFactory,
        IPMSDataAttributeValueFactory,
        IPMSDataObjectFactory,
        IPMSDataRepository,
        IPMSGetDataDictionary,
        IPMSVerifyUsability
    {
        #region IPMSDataAttributeFactory
        /// <summary>
        /// The `as` cast yields null when the inner object lacks the interface, so callers check
        /// for null and raise a FailException instead of an InvalidCastException. The property is
        /// evaluated afresh on each access, not cached.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef { get { return pureInnerObject as IDataAttributeFactory; } }

        /// <summary>
        /// Tag comes from COM as int and is cast to uint in an unchecked context, keeping its bit
        /// pattern: a tag passed as -1 reaches CreateDataAttribute as 4294967295. riid names the
        /// interface the caller wants back in ppIDataAttribute.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            // The out pointer starts as IntPtr.Zero so the caller sees a null pointer if anything
            // fails before the result is marshalled.
            ppIDataAttribute = IntPtr.Zero;
            Exception exception = null;
            // The logging switch is read once per call, keyed by interface name, so the entry and
            // exit log calls stay paired.
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                object result = null;
                if (IDataAttributeFactoryRef != null)
                {
                    result = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // Converts the .NET result into a pointer for the interface named by riid and
                // writes it through the ref parameter.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttribute);
            }
            catch (Exception exc)
            {
                // The exception is stored rather than thrown here so the finally block can log
                // exit together with it before it propagates.
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
            }
            // Rethrown only after logging; an exception leaving a COM-callable method reaches the
            // COM caller as a failure HRESULT.
            if (exception != null) throw exception;
        }
        #endregion

        #region IPMSDataAttributeValueFactory
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef { get { return pureInnerObject as IDataAttributeValueFactory; } }

        /// <summary>
        /// The parameter order differs from createDataAttribute: the representation comes before
        /// Tag, and that order is kept when forwarding. Tag gets the same unchecked int-to-uint
        /// reinterpretation.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                object result = null;
                if (IDataAttributeValueFactoryRef != null)
                {

                    result = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttributeValue);
            }
            catch (Exception exc)
            {
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion

        #region IPMSDataObjectFactory
        private IDataObjectFactory IDataObjectFactoryRef { get { return pureInnerObject as IDataObjectFactory; } }

        /// <summary>
        /// The type string is passed unchanged to CreateDataObject, and the created object is
        /// returned as the interface riid requests.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                object result = null;
                if (IDataObjectFactoryRef != null)
                {

                    result = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);
            }
            catch (Exception exc)
            {
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion

        #region IPMSDataRepository
        private IDataRepository IDataRepositoryRef { get { return pureInnerObject as IDataRepository; } }

        /// <summary>
        /// The inner repository creates the connection object, which is handed back as the
        /// interface named by riid.
        /// </summary>
        void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
        {
            ppIDataRepositoryConnection = IntPtr.Zero;
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
                object result = null;
                if (IDataRepositoryRef != null)
                {
                    result = IDataRepositoryRef.ConnectToRepository();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataRepositoryConnection);
            }
            catch (Exception exc)
            {
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// Here riid describes the incoming pointer rather than a requested output, so nothing is
        /// marshalled back to the caller.
        /// </summary>
        void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
                // The GUID check runs before the pointer is wrapped, so a mismatched riid fails
                // before any wrapper is created.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The raw COM pointer is wrapped as a .NET object before the inner object's
                // capability is checked. As a result, the wrapper exists even when the check below
                // fails.
                object datasetObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
                if (IDataRepositoryRef != null)
                {
                    // If the wrapper does not implement IDataObject, the `as` cast passes null to
                    // Init.
                    IDataRepositoryRef.Init(datasetObject as IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
            }
            catch (Exception exc)
            {
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion

        #region IPMSGetDataDictionary
        private IGetDataDictionary IGetDataDictionaryRef { get { return pureInnerObject as IGetDataDictionary; } }

        /// <summary>
        /// The Dictionary property of the inner object is read and returned as the interface named
        /// by riid.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                object result = null;
                if (IGetDataDictionaryRef != null)
                {
                    result = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataDictionary);
            }
            catch (Exception exc)
            {
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
            }
            if (exception != null) throw exception;
        }

        /// <summary>
        /// The three identifiers come from separate property reads and are returned to COM as
        /// strings.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outs start as null so they have defined values if the interface check or a
            // property read throws.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                if (IGetDataDictionaryRef != null)
                {
                    // If a later property read throws, values already assigned stay in the outs,
                    // but the converted exception is still rethrown.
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
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion

        #region IPMSVerifyUsability
        private IVerifyUsability IVerifyUsabilityRef { get { return pureInnerObject as IVerifyUsability; } }

        /// <summary>
        /// Maps the .NET boolean and unsigned status code onto COM integer outs, while pStatusText
        /// is filled directly by the inner call.
        /// </summary>
        void IPMSVerifyUsability.verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText)
        {
            pStatusText = null;
            pStatusCode = 0;
            // Defaults of zero and null stay in place when the call fails, because the conversions
            // below run only after a successful call.
            pUsableResult = 0;
            Exception exception = null;
            bool entryExitLog = ComUtils.EntryExitLogging("IPMSVerifyUsability");
            try
            {
                if (entryExitLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability");
                uint statusCode = 0;
                bool returnValue = false;
                if (IVerifyUsabilityRef != null)
                {
                    returnValue = IVerifyUsabilityRef.VerifyUsability(out statusCode, out pStatusText);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
                }
                // The boolean becomes 1 for usable and 0 otherwise.
                pUsableResult = returnValue ? 1 : 0;
                // The unchecked cast keeps the bit pattern, so a status of 4294967295 arrives as
                // -1 rather than raising an overflow.
                pStatusCode = unchecked((int)statusCode);
            }
            catch (Exception exc)
            {
                exception = ComUtils.ParseException(exc);
            }
            finally
            {
                if (entryExitLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability", exception);
            }
            if (exception != null) throw exception;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The .NET implementation type is resolved by its full name at construction time.
        /// </summary>
        public CPMSFlexibleConfigDataRepository()
        {
            try
            {
                Type pureDotnetType = null;
                pureDotnetType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.ConfigDataBase.ConfigDataRepository");
                // The inner .NET instance is created here only for external COM activation; in any
                // other call context, this constructor creates none.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    PureDotnetObject = Activator.CreateInstance(pureDotnetType);
                }
            }
            catch (Exception exc)
            {
                // Any failure, including a type that cannot be resolved or instantiated, is logged
                // through LogUnexpectedError. The returned exception is then thrown, so
                // construction fails.
                throw ComUtils.LogUnexpectedError(exc, true);
            }
        }

        #endregion

        #region Com registration methods
        /// <summary>
        /// The runtime calls this during COM registration of the assembly. It passes true to add
        /// the class, identified by the same GUID as the class attribute, to the given component
        /// category with the description text.
        /// </summary>
        [ComRegisterFunction()]
        public static void COMRegisterFunction(Type type)
        {
            const string classGuid = "{99069C36-BAB2-44c3-8931-6E0D42AE7637}";
            const string categoryGuid = "{4C6E9CA3-B3A5-11d3-8CCF-00C04F9DE824}";
            const string categoryDescription = "Configuration application";
            // Register the component in the category with the subkey name
            CustomRegistration.ComRegisterFunction(true, classGuid, categoryGuid, categoryDescription);
        }

        /// <summary>
        /// This reverses the registration by calling the same helper with false and the same three
        /// constants. Those constants must stay identical to the ones in COMRegisterFunction for
        /// removal to match.
        /// </summary>
        [ComUnregisterFunction()]
        public static void COMUnregisterFunction(Type type)
        {
            const string classGuid = "{99069C36-BAB2-44c3-8931-6E0D42AE7637}";
            const string categoryGuid = "{4C6E9CA3-B3A5-11d3-8CCF-00C04F9DE824}";
            const string categoryDescription = "Configuration application";
            // Un-Register the component in the category with the subkey name
            CustomRegistration.ComRegisterFunction(false, classGuid, categoryGuid, categoryDescription);
        }

        #endregion
    }
}
