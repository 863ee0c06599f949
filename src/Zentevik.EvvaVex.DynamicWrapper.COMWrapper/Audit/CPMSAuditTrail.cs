/*
 * Exposes an inner .NET audit-trail object to COM clients through three COM interfaces: audit
 * trail, data object factory and data dictionary. Each interface method follows the same pattern.
 * It optionally logs entry, casts pureInnerObject (inherited from ComBaseWrapper) to the .NET
 * interface it needs, and forwards the call. COM pointers coming in are wrapped as .NET objects,
 * and .NET results going out are returned as requested COM interface pointers. Any exception is
 * converted by ComUtils.ParseException, exit is logged, and only then is the converted exception
 * thrown. The constructor creates the inner object only under external COM activation, and the
 * static registration functions add or remove custom registry keys for the class.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Audit
{
    /// <summary>
    /// This class implements COM (CPMSAuditTrail.EVM) for CPMSAuditTrail dot net class.
    /// 
    /// It has been implemented in COM part to hide the pure dot net code evolution into COM clients.
    /// Indeed, this COM class is a wrapper for the DORLELIO dot-net-pure CPMSAuditTrail class.
    /// </summary>

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9DD9A4F4-DC15-48FF-AF76-17A4DB725D2D")]
    [ProgId("CPMSAuditTrail.EVM")]
    [ComVisible(true)]
    public class CPMSAuditTrail : ComBaseWrapper, IPMSAuditTrail, IPMSDataObjectFactory, IPMSGetDataDictionary
    {
        #region IPMSAuditTrail

        /// <summary>
        /// The cast is redone on every access and yields null when the inner object does not
        /// implement IAuditTrail. Each IPMSAuditTrail method checks for that null and throws
        /// FailException instead of calling through.
        /// </summary>
        Zentevik.EvvaVex.Public.Interfaces.Miscellaneous.IAuditTrail IAuditTrailRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Miscellaneous.IAuditTrail; } }


        /// <summary>
        /// isAuditEnabled
        /// </summary>
        /// <param name="pIsAuditEnabled"></param>
        void IPMSAuditTrail.isAuditEnabled(out int pIsAuditEnabled)
        {
            // The exception is kept in a local rather than thrown from the catch block. This lets
            // the finally block pass it to LogExit, and the throw happens only after exit logging
            // has run.
            System.Exception exceptionToConvert = null;
            // The flag is read once per call, keyed by the interface name, so the entry and exit
            // log lines are either both written or both skipped for this call.
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");

            // The out value must be assigned on every path. It stays 0 when the inner object is
            // missing the interface or the call throws.
            pIsAuditEnabled = 0; //default
            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.isAuditEnabled");
                }

                if (IAuditTrailRef != null)
                {
                    // The .NET bool is mapped to a COM-friendly integer, so true becomes 1 and
                    // false becomes 0.
                    pIsAuditEnabled = (IAuditTrailRef.IsAuditEnabled) ? 1 : 0;
                }
                else
                {
                    // This is thrown inside the try, so it is converted by ParseException and
                    // logged like any other failure.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IAuditTrailRef ");
                }

            }
            catch (System.Exception ex)
            {
                // Whatever ParseException returns is the exception that reaches the COM caller
                // after the finally block.
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.isAuditEnabled", exceptionToConvert);
                }
            }
            // The rethrow sits after the finally block so the exit log, which includes the
            // exception, is always written before the error propagates.
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }

        }

        /// <summary>
        /// audit
        /// </summary>
        /// <param name="iid"></param>
        /// <param name="dataObjectReadAccess"></param>
        void IPMSAuditTrail.audit(ref Guid iid, IntPtr dataObjectReadAccess)
        {
            System.Exception exceptionToConvert = null;
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");
            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.audit");
                }
                // The caller must pass the read-access interface id; any other iid makes this call
                // throw before the incoming pointer is touched.
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectReadAccessGuid);

                // The raw COM pointer is turned into a .NET wrapper object, using "CPMSDataObject"
                // as the name passed to the factory.
                Object TmpObjReference = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObjectReadAccess, "CPMSDataObject");

                if (IAuditTrailRef != null)
                {
                    // An as-cast yields null if the wrapper does not implement
                    // IDataObjectReadAccess, in which case Audit is called with null.
                    IAuditTrailRef.Audit(TmpObjReference as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectReadAccess);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IAuditTrailRef ");
                }

            }
            catch (System.Exception ex)
            {
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.audit", exceptionToConvert);
                }
            }
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }

        }

        /// <summary>
        /// getContext
        /// </summary>
        /// <param name="iid"></param>
        /// <param name="ppDataObjectContext"></param>
        void IPMSAuditTrail.getContext(ref Guid iid, out IntPtr ppDataObjectContext)
        {
            // The out pointer starts at zero, so a caller that gets an error back is never left
            // holding an unassigned pointer.
            ppDataObjectContext = IntPtr.Zero;
            System.Exception exceptionToConvert = null;
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");

            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.getContext");
                }
                // Only the read-access interface id is accepted here too, so the context can only
                // be requested as that interface.
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectReadAccessGuid);

                Object TmpObjReference = null;
                if (IAuditTrailRef != null)
                {
                    // The current context is read from the inner object; getContext and setContext
                    // both go through this same .NET property.
                    TmpObjReference = IAuditTrailRef.Context;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IAuditTrailRef ");
                }


                // The .NET context object is handed to COM as the interface named by iid, and the
                // resulting pointer is written into ppDataObjectContext.
                ComUtils.returnPureAsRequestedCOMInterface(TmpObjReference, iid, ref ppDataObjectContext);

            }
            catch (System.Exception ex)
            {
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.getContext", exceptionToConvert);
                }
            }
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }
        }

        /// <summary>
        /// setContext
        /// </summary>
        /// <param name="iid"></param>
        /// <param name="dataObjectReadAccess"></param>
        void IPMSAuditTrail.setContext(ref Guid iid, IntPtr dataObjectReadAccess)
        {
            System.Exception exceptionToConvert = null;
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSAuditTrail");

            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.setContext");
                }
                // setContext accepts the same single interface id as audit and getContext, which
                // keeps the three methods working with one interface type.
                ComUtils.CheckGUIDAndThrowException(iid, ComUtils.IPMSDataObjectReadAccessGuid);

                // The incoming pointer is wrapped exactly as in audit before being stored as the
                // context.
                Object TmpObjReference = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObjectReadAccess, "CPMSDataObject");

                if (IAuditTrailRef != null)
                {
                    // If the wrapper does not implement IDataObjectReadAccess, the as-cast makes
                    // this assign null to the context.
                    IAuditTrailRef.Context = (TmpObjReference as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectReadAccess);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IAuditTrailRef ");
                }

            }
            catch (System.Exception ex)
            {
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSAuditTrail.setContext", exceptionToConvert);
                }
            }
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }

        }
        #endregion

        #region IUnknown IPMSDataObjectFactory

        /// <summary>
        /// This is a per-access cast like IAuditTrailRef; null here means the inner object cannot
        /// create data objects.
        /// </summary>
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory; } }

        /// <summary>
        /// createDataObject
        /// </summary>
        /// <param name="type"></param>
        /// <param name="riid"></param>
        /// <param name="ppIDataObject"></param>

        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
        {
            // The out pointer stays zero unless the conversion at the end of the method succeeds.
            ppIDataObject = IntPtr.Zero;
            System.Exception exceptionToConvert = null;
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                // Unlike the audit-trail methods, riid is not checked against a fixed id here; it
                // is only used when converting the result.
                Object TmpObjReference = null;
                if (IDataObjectFactoryRef != null)
                {
                    // The type string from the COM caller is passed to the inner factory
                    // unchanged.
                    TmpObjReference = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }

                // The created .NET object is returned as whatever COM interface the caller named
                // in riid.
                ComUtils.returnPureAsRequestedCOMInterface(TmpObjReference, riid, ref ppIDataObject);

            }
            catch (System.Exception ex)
            {
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exceptionToConvert);
                }
            }
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }

        }

        #endregion

        #region IUnknown IPMSGetDataDictionary

        /// <summary>
        /// This is a per-access cast; null means the inner object has no data dictionary, and both
        /// methods below then throw FailException.
        /// </summary>
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef { get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary; } }

        /// <summary>
        /// getDictionary
        /// </summary>
        /// <param name="riid"></param>
        /// <param name="ppIDataDictionary"></param>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            // The out pointer stays zero on any failure path.
            ppIDataDictionary = IntPtr.Zero;
            System.Exception exceptionToConvert = null;
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                Object TmpObjReference = null;
                if (IGetDataDictionaryRef != null)
                {
                    // The dictionary is read from the inner object and then exposed to COM through
                    // the interface named by riid.
                    TmpObjReference = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }

                // The conversion to the requested interface happens outside the null check, after
                // the dictionary has been fetched.
                ComUtils.returnPureAsRequestedCOMInterface(TmpObjReference, riid, ref ppIDataDictionary);

            }
            catch (System.Exception ex)
            {
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exceptionToConvert);
                }
            }
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }

        }

        /// <summary>
        /// getDataDictionaryId
        /// </summary>
        /// <param name="pbstrVersion"></param>
        /// <param name="pbstrIssuer"></param>
        /// <param name="pbstrModality"></param>
        void IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality)
        {
            // All three out strings start as null so each has a value on every path, including
            // failures.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            System.Exception exceptionToConvert = null;
            bool logEntryExitFlag = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (IGetDataDictionaryRef != null)
                {
                    // The version, issuer and modality are three separate property reads on the
                    // inner object, made in this order.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            }
            catch (System.Exception ex)
            {
                exceptionToConvert = ComUtils.ParseException(ex);
            }
            finally
            {
                if (logEntryExitFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exceptionToConvert);
                }
            }
            if (exceptionToConvert != null)
            {
                throw exceptionToConvert;
            }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Constructor 
        /// </summary>
        public CPMSAuditTrail()
        {
            try
            {
                //In case of COM activation, we shall instantiate the pure dot net object. 
                // In case of GPS activation, we don't
                Type dotNetType = null;
                // The .NET type is looked up by name on every construction, before the activation
                // check, so a lookup failure is reported even when no instance would be created.
                dotNetType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Base.Audit.AuditTrailComponent");
                // An instance is created only when ComUtils reports external COM activation.
                // Otherwise this constructor leaves PureDotnetObject unset.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    // The type is created through its public parameterless constructor; it is
                    // assigned to PureDotnetObject, while the interface methods read
                    // pureInnerObject.
                    PureDotnetObject = Activator.CreateInstance(dotNetType);
                }
            }
            catch (Exception ex)
            {

                // Any construction failure is passed to LogUnexpectedError, and the exception it
                // returns is what the constructor throws.
                throw ComUtils.LogUnexpectedError(ex, true);
            }
        }

        #endregion

        #region Registration Functions


        /// <summary>
        /// Called when registering the control. This function is called after the standard
        /// registration (inside RegAsm).
        ///
        /// This code adds custom keys to the CLSID entry.
        /// </summary>
        /// <param name="type"></param>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void COMRegisterFunction(Type type)
        {
            // The first GUID is the same CLSID as the class's Guid attribute, and true selects
            // registration of the custom keys for that CLSID.
            CustomRegistration.ComRegisterFunction(true,
                    "{9DD9A4F4-DC15-48FF-AF76-17A4DB725D2D}",
                    "{0B46675B-F3EE-4e0b-B49D-05BB6B5D79A9}", "Audit trail application");
        }


        /// <summary>
        /// Called when unregistering the control. This function is called before the standard 
        /// unregistration (inside RegAsm).
        ///
        /// This code removes custom keys from the CLSID entry.
        /// </summary>
        /// <param name="type"></param>
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void COMUnregisterFunction(Type type)
        {
            // The same helper is called with false and identical arguments, so it removes the same
            // keys that registration added.
            CustomRegistration.ComRegisterFunction(false,
                    "{9DD9A4F4-DC15-48FF-AF76-17A4DB725D2D}",
                    "{0B46675B-F3EE-4e0b-B49D-05BB6B5D79A9}", "Audit trail application");
        }


        #endregion
    }
}
