using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Example
{
    // Does COM's part for CPMSDeleteMODPerformer: registers it, hands it a performer, and drives it as a COM client.
    public static class Program
    {
        public static void Main()
        {
            // Regasm obtains the CLSID from this type's GuidAttribute, and the registry lookups
            // below use that GUID.
            Type comClass = typeof(CPMSDeleteMODPerformer);
            // Calls the class's own register function directly, so the CLSID and category keys
            // exist before they are read below.
            CallAsRegasmDoes(comClass, typeof(ComRegisterFunctionAttribute));
            // Format "B" gives the braced GUID used as the key name under CLSID. Registry names
            // compare case-insensitively, so the upper-casing only changes the printed text.
            string clsid = comClass.GUID.ToString("B").ToUpperInvariant();
            // OpenSubKey returns null when the key is missing, so a failed registration shows up
            // as a NullReferenceException on the next line.
            using (RegistryKey categories = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\Implemented Categories"))
            {
                // Single throws unless exactly one category is registered.
                string category = categories.GetSubKeyNames().Single();
                using (RegistryKey description = Registry.ClassesRoot.OpenSubKey(@"Component Categories\" + category))
                {
                    Console.WriteLine("registered: " + clsid + " implements category " + category + " (" + description.GetValue("409") + ")");
                }
            }

            // .NET code hands its own performer to the wrapper; the framework gives the COM pointer to it.
            var wrapper = new CPMSDeleteMODPerformer { PureDotnetObject = new ExamplePerformer() };
            IntPtr performerPointer = IntPtr.Zero;
            // performerPointer starts at zero and receives the IPMSPerformer pointer for the
            // wrapper.
            ComUtils.returnPureAsRequestedCOMInterface(wrapper, typeof(IPMSPerformer).GUID, ref performerPointer);

            // From here on, a COM client: interfaces by QueryInterface, objects as pointers.
            var performer = (IPMSPerformer)Marshal.GetObjectForIUnknown(performerPointer);
            // Queries the same pointer. ThrowExceptionForHR throws if the wrapper does not
            // implement the interface.
            var factory = (IPMSDataObjectFactory)Marshal.GetObjectForIUnknown(QueryInterface(performerPointer, typeof(IPMSDataObjectFactory)));
            var cancel = (IPMSCancel)Marshal.GetObjectForIUnknown(QueryInterface(performerPointer, typeof(IPMSCancel)));
            Guid dataObjectInterface = typeof(IPMSDataObject).GUID;
            IntPtr dataObject;
            // "MOD volume 7" becomes the data object's Type.
            factory.createDataObject("MOD volume 7", ref dataObjectInterface, out dataObject);
            Console.WriteLine("createDataObject: " + (dataObject != IntPtr.Zero ? "data object pointer" : "no pointer"));
            performer.init(ref dataObjectInterface, dataObject);
            // Start reads that Type and sets progress 12 (the length of "MOD volume 7"),
            // completion 100 and status 1.
            performer.start();
            int status, progress, completion;
            performer.getStatus(out status);
            performer.getProgress(out progress);
            performer.getCompletion(out completion);
            Console.WriteLine("status " + status + ", progress " + progress + ", completion " + completion);
            IntPtr outParameters;
            performer.getOutParameters(ref dataObjectInterface, out outParameters);
            // The cast holds only when the factory hands back the ExampleDataObject that Start
            // stored. Its Type then reads "deleted MOD volume 7".
            var result = (ExampleDataObject)PureDotnetWrapperFactory.GetPureDotnetWrapperFor(outParameters, "CPMSDataObject");
            Console.WriteLine("out parameters: " + result.Type);
            int cancelFlag;
            // Expected 0 here and 1 after cancelRequest, because CancelRequest sets CancelFlag.
            cancel.getCancelFlag(out cancelFlag);
            Console.WriteLine("cancel flag before cancelRequest: " + cancelFlag);
            cancel.cancelRequest();
            cancel.getCancelFlag(out cancelFlag);
            Console.WriteLine("cancel flag after cancelRequest: " + cancelFlag);

            CallAsRegasmDoes(comClass, typeof(ComUnregisterFunctionAttribute));
            using (RegistryKey categories = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\Implemented Categories"))
            {
                Console.WriteLine("unregistered: " + categories.SubKeyCount + " implemented categories left");
            }
        }

        // regasm calls the static methods of the class that carry [ComRegisterFunction] or [ComUnregisterFunction].
        private static void CallAsRegasmDoes(Type comClass, Type functionAttribute)
        {
            // Without FlattenHierarchy, static functions declared on base classes are not found.
            // Each match is invoked with the class Type as its only argument.
            foreach (MethodInfo function in comClass.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.IsDefined(functionAttribute, false)))
            {
                function.Invoke(null, new object[] { comClass });
            }
        }

        private static IntPtr QueryInterface(IntPtr comObject, Type comInterface)
        {
            Guid iid = comInterface.GUID;
            IntPtr result;
            // The returned pointer carries its own reference from QueryInterface. A failing
            // HRESULT becomes an exception.
            Marshal.ThrowExceptionForHR(Marshal.QueryInterface(comObject, ref iid, out result));
            return result;
        }
    }

    public class ExampleDataObject : IDataObject
    {
        public ExampleDataObject(string type)
        {
            Type = type;
        }

        public string Type { get; }
    }

    // A small performer: deletes (in words) the volume its data object names.
    public class ExamplePerformer : IPerformer, ICancel, IDataObjectFactory
    {
        public PerformerRunMode RunMode { get; set; }
        public int Completion { get; private set; }
        public int Progress { get; private set; }
        /// <summary>
        /// Always reports that it is not hanging.
        /// </summary>
        public bool IsHanging => false;
        public bool IsDisabled { get; private set; }
        public PerformerStatus Status { get; private set; }
        public IDataObject OutParameters { get; private set; }
        public IDataObject InParameters { get; private set; }
        public bool AbortFlag { get; private set; }
        public bool CancelFlag { get; private set; }

        public IDataObject CreateDataObject(string type) => new ExampleDataObject(type);
        public void Init(IDataObject initializationData) => InParameters = initializationData;
        /// <summary>
        /// Progress and mode are ignored; only the data object is kept.
        /// </summary>
        public void SetStartValues(IDataObject startValues, int progress, PerformerRunMode mode) => InParameters = startValues;

        public void Start()
        {
            // Needs Init or SetStartValues first, with an ExampleDataObject. A null value or
            // another type throws here.
            string volume = ((ExampleDataObject)InParameters).Type;
            Progress = volume.Length;
            Completion = 100;
            Status = (PerformerStatus)1;
            OutParameters = new ExampleDataObject("deleted " + volume);
        }

        public void Resume() { }
        public void EnabledMode() => IsDisabled = false;
        public void DisabledMode() => IsDisabled = true;
        public void Destroy() { }
        public void AbortRequest() => AbortFlag = true;
        public void CancelRequest() => CancelFlag = true;
    }
}
