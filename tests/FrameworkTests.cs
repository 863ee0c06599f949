/*
 * Exercises the COM-to-.NET bridge through its public entry points. Pure .NET objects are turned
 * into COM pointers and back, wrappers are activated by ProgID or class id, failures are checked
 * as HRESULTs, entry and exit tracing is switched on through a registry value, and every COM
 * class's registration functions are run. The two small components declared at the top are what
 * activation of CPMSDeleteMODPerformer and CPMSProcessBroker is expected to find, so those tests
 * rely on them being loaded. The tracing and registration tests write under HKEY_LOCAL_MACHINE and
 * HKEY_CLASSES_ROOT, so they need rights to change those hives.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Xunit;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.DataObject;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.SystemController.ProcessBroker;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;

namespace Zentevik.EvvaVex.Private.Connectivity.Repository.Performer
{
    // The component that CPMSDeleteMODPerformer creates under COM activation.
    public class DeletePerformer : Com2Dotnet.Tests.Performer
    {
    }
}

namespace Zentevik.EvvaVex.Private.Services.SystemController.ProcessBroker
{
    // The singleton component that CPMSProcessBroker takes under COM activation.
    public class ProcessBroker : IObjectBroker
    {
        /// <summary>
        /// Shared instance that the singleton test compares against the wrapper's PureDotnetObject;
        /// it is created once, when the type is first used.
        /// </summary>
        public static ProcessBroker Instance { get; } = new ProcessBroker();

        /// <summary>
        /// Hands the data object back unchanged, which is enough for activation tests that only
        /// check types and identity.
        /// </summary>
        public object GetObject(IDataObject dataObjectInfo)
        {
            return dataObjectInfo;
        }
    }
}

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void ZeroPointersAreNullObjectsBothWays()
        {
            // Starts non-zero so the assertion below proves the call wrote IntPtr.Zero for a null
            // object, instead of leaving the pointer alone.
            IntPtr pointer = new IntPtr(1);
            ComUtils.returnPureAsRequestedCOMInterface(null, ComUtils.IPMSDataObjectGuid, ref pointer);
            Assert.Equal(IntPtr.Zero, pointer);
            // The reverse direction: a zero pointer maps back to null rather than to a wrapper.
            Assert.Null(PureDotnetWrapperFactory.GetPureDotnetWrapperFor(IntPtr.Zero, "CPMSDataObject"));
        }

        [Fact]
        public void APureObjectComesBackFromItsPointerAsItself()
        {
            var first = new DataObject("first");
            var second = new DataObject("second");
            // Two different interfaces are used, so the round trip is checked for more than one
            // wrapper class.
            IntPtr firstPointer = ComClient.PointerTo<IPMSDataObject>(first);
            IntPtr secondPointer = ComClient.PointerTo<IPMSPersistentDataObject>(second);
            object firstBack = null, secondBack = null;
            // The batch overload takes pointer, class name and result slot in groups of three and
            // fills each slot.
            PureDotnetWrapperFactory.GetPureDotnetWrappersFor(firstPointer, "CPMSDataObject", ref firstBack, secondPointer, "CPMSPersistentDataObject", ref secondBack);
            Assert.Same(first, firstBack);
            Assert.Same(second, secondBack);
            // Seen from the COM side, each pointer resolves to the wrapper class matching the
            // requested interface, not to the pure object.
            Assert.IsType<CPMSDataObject>(Marshal.GetObjectForIUnknown(firstPointer));
            Assert.IsType<CPMSPersistentDataObject>(Marshal.GetObjectForIUnknown(secondPointer));
        }

        [Fact]
        public void AWrapperServingMostOfTheObjectsInterfacesCarriesIt()
        {
            // The test performer is interactive: of the performer wrappers, an interactive one serves it best.
            object wrapper = Marshal.GetObjectForIUnknown(ComClient.PointerTo<IPMSPerformer>(new Performer()));
            Assert.IsAssignableFrom<IPMSInteractive>(wrapper);
            Assert.IsAssignableFrom<IPMSCancel>(wrapper);
        }

        [Fact]
        public void AnObjectWithoutTheInterfaceGivesE_NOINTERFACE()
        {
            // PointerTo finds no IPMSPerformer on a data object and throws InvalidCastException;
            // ParseException is expected to turn that into a COMException carrying E_NOINTERFACE.
            var error = Assert.Throws<InvalidCastException>(() => ComClient.PointerTo<IPMSPerformer>(new DataObject("not a performer")));
            Assert.Equal(unchecked((int)0x80004002), ((COMException)ComUtils.ParseException(error)).ErrorCode);
        }

        [Fact]
        public void TheGuidCheckRefusesAnotherInterface()
        {
            // The performer is wrapped explicitly in CPMSDeleteMODPerformer, so the call below
            // travels through that wrapper's init.
            var client = ComClient.Use<IPMSPerformer>(ComClient.PointerTo<IPMSPerformer>(ComClient.Wrap<CPMSDeleteMODPerformer>(new Performer())));
            Guid wrongInterface = ComUtils.IPMSJobGuid;
            // init receives the IPMSJob interface id alongside a data object pointer; the wrapper
            // must reject the mismatch with E_INVALIDARG rather than use the pointer.
            var error = Assert.Throws<COMException>(() => client.init(ref wrongInterface, ComClient.PointerTo<IPMSDataObject>(new DataObject("data"))));
            Assert.Equal(unchecked((int)0x80070057), error.ErrorCode);
        }

        [Theory]
        [InlineData("CPMSDeleteMODPerformer.EVM")]
        [InlineData("{2433D08D-AF0A-11d3-8CCC-00C04F9DE824}")]
        public void ActivationByProgIdOrClassIdCreatesTheNamedComponent(string classIdentifier)
        {
            // Both identifiers must lead to the same wrapper class, whose pure object is the
            // DeletePerformer declared above.
            var activated = Assert.IsType<CPMSDeleteMODPerformer>(Factory.CreateInstance(classIdentifier));
            Assert.IsType<Private.Connectivity.Repository.Performer.DeletePerformer>(activated.PureDotnetObject);
            // Activation from inside the process must not leave the call context flagged as
            // external COM activation.
            Assert.False(ComUtils.callContextIsExternalCOMActivation());
        }

        [Fact]
        public void ActivationWithoutTheNamedComponentFailsWithACOMError()
        {
            // CPMSFormatMODPerformer names a component type that no loaded assembly holds.
            var error = Assert.Throws<TargetInvocationException>(() => Factory.CreateInstance("CPMSFormatMODPerformer.EVM"));
            // The component is created through reflection, so the COMException arrives wrapped in
            // TargetInvocationException; its code must be E_INVALIDARG.
            Assert.Equal(unchecked((int)0x80070057), Assert.IsType<COMException>(error.InnerException).ErrorCode);
        }

        [Fact]
        public void EveryActivationOfASingletonYieldsItsOneInstance()
        {
            var first = Factory.CreateInstance("CPMSProcessBroker.EVM");
            Assert.IsType<CPMSProcessBroker>(first);
            // ProgID and class id activation must both return the very same wrapper object, not
            // two wrappers around one instance.
            Assert.Same(first, Factory.CreateInstance("{0D6EEF42-1F72-4295-AB00-4E4F9D20A738}"));
            // The wrapper carries the static Instance rather than a newly created ProcessBroker.
            Assert.Same(Private.Services.SystemController.ProcessBroker.ProcessBroker.Instance, ((ComBaseWrapper)first).PureDotnetObject);
        }

        [Fact]
        public void EntryAndExitAreTracedForTheInterfacesTheSettingNames()
        {
            var client = ComClient.Use<IPMSPerformer>(ComClient.PointerTo<IPMSPerformer>(ComClient.Wrap<CPMSDeleteMODPerformer>(new Performer())));
            // Trace output is captured in this writer; the listener is removed in the finally
            // block so later tests are not affected.
            var trace = new System.IO.StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(trace);
            System.Diagnostics.Trace.Listeners.Add(listener);
            using (RegistryKey settings = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DORLELIO\MIP\Com2Dotnet"))
            {
                // Semicolon-separated interface names; only calls made through these interfaces
                // are traced.
                settings.SetValue("EntryExitLogging", "IPMSGetDataDictionary;IPMSCancel");
                try
                {
                    ((IPMSCancel)client).cancelRequest();
                    // Goes through IPMSPerformer, which the setting does not name, so it must
                    // produce no trace line.
                    client.disabledMode();
                }
                finally
                {
                    // Removes only the value and leaves the key, whether or not the calls threw.
                    settings.DeleteValue("EntryExitLogging");
                    System.Diagnostics.Trace.Listeners.Remove(listener);
                }
            }
            // Trace lines name the wrapper class, the interface and the method, after the prefix
            // Com: Info: Entry or Com: Info: Exit.
            Assert.Contains("Com: Info: Entry CPMSDeleteMODPerformer.IPMSCancel.cancelRequest", trace.ToString());
            Assert.Contains("Com: Info: Exit CPMSDeleteMODPerformer.IPMSCancel.cancelRequest", trace.ToString());
            Assert.DoesNotContain("IPMSPerformer.disabledMode", trace.ToString());
        }

        [Fact]
        public void EveryClassRegistersItsCategoryUnderItsOwnClassIdAndUnregistersIt()
        {
            // Only classes with a public static registration method declared on the class itself
            // count; the assembly is expected to hold 63 of them.
            var comClasses = typeof(ComUtils).Assembly.GetTypes().Where(type => RegistrationFunction(type, typeof(ComRegisterFunctionAttribute)) != null).ToList();
            Assert.Equal(63, comClasses.Count);
            foreach (Type comClass in comClasses)
            {
                // Format B puts the class id in braces, the form used for CLSID subkeys.
                string categories = @"CLSID\" + comClass.GUID.ToString("B") + @"\Implemented Categories";
                // Registration methods are static, so the target is null and the class type is the
                // single argument.
                RegistrationFunction(comClass, typeof(ComRegisterFunctionAttribute)).Invoke(null, new object[] { comClass });
                // OpenSubKey returns null for a missing key, so a class that registered no
                // categories fails here.
                using (RegistryKey registered = Registry.ClassesRoot.OpenSubKey(categories))
                using (RegistryKey category = Registry.ClassesRoot.OpenSubKey(@"Component Categories\" + Assert.Single(registered.GetSubKeyNames())))
                {
                    // Assert.Single demands exactly one category subkey; its entry under Component
                    // Categories must hold a non-empty 409 value.
                    Assert.NotEmpty((string)category.GetValue("409"));
                }
                // Unregistration runs right after the check, so each class leaves the registry as
                // it found it before the next one is registered.
                RegistrationFunction(comClass, typeof(ComUnregisterFunctionAttribute)).Invoke(null, new object[] { comClass });
                using (RegistryKey unregistered = Registry.ClassesRoot.OpenSubKey(categories))
                {
                    // Unregistering must empty the Implemented Categories key, which still has to
                    // exist for this check to run.
                    Assert.Empty(unregistered.GetSubKeyNames());
                }
            }
        }

        // What regasm calls: the class's static method carrying the attribute.
        private static MethodInfo RegistrationFunction(Type comClass, Type attribute)
        {
            // DeclaredOnly ignores inherited methods; SingleOrDefault gives null when no method
            // carries the attribute and throws when more than one does.
            return comClass.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).SingleOrDefault(method => method.IsDefined(attribute, false));
        }
    }
}
