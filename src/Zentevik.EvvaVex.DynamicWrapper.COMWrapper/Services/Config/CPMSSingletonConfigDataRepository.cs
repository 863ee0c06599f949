/*
 * Exposes a .NET configuration data repository to COM clients under a fixed CLSID and ProgID,
 * delegating every call to an inner .NET object held in pureInnerObject from
 * ComSingletonBaseWrapper. Each COM method follows the same sequence: clear its out values,
 * optionally log entry, cast the inner object to the matching .NET interface and call it, then
 * hand any result to ComUtils to fill the caller's pointer for the requested riid. Failures are
 * captured as a parsed exception, passed to the exit log in the finally block, and rethrown only
 * after logging. The constructor creates the inner object by reflection, and the two static
 * functions run custom registry work when the assembly is registered or unregistered.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Ipms = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.Config
{
    /// <summary>
    /// The CLSID in this Guid attribute is repeated as a string in both registration functions
    /// below, so changing one means changing all three; ClassInterfaceType.None means COM clients
    /// reach the object only through the implemented Ipms interfaces.
    /// </summary>
    [Guid("6E2EB1F0-0194-11D5-90F1-00C04F430E7C")]
    [ProgId("CPMSSingletonConfigDataRepository.EVM")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [CPMSSingletonProxy]
    public class CPMSSingletonConfigDataRepository : ComSingletonBaseWrapper,
                                                     Ipms.DataAccess.DataObject.IPMSDataAttributeFactory,
                                                     Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory,
                                                     Ipms.DataAccess.DataObject.IPMSDataObjectFactory,
                                                     Ipms.DataAccess.Repository.IPMSDataRepository,
                                                     Ipms.DataAccess.InformationModels.IPMSGetDataDictionary
    {
        /// <summary>
        /// Re-evaluated on every access; yields null when the inner object does not implement
        /// IDataAttributeFactory, which sends the caller into the FailException branch.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef => pureInnerObject as IDataAttributeFactory;

        /// <summary>
        /// Tag arrives as a signed COM int and is cast to uint with the same 32 bits, so a tag of
        /// 0x80000000 comes in as -2147483648 and reaches CreateDataAttribute as 2147483648.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            // The out pointer is zeroed first so it holds a defined null value on every path that
            // ends in an exception.
            ppIDataAttribute = IntPtr.Zero;
            Exception exception = null;
            // Read once so the entry and exit log calls are either both made or both skipped for
            // this call.
            bool logIt = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                object result = null;

                if (IDataAttributeFactoryRef != null)
                {
                    result = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                // The riid the caller asked for is passed along so ComUtils writes the matching
                // interface pointer for the result into ppIDataAttribute.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttribute);
            }
            catch (Exception e)
            {
                // The exception is stored rather than rethrown here so that the finally block can
                // pass it to the exit log.
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exception);
                }
            }
            // Throwing after the finally means the caller sees the parsed exception, which COM
            // interop turns into a failure HRESULT.
            if (exception != null)
                throw exception;
        }
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef => pureInnerObject as IDataAttributeValueFactory;

        /// <summary>
        /// The parameter order here (representation, then Tag) differs from createDataAttribute;
        /// the .NET call keeps the same order, again casting Tag to uint.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception exception = null;
            bool logIt = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                object result = null;

                if (IDataAttributeValueFactoryRef != null)
                {
                    result = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                // As in the other factories, the caller's riid chooses which interface pointer is
                // written into ppIDataAttributeValue.
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttributeValue);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exception);
                }
            }
            if (exception != null)
                throw exception;
        }
        private IDataObjectFactory IDataObjectFactoryRef => pureInnerObject as IDataObjectFactory;

        /// <summary>
        /// Forwards only the type string; the inner factory decides what data object that name
        /// produces.
        /// </summary>
        void Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception exception = null;
            bool logIt = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                object result = null;

                if (IDataObjectFactoryRef != null)
                {
                    result = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
                }
            }
            if (exception != null)
                throw exception;
        }
        private IDataRepository IDataRepositoryRef => pureInnerObject as IDataRepository;

        /// <summary>
        /// Takes no input beyond the requested interface; whatever connection object the inner
        /// repository returns is handed back through ppIDataRepositoryConnection.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
        {
            ppIDataRepositoryConnection = IntPtr.Zero;
            Exception exception = null;
            bool logIt = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
                }
                object result = null;

                if (IDataRepositoryRef != null)
                {
                    result = IDataRepositoryRef.ConnectToRepository();
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataRepositoryConnection);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", exception);
                }
            }
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Unlike the other methods this one receives a pointer instead of returning one, so there
        /// is no out value to clear.
        /// </summary>
        void Ipms.DataAccess.Repository.IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception exception = null;
            bool logIt = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
                }
                // The riid is checked against the data-object interface before the pointer is
                // wrapped, so a caller passing any other interface identity fails without the
                // pointer being touched.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Wraps the raw COM pointer in a .NET object so the inner repository can work with
                // it as a managed type.
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
                if (IDataRepositoryRef != null)
                {
                    // If the wrapper does not implement IDataObject, the as cast passes null to
                    // Init rather than failing here.
                    IDataRepositoryRef.Init(dataObject as IDataObject);
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", exception);
                }
            }
            if (exception != null)
                throw exception;
        }
        private IGetDataDictionary IGetDataDictionaryRef => pureInnerObject as IGetDataDictionary;

        /// <summary>
        /// Reads the Dictionary property instead of calling a factory method, then returns it
        /// through the requested interface like the other getters.
        /// </summary>
        void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception exception = null;
            bool logIt = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                object result = null;

                if (IGetDataDictionaryRef != null)
                {
                    result = IGetDataDictionaryRef.Dictionary;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataDictionary);
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exception);
                }
            }
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Returns three plain strings, so no riid or interface conversion is involved.
        /// </summary>
        void Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            // All three outputs start as null so a failing call still leaves each of them
            // assigned.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception exception = null;
            bool logIt = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logIt)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }

                if (IGetDataDictionaryRef != null)
                {
                    // The three properties are read one after another; a failure on a later read
                    // leaves earlier outputs already set, but the exception is still rethrown at
                    // the end.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
            }
            catch (Exception e)
            {
                exception = ComUtils.ParseException(e);
            }
            finally
            {
                if (logIt)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exception);
                }
            }
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Sets up the inner object that every interface method above delegates to.
        /// </summary>
        public CPMSSingletonConfigDataRepository()
        {
            try
            {
                // The target type is resolved by name through AssemblyUtil, so this class has no
                // compile-time reference to the repository implementation.
                Type type = null;

                // eventual singleton object.
                type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.Config.ConfigDataRepository");

                // The inner object is created only for external COM activation; otherwise this
                // constructor leaves PureDotnetObject unset and the methods above depend on it
                // being supplied some other way.
                if (ComUtils.callContextIsExternalCOMActivation())
                    this.PureDotnetObject = Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                // Any failure, including Activator.CreateInstance throwing when the type lookup
                // returned null, is logged and the exception returned by LogUnexpectedError is
                // thrown out of the constructor.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }

        /// <summary>
        /// Runs during COM registration with true, passing this class's CLSID, a second class
        /// identifier and a description string to CustomRegistration.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(true, "{6E2EB1F0-0194-11D5-90F1-00C04F430E7C}",
                "{4C6E9CA3-B3A5-11d3-8CCF-00C04F9DE824}",
                "Configuration application");
        }

        /// <summary>
        /// Unregistration calls the same routine with false and identical identifiers, so the two
        /// must stay in step with each other and with the Guid attribute.
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(false, "{6E2EB1F0-0194-11D5-90F1-00C04F430E7C}", "{4C6E9CA3-B3A5-11d3-8CCF-00C04F9DE824}",
                "Configuration application");
        }
    }
}
