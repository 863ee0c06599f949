/*
 * Exposes a .NET eject performer to COM clients. Each COM interface method on this class casts the
 * inner object held by the ComBaseWrapper base to the matching .NET interface, forwards the call,
 * and converts between COM forms and .NET types: ints for enums and flags, and a GUID plus raw
 * pointer for objects. Every method logs entry and exit, passes any failure through
 * ComUtils.ParseException and rethrows it only after logging. The class has a fixed CLSID and
 * ProgId and exposes no automatic class interface. Its static register and unregister hooks pass
 * the same CLSID, a second GUID and a description to CustomRegistration, differing only in the
 * boolean flag. Three COM source interfaces are served by events whose accessors attach one
 * notification adapter per event family to the inner object's .NET events and detach it once the
 * last COM handler is gone.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
    /// <summary>
    /// Dynamic <c>COM</c> wrapper for ACR-NEMA MOD (D3) Eject <c>Performer</c> class.
    /// </summary>
    [ComSourceInterfaces(typeof(IPMSPerformerNotify), typeof(IPMSPerformerProgressNotify), typeof(IPMSUserProgressNotify))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CPMSACRNEMAMODEjectPerformer.EVM")]
    [Guid("E9DFB744-AF0B-11d3-8CCC-00C04F9DE824")]
    public class CPMSACRNEMAMODEjectPerformer : ComBaseWrapper,
                                       Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel,
                                       Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory,
                                       Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory,
                                       Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory,
                                       Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary,
                                       Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
    {
        #region Constructor

        /// <summary>
        /// Creates the wrapper; on external COM activation the wrapped .NET eject performer is created as well.
        /// </summary>
        public CPMSACRNEMAMODEjectPerformer() : base()
        {
            // Type resolution and instance creation share one try, so a failure in either goes
            // through ComUtils.LogUnexpectedError and whatever that returns is thrown, which makes
            // the COM activation itself fail rather than return a half-built wrapper.
            try
            {
                Type type = null;
                // The implementing class is found by its full name string at runtime through
                // AssemblyUtil, so this literal must match the namespace and class name of the
                // eject performer exactly; renaming that class without changing this string breaks
                // construction.
                type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.EjectPerformer");
                // Only an external COM activation creates the inner object in this constructor; in
                // any other call context PureDotnetObject is left as the base class has it, and
                // the forwarding methods below work through pureInnerObject from the base.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
                    // Activator.CreateInstance uses the public parameterless constructor of the
                    // resolved type; if the type has none, or the lookup returned null, it throws
                    // and the catch below turns that into the activation error.
                    PureDotnetObject = System.Activator.CreateInstance(type);
                }
            }
            catch (Exception e)
            {
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }

        /// <summary>
        /// COM registration of <see cref="CPMSACRNEMAMODEjectPerformer"/>.
        /// </summary>
        /// <param name="type"><see cref="System.Type"/>Class type to register.</param>
        [ComRegisterFunction()]
        static public void COMRegisterFunction(Type type) { CustomRegistration.ComRegisterFunction(true, "{E9DFB744-AF0B-11d3-8CCC-00C04F9DE824}", "{B12EC292-B2D8-11d3-8CCD-00C04F9DE824}", "ACRNEMA-MOD application"); }

        /// <summary>
        /// COM UN-registration of <see cref="CPMSACRNEMAMODEjectPerformer"/>.
        /// </summary>
        /// <param name="type"><see cref="System.Type"/> Class type to  un-register.</param>
        [ComUnregisterFunction()]
        static public void COMUnregisterFunction(Type type) { CustomRegistration.ComRegisterFunction(false, "{E9DFB744-AF0B-11d3-8CCC-00C04F9DE824}", "{B12EC292-B2D8-11d3-8CCD-00C04F9DE824}", "ACRNEMA-MOD application"); }
        #endregion
        #region COM Interfaces
        /// <summary>
        /// Re-evaluated on every access with an as-cast, so it yields null instead of throwing when
        /// the inner object does not implement IPerformer; each IPMSPerformer method tests it for
        /// null before forwarding.
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            get
            {
                return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer;
            }
        }

        /// <summary>
        /// Destroys the performer.
        /// </summary>
        void IPMSPerformer.destroy()
        {
            // The parsed exception is stored instead of being thrown from the catch so that the
            // finally block can pass it to LogExit, giving one exit record that states the
            // outcome; the actual throw waits until logging is done.
            Exception parsedException = null;
            // The logging switch is read once per call under the interface name, so entry and exit
            // records always come as a pair for this call even if the setting changes while it
            // runs.
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
                // destroy forwards straight to IPerformer.Destroy; it does not touch the event
                // adapters, which stay attached to the inner object until their COM handlers are
                // removed.
                if (IPerformerRef != null)
                {
                    IPerformerRef.Destroy();
                }
                else
                {
                     // Thrown inside the try on purpose: the catch sends it through
                     // ComUtils.ParseException like any error from the inner performer, so a
                     // missing interface reaches the COM caller in the same form as a failed
                     // operation.
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.destroy", parsedException);
            }
            // Throws the object ParseException produced, not the original exception; a null value
            // here means the forwarded call completed.
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Enables the performer state.
        /// </summary>
        void IPMSPerformer.enabledMode()
        {
            Exception parsedException = null;
            // Logging is looked up under the key IPMSPerformer, the same key used by every
            // performer method in this class, while the cancel, factory and dictionary methods use
            // their own interface names.
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
                if (IPerformerRef != null)
                {
                    // The wrapper keeps no mode flag of its own and does not compare with the
                    // current state, so repeated enabledMode calls are all forwarded and their
                    // effect is up to the inner performer.
                    IPerformerRef.EnabledMode();
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.enabledMode", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Disables the performer state.
        /// </summary>
        void IPMSPerformer.disabledMode()
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
                if (IPerformerRef != null)
                {
                    // Counterpart of enabledMode with the same pass-through behaviour; isDisabled
                    // later asks the inner performer again rather than any value cached here.
                    IPerformerRef.DisabledMode();
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.disabledMode", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Resumes the performer.
        /// </summary>
        void IPMSPerformer.resume()
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
                if (IPerformerRef != null)
                {
                    // Forwarded without any state check; whether resume is valid at this moment is
                    // decided by the inner performer, and any exception it throws reaches the COM
                    // caller through the parse-and-rethrow path.
                    IPerformerRef.Resume();
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.resume", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Starts the performer.
        /// </summary>
        void IPMSPerformer.start()
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
                if (IPerformerRef != null)
                {
                    // start is forwarded as is; the wrapper does not require init or
                    // setStartValues to have been called first, so any such ordering rule lives in
                    // the inner performer.
                    IPerformerRef.Start();
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.start", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Changes the mode of the performer.
        /// </summary>
        /// <param name="mode">The new <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.IPMSPerformer_PerformerRunMode">runmode</see> to use.</param>
        void IPMSPerformer.setRunMode(int mode)
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
                if (IPerformerRef != null)
                {
                    // The COM int is cast straight to PerformerRunMode; C# enum casts do not
                    // validate, so an int with no named member, for example 99, is stored as
                    // (PerformerRunMode)99 and any range check is left to the inner performer.
                    IPerformerRef.RunMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.setRunMode", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the mode of the performer.
        /// </summary>
        /// <param name="pMode">The <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.IPMSPerformer_PerformerRunMode">runmode</see> wrapped in an int being used by the performer.</param>
        void IPMSPerformer.getRunMode(out int pMode)
        {
            // C# needs the out value assigned on every path that returns, and the assignment
            // inside the try may not run, so this gives the default. Because 0 is also a valid
            // numeric enum value, callers must detect failure by the exception, not by pMode.
            pMode = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
                if (IPerformerRef != null)
                {
                    // Exact reverse of the setRunMode cast, so a mode written as 3 reads back as
                    // 3, including values that have no named enum member.
                    pMode = ((int)IPerformerRef.RunMode);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.getRunMode", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the completion time in seconds.
        /// </summary>
        /// <param name="pCompletion">The completion time in seconds.</param>
        void IPMSPerformer.getCompletion(out int pCompletion)
        {
            pCompletion = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
                if (IPerformerRef != null)
                {
                    // Passed through as an int with no conversion or rounding, so the unit is
                    // whatever the inner Completion property supplies.
                    pCompletion = IPerformerRef.Completion;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.getCompletion", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the progress in int.
        /// </summary>
        /// <param name="pProgress">The completed percentage.</param>
        void IPMSPerformer.getProgress(out int pProgress)
        {
            pProgress = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
                if (IPerformerRef != null)
                {
                    // Copied without clamping or scaling; nothing in the wrapper keeps the value
                    // within a percentage range, so an out-of-range value from the inner performer
                    // reaches the caller unchanged.
                    pProgress = IPerformerRef.Progress;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.getProgress", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Indicates if the performer is in the hanging state.
        /// </summary>
        /// <param name="pFlag">A flag indicating if the performer is hanging.</param>
        void IPMSPerformer.isHanging(out int pFlag)
        {
            pFlag = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
                if (IPerformerRef != null)
                {
                    // The COM signature carries a flag as an int, so true becomes 1 and false
                    // becomes 0; no other values are produced by this method.
                    pFlag = (IPerformerRef.IsHanging ? 1 : 0);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.isHanging", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Indicates if the performer is in the disabled state.
        /// </summary>
        /// <param name="pFlag">A flag indicating if the performer is disabled.</param>
        void IPMSPerformer.isDisabled(out int pFlag)
        {
            pFlag = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
                if (IPerformerRef != null)
                {
                    // Same bool to int mapping as isHanging: 1 when the inner performer reports
                    // disabled, 0 otherwise or when the call fails before this line.
                    pFlag = (IPerformerRef.IsDisabled ? 1 : 0);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.isDisabled", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the status of the performer.
        /// </summary>
        /// <param name="pStatus">The <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.IPMSPerformer_PerformerStatus">status</see> wrapped in an int of the performer.</param>
        void IPMSPerformer.getStatus(out int pStatus)
        {
            pStatus = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
                if (IPerformerRef != null)
                {
                    // Returns the numeric value of the .NET status enum; the COM-side status
                    // enumeration must use the same numbering for this value to mean the same
                    // state on both sides.
                    pStatus = ((int)IPerformerRef.Status);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.getStatus", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the out parameters of the performer.
        /// </summary>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface.</param>
        /// <param name="ppIDataObject">A data object.</param>
        void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject)
        {
            // Starts as IntPtr.Zero and is only replaced by returnPureAsRequestedCOMInterface, so
            // a failure earlier in the method leaves the caller with a zero pointer.
            ppIDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
                Object obj = null;
                if (IPerformerRef != null)
                {
                    // The out parameters come back as a plain object and are not narrowed here;
                    // the conversion step after the if decides which COM interface pointer the
                    // caller receives.
                    obj = IPerformerRef.OutParameters;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces "  + "IPerformerRef"  + " ");
                }
                // Converts the .NET object into a pointer for the interface named by riid and
                // writes it through ref. Unlike setStartValues and init, riid is not compared with
                // a fixed GUID in this method; it only selects what the conversion produces.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataObject);
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.getOutParameters", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the in parameters of the performer.
        /// </summary>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface.</param>
        /// <param name="ppIDataObject">A data object.</param>
        void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
                Object obj = null;
                if (IPerformerRef != null)
                {
                    // Mirrors getOutParameters: the in parameters are read as an object, and riid
                    // alone decides the interface of the returned pointer.
                    obj = IPerformerRef.InParameters;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName  + " does not support interfaces "  + "IPerformerRef"  + " ");
                }
                // Any failure in this conversion is caught, parsed and rethrown after logging like
                // the other steps, and the pointer keeps whatever value it had at that point.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataObject);
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.getInParameters", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Stores the initial <em>Data object</em>, the initial progress and the initial <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.IPMSPerformer_PerformerRunMode">runmode</see> of the performer.
        /// </summary>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface; this parameter always points to <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObject"/>.</param>
        /// <param name="pIDataObject">A data object.</param>
        /// <param name="progress">The initial progress.</param>
        /// <param name="mode">The initial <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.IPMSPerformer_PerformerRunMode">runmode</see> wrapped in an int.</param>
        void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode)
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
                // Rejects any riid other than IPMSDataObject before the raw pointer is used, so a
                // pointer to some other interface is never wrapped and passed on as a data object.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Wraps the incoming COM pointer in the .NET wrapper registered under the name
                // CPMSDataObject. This happens before the IPerformerRef test, so the wrapper is
                // created even when the call later fails for lack of the interface.
                Object obj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null)
                {
                    // The wrapper is narrowed with as, which yields null if it is not an
                    // IDataObject; progress is passed unchanged and mode gets the same unvalidated
                    // enum cast as setRunMode.
                    IPerformerRef.SetStartValues(obj as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, progress,
                    (PerformerRunMode)mode);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.setStartValues", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Initializes the in- and out-patrameters of the performer.
        /// </summary>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface; this parameter always points to <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObject"/>.</param>
        /// <param name="pIDataObject">A data object.</param>
        void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject)
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSPerformer");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
                // Same GUID check as setStartValues: init accepts only an IPMSDataObject riid and
                // fails through ParseException for any other, before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The pointer is turned into the CPMSDataObject .NET wrapper, and only that
                // wrapper, narrowed to IDataObject, reaches the inner performer; no raw COM
                // pointer is handed on.
                Object obj = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null)
                {
                    // Init receives just the data object; with an as-cast a wrapper that is not an
                    // IDataObject arrives as null, and how the inner performer treats that is
                    // decided there.
                    IPerformerRef.Init(obj as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSPerformer.init", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Same lazy as-cast pattern as IPerformerRef, here for ICancel; a null result is what
        /// makes the cancel methods throw FailException.
        /// </summary>
        private ICancel ICancelRef
        {
            get
            {
                return pureInnerObject as ICancel;
            }
        }
        /// <summary>
        /// Fires the abort request to the <see cref="CPMSACRNEMAMODEjectPerformer"/>. ( The <see cref="CPMSACRNEMAMODEjectPerformer"/> must support the cancel interface ).
        /// </summary>
        void IPMSCancel.abortRequest()
        {
            Exception parsedException = null;
            // Entry and exit logging for the cancel methods is looked up under IPMSCancel rather
            // than IPMSPerformer.
            bool log = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
                if (ICancelRef != null)
                {
                    // The wrapper never follows an abort with a cancel on its own; a COM caller
                    // that needs the cancel reads getAbortFlag and then calls cancelRequest
                    // itself.
                    ICancelRef.AbortRequest();
                }
                else
                {
                     // The message names the property as the literal text ICancelRef together with
                     // the inner object's full type name.
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSCancel.abortRequest", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the abort flag.  ( The <see cref="CPMSACRNEMAMODEjectPerformer"/> must support the cancel interface ).
        /// </summary>
        /// <param name="pAbortFlag">Non zero if Cancel() needs to be called after AbortRequest() </param>
        void IPMSCancel.getAbortFlag(out int pAbortFlag)
        {
            pAbortFlag = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
                if (ICancelRef != null)
                {
                    // The .NET bool becomes 1 for true and 0 for false, matching the int flag
                    // convention used by isHanging and isDisabled.
                    pAbortFlag = (ICancelRef.AbortFlag ? 1 : 0);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSCancel.getAbortFlag", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Fires the cancel request ( The <see cref="CPMSACRNEMAMODEjectPerformer"/> must support the cancel interface ).
        /// </summary>
        void IPMSCancel.cancelRequest()
        {
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
                if (ICancelRef != null)
                {
                    // Forwarded without checking the abort flag, so cancelRequest can be sent
                    // whether or not an abort was requested first.
                    ICancelRef.CancelRequest();
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSCancel.cancelRequest", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Gets the cancel flag   ( The <see cref="CPMSACRNEMAMODEjectPerformer"/> must support the cancel interface ).
        /// </summary>
        /// <param name="pCancelFlag">Gets the cancel flag</param>
        void IPMSCancel.getCancelFlag(out int pCancelFlag)
        {
            pCancelFlag = 0;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSCancel");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
                if (ICancelRef != null)
                {
                    // Same 1 or 0 mapping as the other flag getters; pCancelFlag keeps its default
                    // 0 if the inner object lacks ICancel.
                    pCancelFlag = (ICancelRef.CancelFlag ? 1 : 0);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSCancel.getCancelFlag", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// As-cast to the .NET attribute factory interface, evaluated per access like the other
        /// reference properties.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return pureInnerObject as IDataAttributeFactory;
            }
        }
        /// <summary>
        /// Factory function for <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttribute">IPMSDataAttribute</see>
        /// </summary>
        /// <param name="Tag">The tag.</param>
        /// <param name="dorlelioRepresentation">The IPMSDataAttributeValue_DORLELIORepresentation represented in an int.</param>
        /// <param name="dicomRepresentation">The IPMSDataAttributeValue_DICOMRepresentation represented in an int.</param>
        /// <param name="type">The <em>type</em> of the attribute.</param>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface.</param>
        /// <param name="ppIDataAttribute">An <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttribute">IPMSDataAttribute</see></param>
        void IPMSDataAttributeFactory.createDataAttribute(Int32  Tag, Int32 dorlelioRepresentation, Int32 dicomRepresentation, String type, ref Guid riid, out IntPtr ppIDataAttribute)
        {
            ppIDataAttribute = IntPtr.Zero;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                Object obj = null;
                if ( IDataAttributeFactoryRef != null )
                {
                    // Tag arrives as a signed COM Int32 and is reinterpreted as UInt32; in an
                    // unchecked context a negative value wraps, so -1 becomes 4294967295 while a
                    // non-negative value keeps its number. Both representation ints and the type
                    // string pass through as given.
                    obj = IDataAttributeFactoryRef.CreateDataAttribute((UInt32)Tag,
                    dorlelioRepresentation, dicomRepresentation, type);
                }
                else
                {
                     // This message is fixed text that names both interface spellings, unlike the
                     // performer methods, which build theirs by concatenation.
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // The new attribute is returned as a pointer for whichever interface riid names;
                // riid is not checked against a fixed GUID here.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataAttribute);

            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSDataAttributeFactory.createDataAttribute", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Per-access as-cast to the .NET attribute value factory interface; null makes
        /// createDataAttributeValue throw FailException.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return pureInnerObject as IDataAttributeValueFactory;
            }
        }
        /// <summary>
        /// Factory function for <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValue">IPMSDataAttributeValue</see>
        /// </summary>
        /// <remarks>The <em> riid </em> should reference an <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValue">IPMSDataAttributeValue</see>.</remarks>
        /// <param name="dorlelioRepresentation">The IPMSDataAttributeValue_DORLELIORepresentation represented in an int.</param>
        /// <param name="Tag">The tag.</param>
        /// <param name="type">The <em>type</em> of the attribute.</param>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface.</param>
        /// <param name="ppIDataAttributeValue">An <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValue">IPMSDataAttributeValue</see></param>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(Int32 dorlelioRepresentation, Int32 Tag, String type, ref Guid riid, out IntPtr ppIDataAttributeValue)
        {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                Object obj = null;
                if ( IDataAttributeValueFactoryRef != null )
                {
                    // The COM order is representation first and tag second, the opposite of
                    // createDataAttribute, and the .NET call keeps that order; Tag gets the same
                    // signed to unsigned reinterpretation.
                    obj = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // riid only shapes the returned pointer; the documented expectation that it names
                // IPMSDataAttributeValue is not enforced in this method.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataAttributeValue);

            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSDataAttributeValueFactory.createDataAttributeValue", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Per-access as-cast to the .NET data object factory interface.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return pureInnerObject as IDataObjectFactory;
            }
        }
        /// <summary>
        /// Creates a <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObject">IPMSDataObject</see>
        /// </summary>
        /// <remarks>This method will create and return a data object of the requested type. The <c>riid</c> parameter should reference an <c>IPMSDataObject</c>.</remarks>
        /// <param name="type">The object type.</param>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface.</param>
        /// <param name="ppIDataObject">A <see cref="Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObject">IPMSDataObject</see></param>
        void IPMSDataObjectFactory.createDataObject(String type, ref Guid riid, out IntPtr ppIDataObject)
        {
            ppIDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                System.Object obj = null;
                if (IDataObjectFactoryRef != null)
                {
                    // Only the type string is forwarded to the inner factory; riid plays no part
                    // in creating the object and is used only to produce the returned pointer.
                    obj = IDataObjectFactoryRef.CreateDataObject(type);
                }
                else 
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                // Same conversion helper as the other factory methods, so all four
                // object-returning paths in this class hand out pointers the same way.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataObject);

            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSDataObjectFactory.createDataObject", parsedException); }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Per-access as-cast to IGetDataDictionary, shared by getDictionary and
        /// getDataDictionaryId.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {

                return pureInnerObject as IGetDataDictionary;
            }
        }
        /// <summary>
        /// Get the dictionary in use.
        /// </summary>
        /// <param name="riid">The interface identifier (<c>IID</c>) designating the requested interface; must always point to <c>IPMSDictionary</c>.</param>
        /// <param name="ppIDataDictionary">A <c>CPMSDictionary</c></param>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
        {
            ppIDataDictionary = IntPtr.Zero;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                Object obj = null;
                if (IGetDataDictionaryRef != null)
                {
                    // The dictionary is read as a plain object; which COM interface it is returned
                    // as depends only on riid in the conversion below.
                    obj = IGetDataDictionaryRef.Dictionary;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef" + " or " + "IPMSGetDataDictionaryRef");
                }
                // riid is not compared with a fixed GUID here; it only selects the interface
                // produced by returnPureAsRequestedCOMInterface.
                ComUtils.returnPureAsRequestedCOMInterface(obj, riid, ref ppIDataDictionary);
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSGetDataDictionary.getDictionary", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }

        /// <summary>
        /// Get the Id of the used dictionary, unique by Issuer, Version and Modality.
        /// </summary>
        /// <param name="pbstrVersion">The version of the used data dictionary.</param>
        /// <param name="pbstrIssuer">The issuer of the used data dictionary.</param>
        /// <param name="pbstrModality">The modality of the used data dictionary.</param>
        void IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality)
        {
            // The chained assignment sets all three strings to null first, because each out
            // parameter must be assigned even when the try fails before reaching them.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception parsedException = null;
            bool log = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try
            {
                if (log) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                if (IGetDataDictionaryRef != null)
                {
                    // The three parts are read one after another from the inner object; if any
                    // read throws, the call ends with the parsed exception after logging, so the
                    // COM caller should not use any of the strings.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else
                {
                     throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef" + " or " + "IPMSGetDataDictionaryRef");
                }
            }
            catch (Exception e) { parsedException = ComUtils.ParseException(e); }
            finally { if (log) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name,
                "IPMSGetDataDictionary.getDataDictionaryId", parsedException);
            }
            if (parsedException != null) throw parsedException;
        }
        #endregion
        #region Event handling
        /// <summary>
        /// Adoption of <see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents.PerformerChanged">PerformerChanged event</see> from <see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents">IPerformerEvents</see>.
        /// </summary>
        /// <seealso cref="ConnectToPerformerNotify()">ConnectToPerformerNotify()</seealso>
        /// <seealso cref="DisconnectFromPerformerNotify()">DisconnectFromPerformerNotify()</seealso>
        public event COMPerformerEventHandler onPerformerChanged
        {
            add
            {
                // Connect runs before the handler is added so that the adapter exists on the first
                // subscription; once connected it does nothing, so each further COM handler just
                // joins the adapter's delegate list.
                ConnectToPerformerNotify();
                // All COM handlers share this one adapter; the inner performer's event sees only
                // the adapter, never the COM handlers themselves.
                performerNotifyAdapter.ValueChangedDelegate += value;
            }

            remove
            {
                // Removal happens before the disconnect check so that
                // DisconnectFromPerformerNotify sees the list as it is after this handler is gone
                // and detaches only if it became empty.
                performerNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectFromPerformerNotify();
            }
        }

        /// <summary>
        /// Adoption of <see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents.PerformerProgressChanged">PerformerProgressChanged event</see> from <see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents">IPerformerProgressEvents</see>.
        /// </summary>
        /// <seealso cref="ConnectToPerformerProgressNotify()">ConnectToPerformerProgressNotify()</seealso>
        /// <seealso cref="DisconnectFromPerformerProgressNotify()">DisconnectFromPerformerProgressNotify()</seealso>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged
        {
            add
            {
                // Same order as onPerformerChanged: connect first so
                // performerProgressNotifyAdapter exists before the handler is added to it.
                ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate += value;
            }

            remove
            {
                // Removing first lets the disconnect see an empty list after the last progress
                // handler leaves.
                performerProgressNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectFromPerformerProgressNotify();
            }
        }

        /// <summary>
        /// Adoption of <see cref="Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents.UserProgressChanged">UserProgressChanged event</see> from <see cref="Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents">IUserProgressEvents</see>.
        /// </summary>
        /// <seealso cref="ConnectToUserProgressNotify()">ConnectToUserProgressNotify()</seealso>
        /// <seealso cref="DisconnectToUserProgressNotify()">DisconnectToUserProgressNotify()</seealso>
        public event COMUserProgressEventHandler onUserProgress
        {
            add
            {
                // The user progress family follows the same connect-then-add order, but its COM
                // handlers live in UserProgressDelegate rather than ValueChangedDelegate.
                ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate += value;
            }

            remove
            {
                // Removing before the disconnect check means the adapter is unhooked exactly when
                // its UserProgressDelegate list becomes empty.
                userProgressNotifyAdapter.UserProgressDelegate -= value;
                DisconnectToUserProgressNotify();
            }
        }

        #region Private attributes

        #region performerNotify
        /// <summary>
        /// PerformerNotifyAdapter specific attributes.
        /// </summary>
        /// <seealso cref="PerformerNotifyAdapter">PerformerNotifyAdapter</seealso>
        private PerformerNotifyAdapter performerNotifyAdapter = null;
        /// <summary>
        /// True while performerNotifyAdapter is subscribed to the inner PerformerChanged event; it
        /// prevents a second subscription and is cleared together with dropping the adapter.
        /// </summary>
        private bool performerConnected = false;
        #endregion

        #region performerProgressNotify
        /// <summary>
        /// PerformerProgressNotifyAdapter specific attributes.
        /// </summary>
        /// <seealso cref="PerformerProgressNotifyAdapter">PerformerProgressNotifyAdapter</seealso>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
        /// <summary>
        /// Same role as performerConnected for the progress adapter; set only after the inner event
        /// subscription succeeds.
        /// </summary>
        private bool progressConnected = false;
        #endregion

        #region userProgressNotify
        /// <summary>
        /// UserProgressNotifyAdapter specific attributes .
        /// </summary>
        /// <seealso cref="UserProgressNotifyAdapter">UserProgressNotifyAdapter</seealso>
        private UserProgressNotifyAdapter userProgressNotifyAdapter = null;
        /// <summary>
        /// Same role for the user progress adapter; while it is false, userProgressNotifyAdapter is
        /// not subscribed to the inner event.
        /// </summary>
        private bool userProgressConnected = false;
        #endregion
        #endregion

        #endregion

        #region performer notify methods
        /// <summary>
        /// Member functions specifically used by event "Performer Notify"
        /// </summary>
        /// <remarks>
        /// <para>Connect to Performer Notify</para>
        /// <para>
        /// This method connects the COM client and the COM server 
        /// (implemented in dotNET) by performing the required 
        /// dotNET front-end adaptation (see <see cref="PerformerNotifyAdapter"/>). 
        /// The method is called when the user wants to add an event handler 
        /// to this object.
        /// </para>
        /// </remarks>
        /// <seealso cref="ConnectToPerformerNotify()">ConnectToPerformerNotify()</seealso>
        /// <seealso cref="DisconnectFromPerformerNotify()">DisconnectFromPerformerNotify()</seealso>
        private void ConnectToPerformerNotify()
        {
            // Connects at most once: while the flag is set, later calls do nothing, so the inner
            // event carries a single adapter subscription however many COM handlers are attached.
            if (!performerConnected)
            {
                // If the inner object does not implement IPerformerEvents, nothing is created and
                // the flag stays false, so the next add tries again.
                Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents pnf = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;
                if (pnf != null)
                {
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    // The adapter's AdoptedEvent is the only handler this wrapper places on the
                    // inner event; the flag is set only after this subscription succeeds.
                    pnf.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }

            }
        }

        /// <summary>
        /// Member functions specifically used by event "Performer Notify"
        /// </summary>
        /// <remarks>
        /// <para> Disconnect from Performer Notify </para>
        /// <para>
        /// This method disconnects the COM client and the COM server 
        /// (implemented in dotNET) by performing the required dotNET 
        /// front-end adaptation. The method is called when the user wants 
        /// to remove an event handler from this object.
        /// </para>
        /// </remarks>
        /// <seealso cref="ConnectToPerformerNotify()">ConnectToPerformerNotify()</seealso>
        /// <seealso cref="DisconnectFromPerformerNotify()">DisconnectFromPerformerNotify()</seealso>
        private void DisconnectFromPerformerNotify()
        {
            // Detaches only when connected and the adapter list is empty. Example: add A and B,
            // then remove A; the list still holds B, so the adapter stays. Remove B; the list is
            // null, so the adapter is unhooked.
            if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents pnf = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;
                if (pnf != null)
                {
                    // Unsubscribes the same AdoptedEvent that was subscribed, then drops the
                    // adapter and clears the flag, so a later add builds and subscribes a fresh
                    // adapter.
                    pnf.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Called on every removal, including those that leave the adapter attached because
            // other handlers remain.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region performer progres notify methods
        private void ConnectToPerformerProgressNotify()
        {
            // Same once-only guard as ConnectToPerformerNotify, here for the inner
            // PerformerProgressChanged event.
            if (!progressConnected)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents pnf = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (pnf != null)
                {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    // The progress adapter's AdoptedEvent is subscribed to the inner event; if the
                    // inner object lacks IPerformerProgressEvents this line is skipped and
                    // progressConnected stays false.
                    pnf.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }

            }
        }

        private void DisconnectFromPerformerProgressNotify()
        {
            // Unhooks only after the last progress handler has been removed from
            // ValueChangedDelegate, following the same counting rule as the performer notify
            // family.
            if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents pnf = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (pnf != null)
                {
                    // After this unsubscription the adapter reference and flag are reset, so the
                    // next subscriber starts a new connection.
                    pnf.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }

            }
            // Runs on every progress handler removal, whether or not the adapter was detached.
            GarbageCollector.SuggestCleanup();
        }
        #endregion

        #region userProgressNotify Methods
        private void ConnectToUserProgressNotify()
        {
            // Connect guard for the user progress family; repeated adds after the first leave the
            // single subscription as it is.
            if (!userProgressConnected)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents uf = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
                if (uf != null)
                {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // Unlike the two performer families, this adapter exposes innerDelegate for
                    // the inner UserProgressChanged event, and COM handlers are kept apart in
                    // UserProgressDelegate.
                    uf.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        private void DisconnectToUserProgressNotify()
        {
            // Detaches only when connected and UserProgressDelegate is empty, that is, after the
            // last COM handler of this family was removed.
            if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
            {
                Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents uf = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
                if (uf != null)
                {
                    // Removes the same innerDelegate that ConnectToUserProgressNotify added, then
                    // resets the adapter and flag so a later add reconnects from scratch.
                    uf.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
            // Called on every user progress handler removal, as in the other two disconnect
            // methods.
            GarbageCollector.SuggestCleanup();
        }
        #endregion
    }
}
