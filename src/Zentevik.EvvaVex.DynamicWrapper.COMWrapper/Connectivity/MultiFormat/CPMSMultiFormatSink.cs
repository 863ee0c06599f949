/*
 * Exposes an inner .NET object to COM clients through a set of IPMS interfaces, translating each
 * COM call into a call on a matching .NET interface. Each explicit interface method casts
 * pureInnerObject to the needed interface through a private property, forwards the arguments, and
 * either hands the .NET result to ComUtils to be written into the caller's out pointer or copies
 * strings directly. Every method follows the same shape: optional entry log, the forwarded call,
 * any exception captured and converted by ComUtils.ParseException, the exit log in a finally
 * block, then a rethrow after logging. The constructor resolves the facade type by name and
 * creates an instance only when activation comes from an external COM client. The static register
 * and unregister functions pass the class GUID to CustomRegistration.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.MultiFormat
{
    /// <summary>
    /// The Guid value here must stay equal to the first GUID passed to CustomRegistration in both
    /// registration functions below. ClassInterfaceType.None means COM clients reach this class
    /// only through the interfaces it implements.
    /// </summary>
    [ProgId("CPMSMultiFormatSink.EVM")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("01232EBC-AE92-4729-99D6-2ACF12CD144B")]
    public class CPMSMultiFormatSink : ComBaseWrapper, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSDataRepository, IPMSDataSink, IPMSGetDataDictionary, IPMSGetVolumeLabel
    {

        /// <summary>
        /// The `as` cast yields null rather than throwing when the inner object lacks the
        /// interface. Each caller tests that null and raises a FailException naming the inner type.
        /// The cast is repeated on every access, so a method casts once for the check and again for
        /// the call.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory;
            }
        }

        /// <summary>
        /// Tag arrives as Int32 and is cast to uint for the .NET factory. In an unchecked context a
        /// value such as -1 becomes 4294967295, so the bits pass through unchanged.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(Int32 Tag, Int32 dorlelioRepresentation, Int32 dicomRepresentation, String type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            // The out pointer is set to zero first, so a COM caller sees a null pointer when the
            // call fails before a result is written.
            ppIDataAttribute = IntPtr.Zero;
            Exception thrownException = null;
            // The logging flag is read once per call and keyed by the interface name. Because the
            // value is held in a local, the entry log and the exit log in the finally block stay
            // paired.
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                object returnObj = null;
                if (IDataAttributeFactoryRef != null)
                {
                    returnObj = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // The .NET result and the requested interface id go to ComUtils, which writes the
                // resulting pointer through the ref argument. It runs only after a successful
                // factory call.
                ComUtils.returnPureAsRequestedCOMInterface(returnObj, riid, ref ppIDataAttribute);
            }
            catch (Exception e)
            {
                // The exception is stored rather than thrown, so the finally block can pass it to
                // the exit log. The object ParseException returns is both what gets logged and
                // what is rethrown below.
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", thrownException);
                }
            }
            // The rethrow happens after the finally block, so the exit log already holds the
            // exception. Throwing the stored variable starts a new stack trace at this line.
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// Same null-on-mismatch cast as the other Ref properties, here against the value-factory
        /// interface.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory;
            }
        }

        /// <summary>
        /// Representation comes before Tag here, the reverse of createDataAttribute. Both are
        /// forwarded in the order the .NET factory expects, with Tag cast to uint.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(Int32 dorlelioRepresentation, Int32 Tag, String type, ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                object returnObj = null;
                if (IDataAttributeValueFactoryRef != null)
                {
                    returnObj = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnObj, riid, ref ppIDataAttributeValue);
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// This property casts the inner object to the data-object factory interface and returns
        /// null if the object does not implement it.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
            }
        }

        /// <summary>
        /// The type string is passed to CreateDataObject unchanged. The created object reaches the
        /// caller only through the requested interface pointer.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(String type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                object returnObj = null;
                if (IDataObjectFactoryRef != null)
                {
                    returnObj = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnObj, riid, ref ppIDataObject);
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// Both IPMSDataRepository methods below rely on this cast.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepository IDataRepositoryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepository;
            }
        }

        /// <summary>
        /// The connection object from ConnectToRepository is not kept by this wrapper. It is only
        /// handed back through the requested interface pointer.
        /// </summary>
        void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection)
        {
            ppIDataRepositoryConnection = IntPtr.Zero;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
                }
                object returnObj = null;
                if (IDataRepositoryRef != null)
                {
                    returnObj = IDataRepositoryRef.ConnectToRepository();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnObj, riid, ref ppIDataRepositoryConnection);
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// Init takes a raw interface pointer in the opposite direction from the other methods. The
        /// caller supplies an object instead of receiving one, so there is no out pointer to clear.
        /// </summary>
        void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataRepository");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
                }
                // riid must name the IPMSDataObject interface. The check runs before the pointer
                // is wrapped, so any other id fails with an exception before anything is
                // forwarded.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The raw pointer is wrapped as a .NET object, and the `as` cast gives null if
                // that wrapper is not an IDataObject. That value is passed to Init without a
                // further check.
                Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject castinstanceOfTypeZentevik_EvvaVex_Public_Interfaces_DataAccess_DataObject_IDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;
                if (IDataRepositoryRef != null)
                {
                    IDataRepositoryRef.Init(castinstanceOfTypeZentevik_EvvaVex_Public_Interfaces_DataAccess_DataObject_IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// Both IPMSDataSink methods below depend on this cast.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSink IDataSinkRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataSink;
            }
        }

        /// <summary>
        /// This mirrors connectToRepository, but on the sink interface: the returned connection is
        /// written through the requested interface pointer and not kept.
        /// </summary>
        void IPMSDataSink.connectToSink(ref Guid riid, out IntPtr ppIDataSinkConnection)
        {
            ppIDataSinkConnection = IntPtr.Zero;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataSink");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.connectToSink");
                }
                object returnObj = null;
                if (IDataSinkRef != null)
                {
                    returnObj = IDataSinkRef.ConnectToSink();
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnObj, riid, ref ppIDataSinkConnection);
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.connectToSink", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// This follows the same steps as the repository's init: the interface id is checked, the
        /// pointer is wrapped, then the call is forwarded to the sink.
        /// </summary>
        void IPMSDataSink.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataSink");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.init");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The second argument to the wrapper factory differs from the one used in the
                // repository's init. Only the IDataObject cast result is forwarded.
                Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject castinstanceOfTypeZentevik_EvvaVex_Public_Interfaces_DataAccess_DataObject_IDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject;
                if (IDataSinkRef != null)
                {
                    IDataSinkRef.Init(castinstanceOfTypeZentevik_EvvaVex_Public_Interfaces_DataAccess_DataObject_IDataObject);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataSinkRef or IPMSDataSinkRef");
                }
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSink.init", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// This cast is shared by getDictionary and getDataDictionaryId, so both fail the same way
        /// when the inner object lacks the interface.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary;
            }
        }

        /// <summary>
        /// The dictionary is read from a property rather than created. What the caller receives is
        /// whatever object that property returns, converted to the requested interface.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                object returnObj = null;
                if (IGetDataDictionaryRef != null)
                {
                    // A null Dictionary value is still handed to the conversion step, which then
                    // decides what pointer to write.
                    returnObj = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnObj, riid, ref ppIDataDictionary);
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// All three strings are cleared up front, so none is left unassigned on any path.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
        {
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (IGetDataDictionaryRef != null)
                {
                    // The three properties are read one after another. If a later read throws, the
                    // earlier strings are already set when the exception is rethrown.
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
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// This cast backs getVolumeLabel alone.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IGetVolumeLabel IGetVolumeLabelRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IGetVolumeLabel;
            }
        }

        /// <summary>
        /// The label string is copied straight into the out parameter. There is no conversion
        /// through ComUtils, since it is a plain string and not an interface pointer.
        /// </summary>
        void IPMSGetVolumeLabel.getVolumeLabel(out string bstrVolLabel)
        {
            bstrVolLabel = null;
            Exception thrownException = null;
            bool entryExitLogging = ComUtils.EntryExitLogging("IPMSGetVolumeLabel");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel");
                }
                if (IGetVolumeLabelRef != null)
                {
                    bstrVolLabel = IGetVolumeLabelRef.VolumeLabel;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetVolumeLabelRef or IPMSGetVolumeLabelRef");
                }
            }
            catch (Exception e)
            {
                thrownException = ComUtils.ParseException(e);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetVolumeLabel.getVolumeLabel", thrownException);
                }
            }
            if (thrownException != null)
            {
                throw thrownException;
            }
        }

        /// <summary>
        /// The public parameterless constructor lets COM create the class through its ProgId or
        /// GUID.
        /// </summary>
        public CPMSMultiFormatSink()
        {
            try
            {
                Type oFacadetype = null;
                // The facade type is looked up by name on every construction, even when no
                // instance is created. If the lookup yields null, Activator.CreateInstance throws
                // ArgumentNullException, which the catch below handles.
                oFacadetype = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.MultiFormat.MultiFormatSink");
                // PureDotnetObject is assigned only for an external COM activation. Otherwise this
                // constructor leaves it unset.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    PureDotnetObject = Activator.CreateInstance(oFacadetype);
                }
            }
            catch (Exception e)
            {
                // Any failure is passed to LogUnexpectedError, and its return value is thrown.
                // Construction therefore fails back to the activating client instead of yielding a
                // half-built wrapper.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }
        #region COM class registration
        /// <summary>
        /// Registers the necessary data in the registry to make the class visible for clients.
        /// </summary>
        /// <param name="type">The .Net type.</param>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            // The true flag selects registration. The first GUID matches the class Guid attribute,
            // and the description string is written along with it.
            CustomRegistration.ComRegisterFunction(true, "{01232EBC-AE92-4729-99D6-2ACF12CD144B}", "{52C0B3DC-0858-4005-9DC3-24C4EEC4DA32}", "Multi Format application");
        }

        /// <summary>
        /// Removes the data that makes the class visible for clients from the registry.
        /// </summary>
        /// <param name="type">The .Net type.</param>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            // The same arguments are passed with false, so unregistration targets exactly the
            // entries that registration wrote for this class.
            CustomRegistration.ComRegisterFunction(false, "{01232EBC-AE92-4729-99D6-2ACF12CD144B}", "{52C0B3DC-0858-4005-9DC3-24C4EEC4DA32}", "Multi Format application");
        }
        #endregion
    }
}
