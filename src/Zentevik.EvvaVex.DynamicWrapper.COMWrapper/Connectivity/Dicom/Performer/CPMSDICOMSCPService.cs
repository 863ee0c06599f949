/*
 * Exposes a .NET component-control implementation to COM callers by forwarding each
 * IPMSComponentControl call to an inner object reached through the IComponentControlRef property.
 * The constructor resolves a performer type by name and creates it only when the call context
 * reports external COM activation. Each forwarded method runs the same sequence: optional entry
 * logging, a check of the requested data-set interface GUID, wrapping the raw data-set pointer,
 * calling the inner method, and marshalling the result into the caller's requested interface
 * pointer. Failures are captured, logged on exit, then rethrown. Static hooks run custom COM
 * registration and unregistration.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer
{
    using System;
    using System.Runtime.InteropServices;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;

    [ComVisible(true)]
    [Guid("B12EC291-B2D8-11d3-8CCD-00C04F9DE824")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CPMSDICOMSCPService.EVM")]
    public class CPMSDICOMSCPService :
        ComBaseWrapper
        , IPMSComponentControl
    {
        #region Properties
        /// <summary>
        /// Read on every forwarded call rather than cached. If the inner object does not implement
        /// IComponentControl, a FailException naming its runtime type is thrown, which the calling
        /// method's catch block then captures like any other failure.
        /// </summary>
        private IComponentControl IComponentControlRef
        {
            get
            {
                if (!(this.pureInnerObject is IComponentControl))
                {
                    throw new FailException(string.Concat(this.pureInnerObject.GetType().FullName, "does not support Interface IComponentControl"));
                }
                return this.pureInnerObject as IComponentControl;
            }
        }
        #endregion
               
        #region IPMSComponentControl Members

        /// <summary>
        /// The inner state enum is returned to COM as its integer value; eCurrentState is set to 0
        /// first so the out parameter is assigned even when the inner call throws.
        /// </summary>
        void IPMSComponentControl.getComponentState(out int eCurrentState)
        {
            eCurrentState = 0;
            Exception tmp_exception = null;
            // The logging flag is read once so the entry and exit log calls for this invocation
            // agree even if the setting changes mid-call.
            bool isEntryExitLogEnable = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.getComponentState");
                }
                eCurrentState = (int)IComponentControlRef.GetComponentState();
            }
            catch (Exception ex)
            {
                // The exception is stored rather than rethrown here so the finally block can pass
                // it to LogExit before it reaches the COM caller.
                tmp_exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.getComponentState", tmp_exception);
                }
            }
            //Sends Arror if any exception come in getComponentState
            if (tmp_exception != null)
            {
                // Rethrown only after the finally block, so the exit log records the failure
                // first.
                throw tmp_exception;
            }
           
        }

        /// <summary>
        /// Deactivates the inner component with a data set passed as a raw COM pointer, returning
        /// the inner result through ppIResult as the interface identified by resriid.
        /// </summary>
        void IPMSComponentControl.deactivate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            // Assigned first so the out parameter holds a null pointer on every path, including
            // failures before the result is marshalled.
            ppIResult = IntPtr.Zero;
            object returnValue = null;
            Exception tmp_exception = null;
            bool isEntryExitLogEnable = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.deactivate");
                }

                // The caller must describe pIDataSet with ComUtils.IPMSDataObjectGuid; this check
                // runs before the pointer is wrapped, so a mismatched riid never reaches the
                // factory or the inner object.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The raw pointer is wrapped by the factory using the wrapper name CPMSDataObject
                // so the inner object can consume it as a .NET type.
                object mParam1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");
                // The as cast yields null instead of throwing when the wrapper does not implement
                // IDataObject, so Deactivate then receives null.
                returnValue = IComponentControlRef.Deactivate(mParam1 as IDataObject);
                // The helper converts the .NET result into the COM interface named by resriid and
                // writes it into ppIResult.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                tmp_exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.deactivate", tmp_exception);
                }
            }
            if (tmp_exception != null)
            {
                throw tmp_exception;
            }
        }

        /// <summary>
        /// Same sequence as deactivate, forwarding to the inner Activate method.
        /// </summary>
        void IPMSComponentControl.activate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object returnValue = null;
            Exception tmp_exception = null;
            bool isEntryExitLogEnable = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.activate");
                }
                // As in deactivate, riid must match ComUtils.IPMSDataObjectGuid before the
                // data-set pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object mParam1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");
                returnValue = IComponentControlRef.Activate(mParam1 as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                tmp_exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.activate", tmp_exception);
                }
            }
            if (tmp_exception != null)
            {
                throw tmp_exception;
            }
        }

        /// <summary>
        /// Same sequence as deactivate, forwarding to the inner Shutdown method.
        /// </summary>
        void IPMSComponentControl.shutdown(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object returnValue = null;
            Exception tmp_exception = null;
            bool isEntryExitLogEnable = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.shutdown");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object mParam1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");
                // A null result from the cast is passed through to Shutdown, as in the other
                // lifecycle calls.
                returnValue = IComponentControlRef.Shutdown(mParam1 as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                tmp_exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.shutdown", tmp_exception);
                }
            }
            if (tmp_exception != null)
            {
                throw tmp_exception;
            }
        }

        /// <summary>
        /// Same sequence as deactivate, forwarding to the inner Initialize method.
        /// </summary>
        void IPMSComponentControl.initialize(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult)
        {
            ppIResult = IntPtr.Zero;
            object returnValue = null;
            Exception tmp_exception = null;
            bool isEntryExitLogEnable = ComUtils.EntryExitLogging("IPMSComponentControl");
            try
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.initialize");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object mParam1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataSet, "CPMSDataObject");
                // The inner object's return value is kept in returnValue and marshalled on the
                // next line to the interface requested by resriid.
                returnValue = IComponentControlRef.Initialize(mParam1 as IDataObject);
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, resriid, ref ppIResult);
            }
            catch (Exception ex)
            {
                tmp_exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (isEntryExitLogEnable)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentControl.initialize", tmp_exception);
                }
            }
            if (tmp_exception != null)
            {
                throw tmp_exception;
            }
        }

        #endregion
        /// <summary>
        /// Loads the performer type by its full name, but instantiates it only for external COM
        /// activation; in any other call context this constructor leaves PureDotnetObject unset.
        /// </summary>
        public CPMSDICOMSCPService()
        {
            try
            {
                Type t = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Performer.PMSDICOMSCPPerformer");
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    this.PureDotnetObject = Activator.CreateInstance(t);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including type resolution, is passed to LogUnexpectedError and the
                // exception it returns is thrown, so construction fails rather than producing a
                // half-built wrapper.
                throw ComUtils.LogUnexpectedError(ex, true);
            }
        }

        /// <summary>
        /// Called during COM registration; passes true with this class's GUID from the Guid
        /// attribute, a second GUID and a descriptive name to the custom registration routine.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(true, "{B12EC291-B2D8-11d3-8CCD-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

        /// <summary>
        /// Undoes registration by calling the same routine with false and the identical GUIDs and
        /// name, so both paths must be kept in step when any value changes.
        /// </summary>
        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(false, "{B12EC291-B2D8-11d3-8CCD-00C04F9DE824}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

    }
}
