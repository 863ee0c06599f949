/*
 * Tests that plain .NET components are reached correctly through their COM wrapper classes. A
 * component is put behind a wrapper in one of three ways: Factory.CreateInstance with a ProgID or
 * class GUID, Wrap, or ComClient.Wrap. Client then gets a pointer for an IPMS interface and calls
 * the component through it, passing DataObject arguments as pointers. Each result comes back as an
 * IntPtr, which ComClient.PureBehind or TypeBehind turns back into the .NET object. The test
 * components write their inputs into the Type text of the DataObjects they return, so each
 * assertion can check exactly what crossed the COM boundary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Applications.Utilities;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Audit;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Performer;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Utilities;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSCFramework.Utilities;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.FSAppl.Controllers.ParameterFunctionProxy;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.SystemStateInfoHandler;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.SystemStateMachine.SMInterfaceImpl;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.SystemController.ProcessBroker;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Utilities;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Utilities.Brokering;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Viewing.Print.Document.Renderer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Audit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement;
using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;

namespace Zentevik.EvvaVex.Private.Applications.Utilities
{
    // The component that CPMSHostObjectBroker creates under COM activation.
    public class HostObjectBroker : Com2Dotnet.Tests.DataObjectFactory, IObjectBroker
    {
        /// <summary>
        /// Returns the info object it was given, so the test can check that the broker hands back
        /// the very object the client passed in.
        /// </summary>
        public object GetObject(IDataObject dataObjectInfo)
        {
            return dataObjectInfo;
        }
    }
}

namespace Zentevik.EvvaVex.Private.Services.FSF.Server.SystemStateMachine.SMInterfaceImpl
{
    // The singleton component that CPMSFSSystemStateMachine takes under COM activation.
    public class SystemStateMachine : IFSSystemStateMachine
    {
        /// <summary>
        /// Created once when the type is initialised and handed out by GetInstance. A command
        /// stored through one activation can therefore be read through another.
        /// </summary>
        private static readonly SystemStateMachine instance = new SystemStateMachine();
        /// <summary>
        /// Holds the last command given to ManageFieldServiceCommand and stays null until then.
        /// IsCommandAllowed reads its Type, so that call needs ManageFieldServiceCommand to have
        /// run first.
        /// </summary>
        private IDataObject state;

        public static SystemStateMachine GetInstance()
        {
            return instance;
        }

        public void ManageFieldServiceCommand(IDataObject fieldServiceCommand)
        {
            state = fieldServiceCommand;
        }

        /// <summary>
        /// Joins the two Types. With "calibrate" after "enter service mode", the result is
        /// "calibrate allowed after enter service mode".
        /// </summary>
        public IDataObject IsCommandAllowed(IDataObject fieldServiceCommand)
        {
            return new Com2Dotnet.Tests.DataObject(((Com2Dotnet.Tests.DataObject)fieldServiceCommand).Type + " allowed after " + ((Com2Dotnet.Tests.DataObject)state).Type);
        }
    }
}

namespace Zentevik.EvvaVex.Private.Connectivity.Utilities
{
    // The component that CPMSDICOMConverter creates and initialises under COM activation.
    public class DICOMConverter : Com2Dotnet.Tests.DataObjectFactory, IDICOMConverter
    {
        /// <summary>
        /// Set only by Init. The activation test checks that this holds a DataDictionary, which
        /// shows the COM class called Init while creating the component.
        /// </summary>
        public IDataDictionary Dictionary;

        public void Init(IDataDictionary dictionary)
        {
            Dictionary = dictionary;
        }

        public void Convert(IDataObject dataObject, IByteOutputStream outputStream)
        {
            // Writes the UTF-8 bytes of the Type and nothing else. "CT image" becomes 8 ASCII
            // bytes, which the test reads back as the same text from the sink.
            byte[] bytes = Encoding.UTF8.GetBytes(((Com2Dotnet.Tests.DataObject)dataObject).Type);
            outputStream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    /// <summary>
    /// Serves as the base class of several test components, so each of them also answers
    /// createDataObject. The Type of the result is the requested type string.
    /// </summary>
    public class DataObjectFactory : IDataObjectFactory
    {
        public IDataObject CreateDataObject(string type)
        {
            return new DataObject(type);
        }
    }

    public class DataControl : IDataControl
    {
        /// <summary>
        /// Keys on the Type string of the data-type object, not on the object itself. Two separate
        /// DataObjects both named "system state" therefore reach the same entry. A second SetData
        /// for a key replaces the first, and GetData for a key that was never set throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, IDataObject> values = new Dictionary<string, IDataObject>();

        public IDataObject GetData(IDataObject dataTypeInfo)
        {
            return values[((DataObject)dataTypeInfo).Type];
        }

        public virtual void SetData(IDataObject dataTypeInfo, IDataObject dataValue)
        {
            values[((DataObject)dataTypeInfo).Type] = dataValue;
        }
    }

    /// <summary>
    /// Fires FieldServiceStateChanged with the new value each time data is set.
    /// </summary>
    public class SystemStateInfo : DataControl, IFieldServiceStateChangedEvent
    {
        public event FieldServiceStateChangedEventHandler FieldServiceStateChanged;

        /// <summary>
        /// Lets a test confirm that removing the COM-side handler also removed the handler on this
        /// .NET event.
        /// </summary>
        public bool HasSubscribers => FieldServiceStateChanged != null;

        public override void SetData(IDataObject dataTypeInfo, IDataObject dataValue)
        {
            // The value is stored before subscribers are told, so a handler that calls GetData
            // already sees the new value.
            base.SetData(dataTypeInfo, dataValue);
            FieldServiceStateChanged?.Invoke(dataValue);
        }
    }

    /// <summary>
    /// Each of the nine calls reports one status string that contains its arguments. When nothing
    /// is subscribed, Report does nothing.
    /// </summary>
    public class ParameterFunctionProxy : IParameterFunctionProxy, IParameterFunctionProxyEvents
    {
        public event ParameterFunctionProxyEventHandler ParameterFunctionProxyStatusChangedEvent;

        public bool HasSubscribers => ParameterFunctionProxyStatusChangedEvent != null;

        private void Report(string status)
        {
            ParameterFunctionProxyStatusChangedEvent?.Invoke(new DataObject(status));
        }

        /// <summary>
        /// Joins the four arguments with spaces. For example, "psi", "fsc", "ps" and "session 1"
        /// give "Init psi fsc ps session 1".
        /// </summary>
        public void Init(string psiName, string fscName, string psName, string sessionId) => Report($"Init {psiName} {fscName} {psName} {sessionId}");
        public void LoadFromService(int eRole) => Report("LoadFromService " + eRole);
        public void StoreToService(int eRole) => Report("StoreToService " + eRole);
        public void LoadFromFile(string rsFileName) => Report("LoadFromFile " + rsFileName);
        public void StoreToFile(string rsFileName) => Report("StoreToFile " + rsFileName);
        public void ValidateInService() => Report("ValidateInService");
        public void Continue() => Report("Continue");
        public void Cancel() => Report("Cancel");
        public void Dispose() => Report("Dispose");
    }

    public class AuditTrail : DataObjectFactory, IAuditTrail, IGetDataDictionary
    {
        /// <summary>
        /// Records each audited object in the order Audit receives it.
        /// </summary>
        public readonly List<IDataObjectReadAccess> Audited = new List<IDataObjectReadAccess>();

        public IDataObjectReadAccess Context { get; set; }
        /// <summary>
        /// Auditing counts as enabled once any Context is set. The COM side reports this as 0
        /// before and 1 after.
        /// </summary>
        public bool IsAuditEnabled => Context != null;
        public IDataDictionary Dictionary { get; } = new DataDictionary();
        /// <summary>
        /// These three identifiers are built from the Context's Type. For example, "study 7" gives
        /// "version of study 7". They need a Context to have been set first.
        /// </summary>
        public string DataDictionaryIdVersion => "version of " + ((DataObject)Context).Type;
        public string DataDictionaryIdIssuer => "issuer of " + ((DataObject)Context).Type;
        public string DataDictionaryIdModality => "modality of " + ((DataObject)Context).Type;

        public void Audit(IDataObjectReadAccess dataObject)
        {
            Audited.Add(dataObject);
        }
    }

    public class ComponentControl : IComponentControl
    {
        /// <summary>
        /// Counts every call to the four lifecycle methods. GetComponentState returns this count,
        /// so it reads 4 after each method has run once.
        /// </summary>
        private int steps;

        public int GetComponentState() => steps;
        public IDataObject Initialize(IDataObject dataSet) => Step("initialized", dataSet);
        public IDataObject Activate(IDataObject dataSet) => Step("activated", dataSet);
        public IDataObject Deactivate(IDataObject dataSet) => Step("deactivated", dataSet);
        public IDataObject Shutdown(IDataObject dataSet) => Step("shut down", dataSet);

        /// <summary>
        /// Increments the count, then names the step and the data set. For example, "activated"
        /// with "SCP" gives "activated SCP".
        /// </summary>
        private IDataObject Step(string step, IDataObject dataSet)
        {
            steps++;
            return new DataObject(step + " " + ((DataObject)dataSet).Type);
        }
    }

    public class DICOMTagExtractor : IDICOMTagExtractor
    {
        // The "tags" are the positions of the bytes to pick from the stream.
        public IDataObject ExtractFromDICOM(Stream dicomStream, uint[] tags)
        {
            var bytes = new MemoryStream();
            // Copies the whole stream into memory first, so that tags can pick bytes in any order.
            // Each picked byte becomes the char with that code. Tags 0, 2 and 4 of "DICOM!" give
            // "DCM". A tag at or past the stream length throws.
            dicomStream.CopyTo(bytes);
            return new DataObject(new string(tags.Select(tag => (char)bytes.ToArray()[tag]).ToArray()));
        }
    }

    public class PIIMToDICOMTransform : DataObjectFactory, IPIIMToDICOMTransform
    {
        public IList Transform(IDataObject dataObject, IDataObject presentationStateToApply, PIIM2DICOMProcessingMode processingMode)
        {
            // Returns two items in a fixed order: the data object first, then the presentation
            // state. Each is followed by the numeric mode, so mode 1 gives "PIIM image in mode 1".
            return new List<IDataObject>
            {
                new DataObject(((DataObject)dataObject).Type + " in mode " + (int)processingMode),
                new DataObject(((DataObject)presentationStateToApply).Type + " in mode " + (int)processingMode),
            };
        }
    }

    public class PreviewProcessor : IPrintPreviewProcessor
    {
        /// <summary>
        /// Filled by Initialize. NumberOfPages and RenderPage need Initialize to have run first.
        /// </summary>
        private string[] pages;
        private string size;

        public int NumberOfPages => pages.Length;

        public void Initialize(int availableWidth, int availableHeight, IDataObject dataObject)
        {
            // Each space-separated word becomes one page. "cover body index" gives 3 pages, and
            // the size text becomes "600x800".
            pages = ((DataObject)dataObject).Type.Split(' ');
            size = availableWidth + "x" + availableHeight;
        }

        public IDataObject RenderPage(int pageNumber)
        {
            // Page numbers start at zero, so page 1 of "cover body index" is "body". A number
            // outside the pages throws.
            return new DataObject(pages[pageNumber] + " on " + size);
        }
    }

    public class ServicesTests
    {
        /// <summary>
        /// Matches the COM signature shared by the four lifecycle methods, so the test can call
        /// them from a single dictionary.
        /// </summary>
        private delegate void ComponentControlCall(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);

        /// <summary>
        /// These fields are not readonly because they are passed by ref to the COM methods, which
        /// C# does not allow for a readonly field outside a constructor.
        /// </summary>
        private static Guid dataObjectIid = ComUtils.IPMSDataObjectGuid;
        private static Guid streamIid = ComUtils.IPMSSequentialStreamGuid;

        private static object Wrap(Type comClass, object component)
        {
            // Creates the COM class through its default constructor, then puts the given component
            // behind it. This lets one COM class be tested with different components.
            var wrapper = (ComBaseWrapper)Activator.CreateInstance(comClass);
            wrapper.PureDotnetObject = component;
            return wrapper;
        }

        private static T Client<T>(object comObject)
        {
            // Gets a pointer for interface T on the object and calls through that pointer. This
            // makes each call go through the COM interface rather than straight to the .NET
            // object.
            return ComClient.Use<T>(ComClient.PointerTo<T>(comObject));
        }

        private static string TypeBehind(IntPtr dataObject)
        {
            // Finds the DataObject behind a result pointer and returns its Type. The cast throws
            // if some other object is behind the pointer.
            return ((DataObject)ComClient.PureBehind(dataObject)).Type;
        }

        [Theory]
        [InlineData("CPMSProcessBroker.EVM")]
        [InlineData("CPMSHostObjectBroker")]
        public void AnObjectBrokerGivesTheComponentsObjectAsTheRequestedInterface(string progId)
        {
            var info = new DataObject("object info");
            // The same IID names both the argument's interface and the interface asked for in the
            // result.
            Client<IPMSObjectBroker>(Factory.CreateInstance(progId)).getObject(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(info), ref dataObjectIid, out IntPtr found);
            Assert.Same(info, ComClient.PureBehind(found));
        }

        [Theory]
        [InlineData(typeof(CPMSHostObjectBroker), typeof(Private.Applications.Utilities.HostObjectBroker))]
        [InlineData(typeof(CPMSAuditTrail), typeof(AuditTrail))]
        [InlineData(typeof(CPMSDICOMConverter), typeof(Private.Connectivity.Utilities.DICOMConverter))]
        [InlineData(typeof(CPMSPIIMToDICOMTransform), typeof(PIIMToDICOMTransform))]
        public void ADataObjectFactoryGivesTheComponentsDataObjectOfTheType(Type comClass, Type component)
        {
            // Each row pairs a COM class with a component that derives from DataObjectFactory. The
            // DataObject created inside the component must come out with the requested type.
            Client<IPMSDataObjectFactory>(Wrap(comClass, Activator.CreateInstance(component))).createDataObject("PIIM image", ref dataObjectIid, out IntPtr dataObject);
            Assert.Equal("PIIM image", TypeBehind(dataObject));
        }

        [Fact]
        public void TheComponentFactoryGivesTheComponentThatTheSettingsNameForALocator()
        {
            Guid dictionaryIid = ComUtils.IPMSDataDictionaryGuid;
            // The name given here is a locator, not a ProgID. The factory resolves it to a
            // DataDictionary component.
            Client<IPMSComponentFactory>(Factory.CreateInstance("CPMSComponentFactory.EVM")).CreateInstance("CLB:PIIMDICOMDictionary", ref dictionaryIid, out IntPtr dictionary);
            Assert.IsType<DataDictionary>(ComClient.PureBehind(dictionary));
        }

        [Fact]
        public void TheComponentFactoryActivatesComClassesAndRefusesComponentsTheSettingsDoNotName()
        {
            var factory = Client<IPMSComponentFactory>(Factory.CreateInstance("CPMSComponentFactory.EVM"));
            Guid brokerIid = typeof(IPMSObjectBroker).GUID;
            factory.CreateInstance("CPMSProcessBroker.EVM", ref brokerIid, out IntPtr broker);
            // A ProgID given to the component factory yields the same object that direct
            // activation of that ProgID gives.
            Assert.Same(Factory.CreateInstance("CPMSProcessBroker.EVM"), Marshal.GetObjectForIUnknown(broker));
            var error = Assert.Throws<COMException>(() => factory.CreateInstance("CLB:NoSuchComponent", ref brokerIid, out broker));
            // A name the factory cannot resolve fails with HRESULT E_INVALIDARG.
            Assert.Equal(unchecked((int)0x80070057), error.ErrorCode);
        }

        [Fact]
        public void TheSystemStateMachineIsOneInstanceThatManagesCommandsAndSaysWhichAreAllowed()
        {
            object stateMachine = Factory.CreateInstance("CPMSFSSystemStateMachine.EVM");
            // Activating by the class GUID string gives back the same singleton that the ProgID
            // gave.
            Assert.Same(stateMachine, Factory.CreateInstance("{19088ACA-C89E-4253-BEE1-05451B5718A1}"));
            var client = Client<IPMSFSSystemStateMachine>(stateMachine);
            // This must come before IsCommandAllowed, which reads the stored command.
            client.ManageFieldServiceCommand(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("enter service mode")));
            client.IsCommandAllowed(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("calibrate")), ref dataObjectIid, out IntPtr allowed);
            Assert.Equal("calibrate allowed after enter service mode", TypeBehind(allowed));
        }

        [Theory]
        [InlineData(typeof(CPMSSystemStateInfoHandler))]
        [InlineData(typeof(CPMSDataControl))]
        public void DataControlGetsTheDataThatItSetForTheDataType(Type comClass)
        {
            // Both COM classes are tested over the same plain DataControl component.
            var client = Client<IPMSDataControl>(Wrap(comClass, new DataControl()));
            var value = new DataObject("service mode");
            client.SetData(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("system state")), ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(value));
            // A new key object with the same Type finds the value, because DataControl keys on the
            // Type string.
            client.GetData(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("system state")), ref dataObjectIid, out IntPtr data);
            Assert.Same(value, ComClient.PureBehind(data));
        }

        [Fact]
        public void TheFieldServiceStateReachesTheSubscriberOfOnFieldServiceStateChanged()
        {
            var component = new SystemStateInfo();
            var handler = ComClient.Wrap<CPMSSystemStateInfoHandler>(component);
            var state = new DataObject("service mode");
            object received = null;
            // Keeps the .NET object behind the event's pointer, so the test can compare it by
            // identity with the value that was set.
            COMFieldServiceStateChangedEventHandler subscriber = pointer => received = ComClient.PureBehind(pointer);
            handler.OnFieldServiceStateChanged += subscriber;
            Client<IPMSDataControl>(handler).SetData(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("system state")), ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(state));
            // Unsubscribes before the checks. HasSubscribers then shows whether removing the COM
            // handler also removed the component's handler.
            handler.OnFieldServiceStateChanged -= subscriber;
            Assert.Same(state, received);
            Assert.False(component.HasSubscribers);
        }

        [Fact]
        public void TheNineParameterFunctionProxyCallsReachTheComponentWhichReportsThemThroughOnParameterFunctionProxyChanged()
        {
            var component = new ParameterFunctionProxy();
            var proxy = ComClient.Wrap<CPMSParameterFunctionProxyFSFDotNet>(component);
            var reported = new List<string>();
            COMParameterFunctionProxyEventHandler subscriber = pointer => reported.Add(TypeBehind(pointer));
            proxy.OnParameterFunctionProxyChanged += subscriber;
            var client = Client<IPMSParameterFunctionProxy>(proxy);
            client.Init("psi", "fsc", "ps", "session 1");
            client.LoadFromService(1);
            client.StoreToService(2);
            client.LoadFromFile("in.xml");
            client.StoreToFile("out.xml");
            client.ValidateInService();
            client.Continue();
            client.Cancel();
            client.Dispose();
            proxy.OnParameterFunctionProxyChanged -= subscriber;
            // The reports must arrive in call order, each one carrying its arguments.
            Assert.Equal(new[] { "Init psi fsc ps session 1", "LoadFromService 1", "StoreToService 2", "LoadFromFile in.xml", "StoreToFile out.xml", "ValidateInService", "Continue", "Cancel", "Dispose" }, reported);
            Assert.False(component.HasSubscribers);
        }

        [Fact]
        public void TheAuditTrailIsEnabledByItsContextAndAuditsTheClientsDataObjects()
        {
            var component = new AuditTrail();
            var auditTrail = ComClient.Wrap<CPMSAuditTrail>(component);
            var client = Client<IPMSAuditTrail>(auditTrail);
            Guid readAccessIid = ComUtils.IPMSDataObjectReadAccessGuid, dictionaryIid = ComUtils.IPMSDataDictionaryGuid;
            var context = new DataObject("study 7");
            // Asked before setContext, so the result is 0. After setContext it becomes 1.
            client.isAuditEnabled(out int enabledBefore);
            client.setContext(ref readAccessIid, ComClient.PointerTo<IPMSDataObjectReadAccess>(context));
            client.isAuditEnabled(out int enabledAfter);
            client.getContext(ref readAccessIid, out IntPtr contextBack);
            client.audit(ref readAccessIid, ComClient.PointerTo<IPMSDataObjectReadAccess>(new DataObject("image 3")));
            var dictionaryClient = Client<IPMSGetDataDictionary>(auditTrail);
            dictionaryClient.getDictionary(ref dictionaryIid, out IntPtr dictionary);
            // Runs after setContext, because the component builds these strings from the Context's
            // Type.
            dictionaryClient.getDataDictionaryId(out string version, out string issuer, out string modality);
            Assert.Equal(new[] { 0, 1 }, new[] { enabledBefore, enabledAfter });
            Assert.Same(context, ComClient.PureBehind(contextBack));
            Assert.Equal("image 3", ((DataObject)Assert.Single(component.Audited)).Type);
            Assert.Same(component.Dictionary, ComClient.PureBehind(dictionary));
            Assert.Equal(new[] { "version of study 7", "issuer of study 7", "modality of study 7" }, new[] { version, issuer, modality });
        }

        [Fact]
        public void TheDICOMSCPServiceIsControlledThroughItsComponent()
        {
            var client = Client<IPMSComponentControl>(ComClient.Wrap<CPMSDICOMSCPService>(new ComponentControl()));
            // Each key is the word that the matching call puts at the start of its result. Each
            // result is checked against its own key, so the test does not depend on enumeration
            // order.
            var calls = new Dictionary<string, ComponentControlCall>
            {
                ["initialized"] = client.initialize, ["activated"] = client.activate, ["deactivated"] = client.deactivate, ["shut down"] = client.shutdown,
            };
            foreach (var call in calls)
            {
                call.Value(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("SCP")), ref dataObjectIid, out IntPtr result);
                Assert.Equal(call.Key + " SCP", TypeBehind(result));
            }
            client.getComponentState(out int state);
            // Four calls were made, one per lifecycle method, so the counter reads 4.
            Assert.Equal(4, state);
        }

        [Fact]
        public void TheActivatedDICOMConverterWritesTheDataObjectIntoTheClientsStream()
        {
            var converter = Assert.IsType<CPMSDICOMConverter>(Factory.CreateInstance("CPMSDICOMConverter.EVM"));
            // Starts empty, so afterwards it holds only what convert wrote.
            var sink = new DataAccessComponents.ByteStream("");
            Client<IPMSDICOMConverter>(converter).convert(ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("CT image")), ref streamIid, ComClient.PointerTo<IPMSSequentialStream>(sink));
            Assert.Equal("CT image", sink.Text);
            // Shows that activation by ProgID passed a DataDictionary to the component's Init.
            Assert.IsType<DataDictionary>(((Private.Connectivity.Utilities.DICOMConverter)converter.PureDotnetObject).Dictionary);
        }

        [Fact]
        public void TheTagExtractorReadsTheTagsFromTheClientsStream()
        {
            uint[] tags = { 0, 2, 4 };
            IntPtr stream = ComClient.PointerTo<IPMSSequentialStream>(new MemoryStream(Encoding.ASCII.GetBytes("DICOM!")));
            // The count of tags is passed along with the array. Tags 0, 2 and 4 select "D", "C"
            // and "M".
            Client<IPMSDICOMTagExtractor>(ComClient.Wrap<CPMSDICOMTagExtractor>(new DICOMTagExtractor())).extractFromDICOM(ref streamIid, stream, tags.Length, tags, ref dataObjectIid, out IntPtr extracted);
            Assert.Equal("DCM", TypeBehind(extracted));
        }

        [Fact]
        public void ThePIIMToDICOMTransformGivesTheComponentsListAsAnOrderedCollection()
        {
            Guid collectionIid = ComUtils.IPMSOrderedCollectionGuid;
            Client<IPMSPIIMToDICOMTransform>(ComClient.Wrap<CPMSPIIMToDICOMTransform>(new PIIMToDICOMTransform())).transform(ref dataObjectIid,
                ComClient.PointerTo<IPMSDataObject>(new DataObject("PIIM image")), ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("presentation")),
                (PMSPIIM2DICOMProcessingMode)1, ref collectionIid, out IntPtr collection);
            // The component's list comes back inside a CPMSOrderedCollection wrapper, while the
            // list itself stays behind it in the same order.
            Assert.IsType<CPMSOrderedCollection>(Marshal.GetObjectForIUnknown(collection));
            var dicomObjects = Assert.IsAssignableFrom<IList>(ComClient.PureBehind(collection));
            Assert.Equal(new[] { "PIIM image in mode 1", "presentation in mode 1" }, dicomObjects.Cast<DataObject>().Select(dicomObject => dicomObject.Type));
        }

        [Fact]
        public void ThePrintPreviewProcessorRendersThePagesOfTheDataObject()
        {
            var client = Client<IPMSPrintPreviewProcessor>(ComClient.Wrap<CPMSPrintPreviewProcessor>(new PreviewProcessor()));
            // Width 600 and height 800 produce the size text "600x800".
            client.initialize(600, 800, ref dataObjectIid, ComClient.PointerTo<IPMSDataObject>(new DataObject("cover body index")));
            client.getNumberOfPages(out int pages);
            // Page 1 is the second word, because pages start at zero.
            client.renderPage(1, ref dataObjectIid, out IntPtr page);
            Assert.Equal(3, pages);
            Assert.Equal("body on 600x800", TypeBehind(page));
        }

        [Fact]
        public void AComponentWithoutTheInterfaceOfTheCallGivesE_FAIL()
        {
            // DataControl does not implement IComponentControl, so the call through the wrapper
            // fails with HRESULT E_FAIL.
            var client = Client<IPMSComponentControl>(ComClient.Wrap<CPMSDICOMSCPService>(new DataControl()));
            Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COMException>(() => client.getComponentState(out int state)).ErrorCode);
        }
    }
}
