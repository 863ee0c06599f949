/*
 * Sits between COM callers and the pure .NET objects behind the wrappers. Outgoing objects go
 * through returnPureAsRequestedCOMInterface, which picks a wrapper class by matching interface
 * names (WrapperClassFor, cached per type and interface id) and returns a referenced COM pointer.
 * Exceptions going back to COM go through ParseException, which maps them to HRESULTs.
 * ActivateComClass creates COM classes from a class id or ProgID, preferring types already loaded
 * in the process, and sets the per-thread comActivation flag so that constructors can tell through
 * callContextIsExternalCOMActivation that they run under activation. WrapperFor clears that flag
 * while it builds a wrapper for an existing pure object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Config;
using Zentevik.EvvaVex.Private.Base.Utilities.Logging;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// What the wrappers share at the border between COM and .NET: interface ids, pure objects turned into
    /// COM pointers, exceptions turned into COM errors, entry/exit logging and COM activation.
    /// </summary>
    public static class ComUtils
    {
        // Not readonly: callers pass them by ref to COM methods.
        public static Guid IPMSDataObjectGuid = typeof(IPMSDataObject).GUID;
        /// <summary>
        /// Each value is read from the [Guid] attribute of the interface declaration, so the id
        /// passed to COM changes with that attribute.
        /// </summary>
        public static Guid IPMSDataAttributeGuid = typeof(IPMSDataAttribute).GUID;
        public static Guid IPMSDataAttributeValueGuid = typeof(IPMSDataAttributeValue).GUID;
        public static Guid IPMSDataRepositoryConnectionGuid = typeof(IPMSDataRepositoryConnection).GUID;
        public static Guid IPMSDataDictionaryGuid = typeof(IPMSDataDictionary).GUID;
        public static Guid IPMSSequentialStreamGuid = typeof(IPMSSequentialStream).GUID;
        public static Guid IPMSDataObjectReadAccessGuid = typeof(IPMSDataObjectReadAccess).GUID;
        public static Guid IPMSJobGuid = typeof(IPMSJob).GUID;
        public static Guid IPMSJobQueueGuid = typeof(IPMSJobQueue).GUID;
        public static Guid IPMSPerformerGuid = typeof(IPMSPerformer).GUID;
        public static Guid IPMSPersistentDataObjectGuid = typeof(IPMSPersistentDataObject).GUID;
        public static Guid IPMSHierarchicalDataObjectGuid = typeof(IPMSHierarchicalDataObject).GUID;
        public static Guid IPMSOrderedCollectionGuid = typeof(IPMSOrderedCollection).GUID;
        public static Guid IPMSDataObjectFactoryGuid = typeof(IPMSDataObjectFactory).GUID;

        /// <summary>
        /// Standard COM HRESULTs that ParseException picks for the exception kinds it recognises.
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        /// <summary>
        /// There is one flag per thread, so an activation on one thread does not mark constructors
        /// running on another.
        /// </summary>
        [ThreadStatic]
        private static bool comActivation;

        /// <summary>
        /// Cache of WrapperClassFor, keyed by pure type and interface id. A null result is stored
        /// as well, so a failed search is not repeated. Access is guarded by locking the dictionary
        /// itself.
        /// </summary>
        private static readonly Dictionary<Tuple<Type, Guid>, Type> wrapperClasses = new Dictionary<Tuple<Type, Guid>, Type>();

        /// <summary>
        /// Whether the settings switch entry/exit tracing on for this interface: value EntryExitLogging of
        /// the settings key Com2Dotnet, a list of interface names separated by ';', or '*' for all.
        /// </summary>
        public static bool EntryExitLogging(string interfaceName)
        {
            // The registry is read on every call, so a changed setting applies to the next call. A
            // missing key gives false.
            using (RegistryKey settings = ConfigRepositoryInitParameters.OpenSettings("Com2Dotnet"))
            {
                string traced = settings == null ? null : settings.GetValue("EntryExitLogging") as string;
                // Names are compared exactly, including case and spaces: with "IPMSJob;
                // IPMSJobQueue" only IPMSJob matches. '*' means all interfaces only when it is the
                // whole value.
                return traced != null && (traced == "*" || traced.Split(';').Contains(interfaceName));
            }
        }

        public static void LogEntry(string assemblyName, string className, string methodName)
        {
            Log.LogInfo(LogEvent.Com, "Entry " + className + "." + methodName + " (" + assemblyName + ")", null);
        }

        public static void LogExit(string assemblyName, string className, string methodName, Exception exception)
        {
            Log.LogInfo(LogEvent.Com, "Exit " + className + "." + methodName + " (" + assemblyName + ")", exception);
        }

        /// <summary>
        /// The exception that the COM caller receives, logged: a COMException carrying the HRESULT of the error.
        /// </summary>
        public static Exception ParseException(Exception exception)
        {
            // Methods invoked through reflection wrap the real error. Unwrapping recursively means
            // only the innermost exception is logged and mapped.
            if (exception is TargetInvocationException && exception.InnerException != null)
            {
                return ParseException(exception.InnerException);
            }
            Log.LogWarning(LogEvent.Com, "Error returned to COM: " + exception.Message, exception);
            // An existing COMException keeps its own HRESULT.
            if (exception is COMException)
            {
                return exception;
            }
            int hresult = E_FAIL;
            // ArgumentNullException and ArgumentOutOfRangeException derive from ArgumentException,
            // so they also give E_INVALIDARG, as does the mismatch thrown by
            // CheckGUIDAndThrowException. Anything unrecognised, such as a KeyNotFoundException,
            // stays E_FAIL.
            if (exception is ArgumentException)
            {
                hresult = E_INVALIDARG;
            }
            else if (exception is InvalidCastException)
            {
                hresult = E_NOINTERFACE;
            }
            else if (exception is NotImplementedException)
            {
                hresult = E_NOTIMPL;
            }
            return new COMException(exception.Message, hresult);
        }

        /// <summary>
        /// Logs through ParseException in both cases. wrapCOMException only chooses whether the
        /// caller gets the COMException or the original exception.
        /// </summary>
        public static Exception LogUnexpectedError(Exception exception, bool wrapCOMException)
        {
            Exception parsed = ParseException(exception);
            return wrapCOMException ? parsed : exception;
        }

        /// <summary>
        /// True while an object is created by COM activation: the framework's own, or with no managed caller at all.
        /// </summary>
        public static bool callContextIsExternalCOMActivation()
        {
            // StackTrace(1) skips this method. If every remaining frame is a constructor, no
            // managed method called in, as when COM creates the object directly. A constructor
            // reached through Activator.CreateInstance has non-constructor frames above it, which
            // is why ActivateComClass sets the flag.
            return comActivation || new StackTrace(1).GetFrames().All(frame => frame.GetMethod() is ConstructorInfo);
        }

        public static void CheckGUIDAndThrowException(Guid actual, Guid expected)
        {
            if (actual != expected)
            {
                throw new ArgumentException("Interface " + actual.ToString("B") + " was given where " + expected.ToString("B") + " is expected");
            }
        }

        /// <summary>
        /// The COM interface riid of the object: a pure object is first put into the wrapper class that serves it.
        /// </summary>
        public static void returnPureAsRequestedCOMInterface(object pureObject, Guid riid, ref IntPtr ppInterface)
        {
            // Cleared first so that a null pure object yields a null pointer and no exception.
            ppInterface = IntPtr.Zero;
            if (pureObject == null)
            {
                return;
            }
            // Wrappers and COM objects already expose COM interfaces and are passed on as they
            // are. Only other objects are wrapped.
            object comObject = pureObject is ComBaseWrapper || Marshal.IsComObject(pureObject) ? pureObject : WrapperFor(pureObject, riid);
            // GetIUnknownForObject adds a reference, which the finally releases. A successful
            // QueryInterface adds its own reference, which the caller owns and must release, as
            // EventArgument.Pass does. A failing QueryInterface is thrown as an exception.
            IntPtr unknown = Marshal.GetIUnknownForObject(comObject);
            try
            {
                Marshal.ThrowExceptionForHR(Marshal.QueryInterface(unknown, ref riid, out ppInterface));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public static void Release(IntPtr comObject)
        {
            // A zero pointer, such as the one left for a null object, is ignored.
            if (comObject != IntPtr.Zero)
            {
                Marshal.Release(comObject);
            }
        }

        /// <summary>
        /// The framework's COM activation: creates the [ComVisible] class carrying this class id or ProgID
        /// as COM does, the one instance of a [CPMSSingletonProxy] class; where no such class is loaded,
        /// the platform's own activation.
        /// </summary>
        internal static object ActivateComClass(string classIdentifier)
        {
            Guid clsid;
            // Anything Guid.TryParse accepts counts as a class id. Any other string is treated as
            // a ProgID.
            bool byClsid = Guid.TryParse(classIdentifier, out clsid);
            // Loaded classes are searched first, so a class already in this process is created
            // directly. The ProgID comparison ignores case, and the first match in assembly load
            // order wins.
            Type comClass = LoadedTypes().FirstOrDefault(type => type.IsClass && (byClsid
                ? Attribute.IsDefined(type, typeof(GuidAttribute)) && type.GUID == clsid
                : Attribute.IsDefined(type, typeof(ProgIdAttribute)) && string.Equals(type.GetCustomAttribute<ProgIdAttribute>().Value, classIdentifier, StringComparison.OrdinalIgnoreCase)));
            if (comClass == null)
            {
                // The platform lookup runs only when no loaded class matches. It is asked to throw
                // rather than return null when it fails.
                comClass = byClsid ? Type.GetTypeFromCLSID(clsid, true) : Type.GetTypeFromProgID(classIdentifier, true);
            }
            // The previous value is restored in the finally rather than reset to false. A
            // constructor that itself activates a class therefore leaves the outer activation
            // still marked.
            bool activating = comActivation;
            comActivation = true;
            try
            {
                // A singleton class is created once per type, under the attribute's lock. Later
                // activations get that instance and create nothing, so its constructor runs only
                // once.
                return Attribute.IsDefined(comClass, typeof(CPMSSingletonProxyAttribute))
                    ? CPMSSingletonProxyAttribute.GetInstance(comClass, () => Activator.CreateInstance(comClass))
                    : Activator.CreateInstance(comClass);
            }
            finally
            {
                comActivation = activating;
            }
        }

        private static object WrapperFor(object pureObject, Guid riid)
        {
            // With no wrapper class found, the pure object itself is returned, and QueryInterface
            // on it decides whether riid is available.
            Type wrapperClass = WrapperClassFor(pureObject.GetType(), riid);
            if (wrapperClass == null)
            {
                return pureObject;
            }
            bool activating = comActivation;
            // Cleared so that the wrapper's constructor, called from here rather than by COM, sees
            // callContextIsExternalCOMActivation as false. The pure object is assigned only after
            // construction.
            comActivation = false;
            try
            {
                var wrapper = (ComBaseWrapper)Activator.CreateInstance(wrapperClass);
                wrapper.PureDotnetObject = pureObject;
                return wrapper;
            }
            finally
            {
                comActivation = activating;
            }
        }

        // The wrapper class implementing the COM interface riid whose IPMSX interfaces match most of the
        // pure type's IX interfaces, and of those the one with the fewest interfaces; none where the pure
        // type lacks the IX interface of riid.
        private static Type WrapperClassFor(Type pureType, Guid riid)
        {
            var key = Tuple.Create(pureType, riid);
            lock (wrapperClasses)
            {
                Type wrapperClass;
                if (!wrapperClasses.TryGetValue(key, out wrapperClass))
                {
                    // Only the wrapper assembly's own types are searched, both for the interface
                    // with id riid and for wrapper classes.
                    Type[] ownTypes = typeof(ComBaseWrapper).Assembly.GetTypes();
                    var pureInterfaces = new HashSet<string>(pureType.GetInterfaces().Select(i => i.Name));
                    // Maps a COM interface name to its pure name by swapping the prefix: IPMSJob
                    // gives IJob. Names without IPMS give null, which counts as no match.
                    Func<Type, string> pureNameOf = comInterface => comInterface.Name.StartsWith("IPMS") ? "I" + comInterface.Name.Substring(4) : null;
                    Type requested = ownTypes.FirstOrDefault(type => type.IsInterface && type.GUID == riid);
                    // The pure type must implement the I-name of the requested interface. The
                    // check is waived when the wrapper assembly declares no interface of that
                    // name. An riid not declared there leaves the result null.
                    if (requested != null && (pureInterfaces.Contains(pureNameOf(requested)) || !ownTypes.Any(type => type.IsInterface && type.Name == pureNameOf(requested))))
                    {
                        // Example: for a pure type with IJob and IJobQueue and the riid of
                        // IPMSJob, a wrapper implementing IPMSJob and IPMSJobQueue (two matches)
                        // beats one with IPMSJob alone. On equal matches the one with fewer
                        // interfaces wins, and FullName then keeps the choice stable. Singleton
                        // wrappers are never chosen.
                        wrapperClass = ownTypes
                            .Where(type => typeof(ComBaseWrapper).IsAssignableFrom(type) && !typeof(ComSingletonBaseWrapper).IsAssignableFrom(type) && requested.IsAssignableFrom(type))
                            .OrderByDescending(type => type.GetInterfaces().Count(i => pureInterfaces.Contains(pureNameOf(i) ?? "")))
                            .ThenBy(type => type.GetInterfaces().Length)
                            .ThenBy(type => type.FullName)
                            .FirstOrDefault();
                    }
                    wrapperClasses[key] = wrapperClass;
                }
                return wrapperClass;
            }
        }

        private static IEnumerable<Type> LoadedTypes()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    // A partly loadable assembly throws ReflectionTypeLoadException. Its Types
                    // array holds the types that did load and null for the others, which are
                    // filtered out below.
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types.Where(type => type != null))
                {
                    yield return type;
                }
            }
        }
    }
}
