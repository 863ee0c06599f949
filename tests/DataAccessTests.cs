/*
 * Drives the data access COM wrapper classes the way a COM client would and checks that each call
 * reaches a plain .NET component unchanged. Each test wraps a component declared here, gets a real
 * COM interface pointer through ComClient and calls it. It then reads the component's recorded
 * fields or the object behind a returned pointer. Components build every answer from their inputs,
 * such as the repository id, so an assertion shows which component answered and with what
 * arguments. The last class writes values under a machine-wide registry key through which pure
 * .NET classes find COM components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using Xunit;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.CentralDicomQuery.Proxy.Repository;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Dicom.Piim;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.MultiFormat;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.InformationModels;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Repository;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Streamer;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Database.Generic.Repository;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.Config;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.ConfigDataBase;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.ServiceToolkit.Logging;
using Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using static Zentevik.EvvaVex.Com2Dotnet.Tests.DataAccessComponents;

namespace Zentevik.EvvaVex.Private.Services.Config
{
    // The component that CPMSConfigDataRepository and CPMSSingletonConfigDataRepository create under COM activation.
    public class ConfigDataRepository : Com2Dotnet.Tests.DataAccessComponents.Repository
    {
        /// <summary>
        /// The id "config" carries into every derived answer, such as the connection text
        /// "repository config", which shows that this class was the one activated.
        /// </summary>
        public ConfigDataRepository() : base("config")
        {
        }
    }
}

namespace Zentevik.EvvaVex.Private.Services.ConfigDataBase
{
    // The component that CPMSFlexibleConfigDataRepository and CPMSSingletonFlexibleConfigDataRepository create under COM activation.
    public class ConfigDataRepository : Com2Dotnet.Tests.DataAccessComponents.Repository
    {
        /// <summary>
        /// Its id differs from the other ConfigDataRepository, so the singleton test can tell from
        /// the connection text which of the two was created.
        /// </summary>
        public ConfigDataRepository() : base("flexible config")
        {
        }
    }
}

namespace Zentevik.EvvaVex.Private.Services.FileLogRepository
{
    // The logging component that CPMSLoggingRepository creates under COM activation: it records the calls it gets.
    public class FileLogRepository : Com2Dotnet.Tests.DataAccessComponents.LogRecorder
    {
        /// <summary>
        /// Set by each construction and never cleared, so it refers to the most recently created
        /// instance. The logging tests read the recorded calls from it because activation through
        /// COM gives them no other reference to the object.
        /// </summary>
        public static FileLogRepository Latest;

        public FileLogRepository()
        {
            Latest = this;
        }
    }
}

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    // The tests' own data access components: each answer is computed from what the client handed in.
    public static class DataAccessComponents
    {
        public class Connection : IDataRepositoryConnection
        {
            /// <summary>
            /// Names the kind of connection and the id it came from, such as "sink MOD-7"; it is
            /// the only way a test can tell which connect method was reached.
            /// </summary>
            public string Of;
        }

        /// <summary>
        /// Implements every interface a repository wrapper may forward to, so one object can sit
        /// behind all thirteen wrapper classes. The tests choose which interfaces to call from what
        /// each wrapper class declares.
        /// </summary>
        public class Repository : IDataRepository, IDataSource, IDataSink, IGetVolumeLabel, IVerifyUsability, IComponentConfig, IGetDataDictionary,
            IDataObjectFactory, IDataAttributeFactory, IDataAttributeValueFactory
        {
            /// <summary>
            /// Every answer is built from this id; with "MOD-7", both the version and the usability
            /// status code are 5, its length.
            /// </summary>
            public readonly string Id;
            /// <summary>
            /// Keeps the object passed to Init, so a test can check with Assert.Same that the very
            /// object crossed the wrapper.
            /// </summary>
            public IDataObject Initialization;

            public Repository(string id)
            {
                Id = id;
            }

            public IDataRepositoryConnection ConnectToRepository() => new Connection { Of = "repository " + Id };
            public IDataRepositoryConnection ConnectToSource() => new Connection { Of = "source " + Id };
            public IDataRepositoryConnection ConnectToSink() => new Connection { Of = "sink " + Id };
            public void Init(IDataObject initializationData) => Initialization = initializationData;
            public string VolumeLabel => "volume " + Id;
            /// <summary>
            /// Implemented explicitly, so Name is reachable only through IComponentConfig, which is
            /// how the wrapper calls it.
            /// </summary>
            string IComponentConfig.Name => "component " + Id;
            public ulong Version => (ulong)Id.Length;
            public IDataObject GetDetails(IDataObject details) => new DataObject("details of " + ((DataObject)details).Type + " in " + Id);
            public string DataDictionaryIdVersion => "version of " + Id;
            public string DataDictionaryIdIssuer => "issuer of " + Id;
            public string DataDictionaryIdModality => "modality of " + Id;
            /// <summary>
            /// A new dictionary on each read, so tests can compare its File but not its identity.
            /// </summary>
            public IDataDictionary Dictionary => new DataDictionary { File = Id + ".dic" };
            public IDataObject CreateDataObject(string type) => new DataObject(type + " of " + Id);

            /// <summary>
            /// Always reports usable; through COM the true arrives as 1, so with id "MOD-7" a
            /// client sees (1, 5, "MOD-7 is usable").
            /// </summary>
            public bool VerifyUsability(out uint statusCode, out string statusText)
            {
                statusCode = (uint)Id.Length;
                statusText = Id + " is usable";
                return true;
            }

            public IDataAttribute CreateDataAttribute(uint tag, int dorlelioRepresentation, int dicomRepresentation, string type)
            {
                return new DataAttribute { Tag = tag, DorlelioRepresentation = dorlelioRepresentation, DicomRepresentation = dicomRepresentation, Type = type };
            }

            public IDataAttributeValue CreateDataAttributeValue(int dorlelioRepresentation, uint tag, string type)
            {
                return new DataAttribute { Tag = tag, DorlelioRepresentation = dorlelioRepresentation, Type = type };
            }
        }

        public class RepositoryFactory : IDataRepositoryFactory, IDataSinkFactory, IDataSourceFactory
        {
            /// <summary>
            /// All three methods create the same Repository class with the given name as id. The
            /// connection text shows which factory method and name were used:
            /// createDataSink("printer") followed by connectToSink gives "sink printer".
            /// </summary>
            public IDataRepository CreateDataRepository(string ident) => new Repository(ident);
            public IDataSink CreateDataSink(string ident) => new Repository(ident);
            public IDataSource CreateDataSource(string ident) => new Repository(ident);
        }

        public class DictionaryFactory : IDataDictionaryFactory
        {
            public IDataDictionary CreateDataDictionary(string directoryName, string fileName) => new DataDictionary { Directory = directoryName, File = fileName };

            /// <summary>
            /// The dictionary handed in is kept in Extended as it arrives, which lets a test check
            /// that a pointer passed through COM came back as the very same .NET object.
            /// </summary>
            public IDataDictionary CreateExtendedDataDictionary(IDataDictionary dataDictionary, string directoryName, string fileName)
            {
                return new DataDictionary { Directory = directoryName, File = fileName, Extended = dataDictionary };
            }
        }

        // Reads a data object whose type is the text of the stream.
        public class XmlToDataObject : IDataObjectInputStream, IDataObjectInputStreamCtl, IDataObjectFactory
        {
            /// <summary>
            /// The stream the component last received, so a test can see whether the framework
            /// passed the client's own Stream or a converter around it.
            /// </summary>
            public Stream LastStream;
            public IDataObjectFactory DataObjectFactory { get; set; }
            public IDataDictionary Dictionary { get; set; }
            public IDataObject ReadDataObject(Stream stream) => Read(stream, "data ");
            public IHierarchicalDataObject ReadHierarchicalDataObject(Stream stream) => Read(stream, "hierarchy ");
            public IPersistentDataObject ReadPersistentDataObject(Stream stream) => Read(stream, "persistent ");
            /// <summary>
            /// Prefixes "read ", so a test can tell this factory's answers from the repository's,
            /// which end in " of " and the id.
            /// </summary>
            public IDataObject CreateDataObject(string type) => new DataObject("read " + type);

            private DataObject Read(Stream stream, string kind)
            {
                LastStream = stream;
                // Reads the rest of the stream as UTF-8, the StreamReader default, so an empty
                // stream gives the kind alone, such as "data ".
                return new DataObject(kind + new StreamReader(stream).ReadToEnd());
            }
        }

        // Writes the type of a data object to the stream.
        public class DataObjectToXml : IDataObjectOutputStream, IDataObjectOutputStreamCtl, IDataObjectOutputStreamSettings, IStreamSettings
        {
            /// <summary>
            /// Records the stream last written to, as the reader does, so a test can see whether a
            /// converter was put in between.
            /// </summary>
            public Stream LastStream;
            public bool IsWritingDICOMRepresentation { get; set; }
            public bool IsWritingAttributeNames { get; set; }
            public bool IsUsingHexForBulk { get; set; }
            public IDataDictionary Dictionary { get; set; }
            /// <summary>
            /// The COM calls setWriteDORLELIORepresentation and isWritingDORLELIORepresentation
            /// land on this property, as the writer test shows.
            /// </summary>
            public bool IsWritingRepresentation { get; set; }
            public bool IsWritingTagNumber { get; set; }
            public string LowestObjectType { get; set; }
            /// <summary>
            /// On the COM side this flag is set through setStreamIPMSBulkData.
            /// </summary>
            public bool IsStreamingIBulkData { get; set; }
            public void WriteDataObject(Stream stream, IDataObject dataObject) => Write(stream, "<data>", dataObject);
            public void WriteHierarchicalDataObject(Stream stream, IHierarchicalDataObject dataObject) => Write(stream, "<hierarchy>", dataObject);
            public void WritePersistentDataObject(Stream stream, IPersistentDataObject dataObject) => Write(stream, "<persistent>", dataObject);

            private void Write(Stream stream, string element, object dataObject)
            {
                LastStream = stream;
                // Writes the element and the type as UTF-8 with no closing tag or separator, so
                // two writes to one stream run together, as in "<data>study<hierarchy>series". The
                // cast requires a DataObject.
                byte[] bytes = Encoding.UTF8.GetBytes(element + ((DataObject)dataObject).Type);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        // A streamer whose reading and writing are not implemented yet.
        public class UnfinishedStreamer : IDataObjectInputStream, IDataObjectOutputStream
        {
            public IDataObject ReadDataObject(Stream stream) => throw new NotImplementedException();
            public IHierarchicalDataObject ReadHierarchicalDataObject(Stream stream) => throw new NotImplementedException();
            public IPersistentDataObject ReadPersistentDataObject(Stream stream) => throw new NotImplementedException();
            public void WriteDataObject(Stream stream, IDataObject dataObject) => throw new NotImplementedException();
            public void WriteHierarchicalDataObject(Stream stream, IHierarchicalDataObject dataObject) => throw new NotImplementedException();
            public void WritePersistentDataObject(Stream stream, IPersistentDataObject dataObject) => throw new NotImplementedException();
        }

        // The client's own byte stream: not a Stream, so the streamers put it into the converters.
        public class ByteStream : IByteInputStream, IByteOutputStream
        {
            /// <summary>
            /// The single buffer behind both reading and writing, and therefore a single position
            /// for both.
            /// </summary>
            public readonly MemoryStream Bytes = new MemoryStream();

            public ByteStream(string text)
            {
                Bytes.Write(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                // Rewinds after filling, because Read starts at Position; without this the first
                // Read would return 0, as at end of stream.
                Bytes.Position = 0;
            }

            /// <summary>
            /// Decodes the whole buffer regardless of Position, so it shows everything written so
            /// far.
            /// </summary>
            public string Text => Encoding.UTF8.GetString(Bytes.ToArray());
            public int Read(byte[] buffer, int offset, int count) => Bytes.Read(buffer, offset, count);
            /// <summary>
            /// Shares the position with Read. A stream built with text is overwritten from its
            /// start, so the writer test builds it empty.
            /// </summary>
            public void Write(byte[] buffer, int offset, int count) => Bytes.Write(buffer, offset, count);
        }

        /// <summary>
        /// All twelve methods record entries in one format, so a test can tell them apart only by
        /// the method name at the start of each entry.
        /// </summary>
        public class LogRecorder : ILogging
        {
            public readonly List<string> Calls = new List<string>();

            public void LogStatistics(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogTestSuccess(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogTestError(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogSuccess(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogCancelled(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogFailed(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogWarning(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogUserRecoverableError(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogNonRecoverableError(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogFatalError(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogInfoAlways(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);
            public void LogInfo(int originator, int eventId, string threadName, string description) => Record(originator, eventId, threadName, description);

            private void Record(int originator, int eventId, string threadName, string description, [CallerMemberName] string method = null)
            {
                // CallerMemberName fills method with the name of the Log method that called
                // Record. Each entry then reads like "LogWarning 7 42 worker disk full", and a
                // test can see which method was reached.
                Calls.Add(method + " " + originator + " " + eventId + " " + threadName + " " + description);
            }
        }
    }

    public class DataAccessTests
    {
        /// <summary>
        /// Compared with COMException.ErrorCode when a wrapped call cannot find the interface it
        /// forwards to.
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Init and Connect match the shape of the init and connect methods on the COM repository,
        /// source and sink interfaces, so InitAndConnect can take any pair of them as method
        /// groups.
        /// </summary>
        private delegate void Init(ref Guid riid, IntPtr pIDataObject);

        private delegate void Connect(ref Guid riid, out IntPtr ppIDataRepositoryConnection);

        /// <summary>
        /// The thirteen repository wrapper classes. Each is checked for the base repository calls
        /// and for every interface in Parts that it implements.
        /// </summary>
        private static readonly Type[] RepositoryClasses =
        {
            typeof(CPMSDataRepositoryACRNEMAMOD), typeof(CPMSDataRepositoryDICOMFile), typeof(CPMSDataRepositoryDICOMMOD),
            typeof(CPMSDataRepositoryDICOMNetwork), typeof(CPMSDataRepositoryDICOMWorklist), typeof(CPMSProxyDataRepositoryDICOMNetwork),
            typeof(CPMSDbFlexibleDataRepositoryDB), typeof(CPMSDbModalityDataRepositoryDB), typeof(CPMSMultiFormatSink),
            typeof(CPMSConfigDataRepository), typeof(CPMSFlexibleConfigDataRepository),
            typeof(CPMSSingletonConfigDataRepository), typeof(CPMSSingletonFlexibleConfigDataRepository),
        };

        // What a client does with each interface that only some of the repositories declare.
        private static readonly Dictionary<Type, Action<object, Repository>> Parts = new Dictionary<Type, Action<object, Repository>>
        {
            [typeof(IPMSDataSource)] = (wrapper, component) =>
                InitAndConnect(Client<IPMSDataSource>(wrapper).init, Client<IPMSDataSource>(wrapper).connectToSource, component, "source MOD-7"),
            [typeof(IPMSDataSink)] = (wrapper, component) =>
                InitAndConnect(Client<IPMSDataSink>(wrapper).init, Client<IPMSDataSink>(wrapper).connectToSink, component, "sink MOD-7"),
            [typeof(IPMSGetVolumeLabel)] = (wrapper, component) =>
            {
                // The label is "volume " followed by the component id that every Parts check is
                // given.
                Client<IPMSGetVolumeLabel>(wrapper).getVolumeLabel(out string label);
                Assert.Equal("volume MOD-7", label);
            },
            [typeof(IPMSVerifyUsability)] = (wrapper, component) =>
            {
                Client<IPMSVerifyUsability>(wrapper).verifyUsability(out int usable, out int statusCode, out string statusText);
                // VerifyUsability's true arrives as 1, and the status code is the length of
                // "MOD-7", which is 5.
                Assert.Equal((1, 5, "MOD-7 is usable"), (usable, statusCode, statusText));
            },
            [typeof(IPMSComponentConfig)] = (wrapper, component) =>
            {
                Client<IPMSComponentConfig>(wrapper).getName(out string name);
                Client<IPMSComponentConfig>(wrapper).getVersion(out ulong version);
                // The version is also the id length, 5, widened to ulong.
                Assert.Equal(("component MOD-7", 5UL), (name, version));
            },
            [typeof(IPMSComponentConfigEx)] = (wrapper, component) =>
            {
                Guid dataObject = ComClient.Iid<IPMSDataObject>();
                // The data object IID is passed both for the argument and for the result. The
                // object behind the result pointer must be the component's answer for "disk".
                Client<IPMSComponentConfigEx>(wrapper).getDetails(ref dataObject, ComClient.PointerTo<IPMSDataObject>(new DataObject("disk")), ref dataObject, out IntPtr details);
                Assert.Equal("details of disk in MOD-7", ((DataObject)ComClient.PureBehind(details)).Type);
            },
            [typeof(IPMSDataObjectFactory)] = (wrapper, component) =>
            {
                Guid dataObject = ComClient.Iid<IPMSDataObject>();
                // The repository appends " of " and its id to the type, so "patient" comes back as
                // "patient of MOD-7".
                Client<IPMSDataObjectFactory>(wrapper).createDataObject("patient", ref dataObject, out IntPtr created);
                Assert.Equal("patient of MOD-7", ((DataObject)ComClient.PureBehind(created)).Type);
            },
            [typeof(IPMSDataAttributeFactory)] = (wrapper, component) =>
            {
                Guid attribute = ComClient.Iid<IPMSDataAttribute>();
                // The tag's top bit is set, so it fits the COM int only by unchecked conversion.
                // The assertion expects the same bits back as a uint, which shows the wrapper
                // keeps the bit pattern rather than the sign.
                Client<IPMSDataAttributeFactory>(wrapper).createDataAttribute(unchecked((int)0xFFFEE000), 3, 4, "PN", ref attribute, out IntPtr created);
                var pure = (DataAttribute)ComClient.PureBehind(created);
                Assert.Equal((0xFFFEE000u, 3, 4, "PN"), (pure.Tag, pure.DorlelioRepresentation, pure.DicomRepresentation, pure.Type));
            },
            [typeof(IPMSDataAttributeValueFactory)] = (wrapper, component) =>
            {
                Guid value = ComClient.Iid<IPMSDataAttributeValue>();
                // The value factory takes the representation before the tag, the reverse of the
                // attribute factory, and the component must receive them in that order.
                Client<IPMSDataAttributeValueFactory>(wrapper).createDataAttributeValue(5, unchecked((int)0xFFFEE00D), "LO", ref value, out IntPtr created);
                var pure = (DataAttribute)ComClient.PureBehind(created);
                Assert.Equal((0xFFFEE00Du, 5, "LO"), (pure.Tag, pure.DorlelioRepresentation, pure.Type));
            },
        };

        public static IEnumerable<object[]> Repositories => RepositoryClasses.Select(type => new object[] { type });

        /// <summary>
        /// Pairs each wrapper class with each Parts interface it implements, so a class is asked
        /// only for interfaces it declares. IsAssignableFrom is checked on the wrapper class, not
        /// on the component.
        /// </summary>
        public static IEnumerable<object[]> RepositoryParts =>
            from type in RepositoryClasses from part in Parts.Keys where part.IsAssignableFrom(type) select new object[] { type, part };

        [Theory]
        [MemberData(nameof(Repositories))]
        public void ARepositoryIsInitialisedConnectedAndGivesItsDictionary(Type repositoryClass)
        {
            var component = new Repository("MOD-7");
            // Every wrapper class gets the same kind of Repository component, so all of them must
            // forward to the same .NET interfaces.
            object wrapper = WrapIn(repositoryClass, component);
            var repository = Client<IPMSDataRepository>(wrapper);
            InitAndConnect(repository.init, repository.connectToRepository, component, "repository MOD-7");
            Guid dictionary = ComClient.Iid<IPMSDataDictionary>();
            // Repository.Dictionary builds a new dictionary on each call, so only its File,
            // "MOD-7.dic", can be compared.
            Client<IPMSGetDataDictionary>(wrapper).getDictionary(ref dictionary, out IntPtr pointer);
            Assert.Equal("MOD-7.dic", ((DataDictionary)ComClient.PureBehind(pointer)).File);
            Client<IPMSGetDataDictionary>(wrapper).getDataDictionaryId(out string version, out string issuer, out string modality);
            Assert.Equal(("version of MOD-7", "issuer of MOD-7", "modality of MOD-7"), (version, issuer, modality));
        }

        [Theory]
        [MemberData(nameof(RepositoryParts))]
        public void EachFurtherInterfaceOfARepositoryReachesTheComponent(Type repositoryClass, Type comInterface)
        {
            var component = new Repository("MOD-7");
            // The component is passed on because the source and sink checks assert what Init
            // stored in it.
            Parts[comInterface](WrapIn(repositoryClass, component), component);
        }

        [Fact]
        public void AComponentWithoutTheCalledInterfaceGivesE_FAIL()
        {
            // A DataObject implements none of the repository interfaces, so the wrapper finds
            // nothing to forward the calls to.
            var wrapper = ComClient.Wrap<CPMSDataRepositoryDICOMNetwork>(new DataObject("not a repository"));
            var withoutLabel = Assert.Throws<COMException>(() => Client<IPMSGetVolumeLabel>(wrapper).getVolumeLabel(out _));
            var withoutConfig = Assert.Throws<COMException>(() => Client<IPMSComponentConfig>(wrapper).getName(out _));
            // Both calls must fail with E_FAIL, and the config call's message must name the
            // component's .NET type.
            Assert.Equal((E_FAIL, E_FAIL), (withoutLabel.ErrorCode, withoutConfig.ErrorCode));
            Assert.Contains(typeof(DataObject).FullName, withoutConfig.Message);
        }

        [Theory]
        [InlineData("CPMSSingletonConfigDataRepository.EVM", "{6E2EB1F0-0194-11D5-90F1-00C04F430E7C}", typeof(Private.Services.Config.ConfigDataRepository))]
        [InlineData("CPMSSingletonFlexibleConfigDataRepository.EVM", "{81C3DADF-5F8C-493f-B1B9-AC619228E68D}", typeof(Private.Services.ConfigDataBase.ConfigDataRepository))]
        public void TwoActivationsOfAConfigurationSingletonShareOneInstanceAndItsComponent(string progId, string clsid, Type component)
        {
            // Activation through the name string and through the braced class id string must
            // return one and the same wrapper object.
            object first = Factory.CreateInstance(progId);
            object second = Factory.CreateInstance(clsid);
            Assert.Same(first, second);
            // The component must be the class from the matching namespace above, created by
            // activation rather than handed in.
            Assert.IsType(component, ((ComBaseWrapper)first).PureDotnetObject);
            Guid connection = ComClient.Iid<IPMSDataRepositoryConnection>();
            Client<IPMSDataRepository>(second).connectToRepository(ref connection, out IntPtr pointer);
            // The connection is made through the second reference but must name the id of the
            // component seen through the first, as in "repository config", so both share one
            // component.
            Assert.Equal("repository " + ((Repository)((ComBaseWrapper)first).PureDotnetObject).Id, ((Connection)ComClient.PureBehind(pointer)).Of);
        }

        [Fact]
        public void TheRepositoryFactoryGivesRepositorySinkAndSourceByName()
        {
            var wrapper = ComClient.Wrap<CPMSDataRepositoryFactory>(new RepositoryFactory());
            Guid repositoryIid = ComClient.Iid<IPMSDataRepository>(), sinkIid = ComClient.Iid<IPMSDataSink>(), sourceIid = ComClient.Iid<IPMSDataSource>();
            // One connection IID serves all three connect calls.
            Guid connection = ComClient.Iid<IPMSDataRepositoryConnection>();
            // Each created object comes back as a COM pointer, which Use turns into an interface
            // to call, as a client does with an object it did not create.
            Client<IPMSDataRepositoryFactory>(wrapper).createDataRepository("archive", ref repositoryIid, out IntPtr repository);
            Client<IPMSDataSinkFactory>(wrapper).createDataSink("printer", ref sinkIid, out IntPtr sink);
            Client<IPMSDataSourceFactory>(wrapper).createDataSource("worklist", ref sourceIid, out IntPtr source);
            ComClient.Use<IPMSDataRepository>(repository).connectToRepository(ref connection, out IntPtr toRepository);
            ComClient.Use<IPMSDataSink>(sink).connectToSink(ref connection, out IntPtr toSink);
            ComClient.Use<IPMSDataSource>(source).connectToSource(ref connection, out IntPtr toSource);
            // The names chosen at creation must appear in the connection texts in the same order,
            // so no factory method mixed up its kind or its name.
            Assert.Equal(new[] { "repository archive", "sink printer", "source worklist" },
                new[] { toRepository, toSink, toSource }.Select(pointer => ((Connection)ComClient.PureBehind(pointer)).Of));
        }

        [Fact]
        public void TheDictionaryFactoryCreatesADictionaryAndExtendsIt()
        {
            var factory = Client<IPMSDataDictionaryFactory>(ComClient.Wrap<CPMSDataDictionaryFactory>(new DictionaryFactory()));
            Guid dictionary = ComClient.Iid<IPMSDataDictionary>();
            factory.createDataDictionary("dicom", "base.dic", ref dictionary, out IntPtr basePointer);
            // The dictionary IID is passed twice, for the base argument and for the result, and
            // basePointer is the result of the first call.
            factory.createExtendedDataDictionary("private", "extra.dic", ref dictionary, basePointer, ref dictionary, out IntPtr extendedPointer);
            var created = (DataDictionary)ComClient.PureBehind(basePointer);
            var extended = (DataDictionary)ComClient.PureBehind(extendedPointer);
            Assert.Equal(("dicom", "base.dic"), (created.Directory, created.File));
            Assert.Equal(("private", "extra.dic"), (extended.Directory, extended.File));
            // Same, not Equal: the base pointer must resolve back to the very DataDictionary the
            // factory created, not to a copy.
            Assert.Same(created, extended.Extended);
        }

        [Fact]
        public void TheXMLReaderReadsDataObjectsFromTheClientsStreamAndKeepsItsSettings()
        {
            var component = new XmlToDataObject();
            var wrapper = ComClient.Wrap<CPMSXMLToDataObjectStreamer>(component);
            var reader = Client<IPMSDataObjectInputStream>(wrapper);
            Guid stream = ComClient.Iid<IPMSSequentialStream>(), dataObject = ComClient.Iid<IPMSDataObject>();
            Guid hierarchical = ComClient.Iid<IPMSHierarchicalDataObject>(), persistent = ComClient.Iid<IPMSPersistentDataObject>();
            // A MemoryStream is already a Stream. The result's type is the kind prefix followed by
            // the stream's text.
            reader.readDataObject(ref stream, ComClient.PointerTo<IPMSSequentialStream>(new MemoryStream(Encoding.UTF8.GetBytes("<study/>"))), ref dataObject, out IntPtr read);
            Assert.Equal("data <study/>", ((DataObject)ComClient.PureBehind(read)).Type);
            // A ByteStream is not a Stream, so the component must receive a
            // ByteInputStreamToStreamConverter around it, as the next assertion checks.
            reader.readHierarchicalDataObject(ref stream, ComClient.PointerTo<IPMSSequentialStream>(new ByteStream("<series/>")), ref hierarchical, out read);
            Assert.Equal("hierarchy <series/>", ((DataObject)ComClient.PureBehind(read)).Type);
            Assert.IsType<ByteInputStreamToStreamConverter>(component.LastStream);
            reader.readPersistentDataObject(ref stream, ComClient.PointerTo<IPMSSequentialStream>(new ByteStream("<image/>")), ref persistent, out read);
            Assert.Equal("persistent <image/>", ((DataObject)ComClient.PureBehind(read)).Type);

            // No factory has been set yet; the answer comes from XmlToDataObject's own
            // CreateDataObject and carries its "read " prefix.
            Client<IPMSDataObjectFactory>(wrapper).createDataObject("patient", ref dataObject, out IntPtr created);
            Assert.Equal("read patient", ((DataObject)ComClient.PureBehind(created)).Type);
            var settings = Client<IPMSDataObjectInputStreamCtl>(wrapper);
            var factory = new Repository("factory");
            var dictionary = new DataDictionary();
            Guid factoryIid = ComClient.Iid<IPMSDataObjectFactory>(), dictionaryIid = ComClient.Iid<IPMSDataDictionary>();
            // Each setting is set and then read back. The component must hold the very objects
            // given, and the get calls must hand those same objects back.
            settings.setDataObjectFactory(ref factoryIid, ComClient.PointerTo<IPMSDataObjectFactory>(factory));
            settings.setDictionary(ref dictionaryIid, ComClient.PointerTo<IPMSDataDictionary>(dictionary));
            settings.getDataObjectFactory(ref factoryIid, out IntPtr factoryBack);
            settings.getDictionary(ref dictionaryIid, out IntPtr dictionaryBack);
            Assert.Same(factory, component.DataObjectFactory);
            Assert.Same(dictionary, component.Dictionary);
            Assert.Same(factory, ComClient.PureBehind(factoryBack));
            Assert.Same(dictionary, ComClient.PureBehind(dictionaryBack));
        }

        [Fact]
        public void TheXMLWriterWritesDataObjectsToTheClientsStreamAndKeepsItsSettings()
        {
            var component = new DataObjectToXml();
            var wrapper = ComClient.Wrap<CPMSDataObjectToXMLStreamer>(component);
            var writer = Client<IPMSDataObjectOutputStream>(wrapper);
            Guid stream = ComClient.Iid<IPMSSequentialStream>(), dataObject = ComClient.Iid<IPMSDataObject>();
            Guid hierarchical = ComClient.Iid<IPMSHierarchicalDataObject>(), persistent = ComClient.Iid<IPMSPersistentDataObject>();
            var memory = new MemoryStream();
            var bytes = new ByteStream("");
            // The first two writes go to one MemoryStream and must appear in call order. The third
            // goes to a ByteStream, which reaches the component through a converter.
            writer.writeDataObject(ref stream, ComClient.PointerTo<IPMSSequentialStream>(memory), ref dataObject, ComClient.PointerTo<IPMSDataObject>(new DataObject("study")));
            writer.writeHierarchicalDataObject(ref stream, ComClient.PointerTo<IPMSSequentialStream>(memory), ref hierarchical, ComClient.PointerTo<IPMSHierarchicalDataObject>(new DataObject("series")));
            writer.writePersistentDataObject(ref stream, ComClient.PointerTo<IPMSSequentialStream>(bytes), ref persistent, ComClient.PointerTo<IPMSPersistentDataObject>(new DataObject("image")));
            Assert.Equal("<data>study<hierarchy>series", Encoding.UTF8.GetString(memory.ToArray()));
            Assert.Equal("<persistent>image", bytes.Text);
            Assert.IsType<ByteOutputStreamToStreamConverter>(component.LastStream);

            var control = Client<IPMSDataObjectOutputStreamCtl>(wrapper);
            var settings = Client<IPMSDataObjectOutputStreamSettings>(wrapper);
            var streamSettings = Client<IPMSStreamSettings>(wrapper);
            var dictionary = new DataDictionary();
            Guid dictionaryIid = ComClient.Iid<IPMSDataDictionary>();
            // Flags cross COM as ints: 1 sets a property to true and 0 sets it to false.
            control.writeDICOMRepresentation(1);
            control.writeAttributeNames(0);
            control.useHexForBulk(1);
            control.setDictionary(ref dictionaryIid, ComClient.PointerTo<IPMSDataDictionary>(dictionary));
            settings.setWriteDORLELIORepresentation(0);
            settings.setWriteTagNumber(1);
            streamSettings.setLowestObjectType("series");
            streamSettings.setStreamIPMSBulkData(1);
            // Values follow the order of the calls above; IsWritingRepresentation is false because
            // setWriteDORLELIORepresentation was given 0.
            Assert.Equal((true, false, true, false, true, "series", true), (component.IsWritingDICOMRepresentation, component.IsWritingAttributeNames,
                component.IsUsingHexForBulk, component.IsWritingRepresentation, component.IsWritingTagNumber, component.LowestObjectType, component.IsStreamingIBulkData));
            control.isWritingDICOMRepresentation(out int dicom);
            control.isWritingAttributeNames(out int names);
            control.isUsingHexForBulk(out int hex);
            control.getDictionary(ref dictionaryIid, out IntPtr dictionaryBack);
            settings.isWritingDORLELIORepresentation(out int representation);
            settings.isWritingTagNumber(out int tagNumber);
            streamSettings.getLowestObjectType(out string lowest);
            streamSettings.isStreamingIPMSBulkData(out int bulk);
            // Each getter returns the stored flag as 1 or 0, so this tuple repeats the one above
            // with ints.
            Assert.Equal((1, 0, 1, 0, 1, "series", 1), (dicom, names, hex, representation, tagNumber, lowest, bulk));
            // The dictionary set through the control interface must come back as the same object.
            Assert.Same(dictionary, ComClient.PureBehind(dictionaryBack));
        }

        [Fact]
        public void ReadingOrWritingThatTheComponentHasNotImplementedGivesNothingAndNoError()
        {
            // The same component object sits behind both wrappers, and both of its methods called
            // here throw NotImplementedException.
            var component = new UnfinishedStreamer();
            Guid stream = ComClient.Iid<IPMSSequentialStream>(), dataObject = ComClient.Iid<IPMSDataObject>();
            IntPtr streamPointer = ComClient.PointerTo<IPMSSequentialStream>(new MemoryStream());
            Client<IPMSDataObjectInputStream>(ComClient.Wrap<CPMSXMLToDataObjectStreamer>(component)).readDataObject(ref stream, streamPointer, ref dataObject, out IntPtr read);
            Client<IPMSDataObjectOutputStream>(ComClient.Wrap<CPMSDataObjectToXMLStreamer>(component))
                .writeDataObject(ref stream, streamPointer, ref dataObject, ComClient.PointerTo<IPMSDataObject>(new DataObject("study")));
            // The test expects neither call to raise a COMException, and the read to leave its
            // result pointer zero.
            Assert.Equal(IntPtr.Zero, read);
        }

        [Theory]
        [InlineData(logErrorType.FATAL_ERROR, "LogFatalError")]
        [InlineData(logErrorType.HARD_ERROR, "LogNonRecoverableError")]
        [InlineData(logErrorType.RECOVERABLE_ERROR, "LogUserRecoverableError")]
        [InlineData(logErrorType.WARNING, "LogWarning")]
        public void TheLoggingRepositoryLogsAnErrorByItsSeverity(int severity, string reached)
        {
            var component = new LogRecorder();
            // logError takes the severity first and then the same four values as ILogging.
            // Originator 7 and event id 42 must arrive unchanged, and Single asserts that exactly
            // one Log method was reached.
            Client<IPMSLogging>(ComClient.Wrap<CPMSLoggingRepository>(component)).logError(severity, 7, 42, "worker", "disk full");
            Assert.Equal(reached + " 7 42 worker disk full", component.Calls.Single());
        }

        internal static T Client<T>(object wrapper)
        {
            // Goes through a real COM pointer and runtime callable wrapper, so each call crosses
            // the interop boundary instead of calling the wrapper's .NET methods directly.
            return ComClient.Use<T>(ComClient.PointerTo<T>(wrapper));
        }

        private static object WrapIn(Type wrapperClass, object component)
        {
            // The runtime counterpart of ComClient.Wrap, needed because the wrapper class comes
            // from a Theory row. Activator uses the class's public parameterless constructor.
            var wrapper = (ComBaseWrapper)Activator.CreateInstance(wrapperClass);
            wrapper.PureDotnetObject = component;
            return wrapper;
        }

        private static void InitAndConnect(Init init, Connect connect, Repository component, string connectedTo)
        {
            var data = new DataObject("settings");
            Guid dataObject = ComClient.Iid<IPMSDataObject>(), connection = ComClient.Iid<IPMSDataRepositoryConnection>();
            init(ref dataObject, ComClient.PointerTo<IPMSDataObject>(data));
            connect(ref connection, out IntPtr pointer);
            // Same proves that Init received the very data object behind the pointer, not a copy.
            Assert.Same(data, component.Initialization);
            // The connection pointer must resolve to a CPMSDataRepositoryConnection wrapper, and
            // behind it to the component's own Connection.
            Assert.IsType<CPMSDataRepositoryConnection>(Marshal.GetObjectForIUnknown(pointer));
            Assert.Equal(connectedTo, ((Connection)ComClient.PureBehind(pointer)).Of);
        }
    }

    // The tests that write values of the ConfigRepository settings key: one collection, so that they do not run at the same time.
    [Collection("ConfigRepository key")]
    public class ConfigRepositoryKeyTests
    {
        [Fact]
        public void DotnetCodeUsesTheConfigurationRepositoryThatTheSettingsName()
        {
            // The results are captured into these locals inside the callback and checked after the
            // registry value has been removed again.
            var data = new DataObject("site");
            IDataRepositoryConnection connection = null;
            IDataObject created = null;
            DataAttribute attribute = null, value = null;
            string[] identity = null;
            IDataDictionary dictionary = null;
            // PureDotnetConfigurationRepository looks up this CLSID value. Every answer below ends
            // in "config", which shows it reached Private.Services.Config.ConfigDataRepository
            // rather than the flexible one.
            WithConfigRepositoryValue("CLSID", "{6F8C5383-B3B1-11d3-8CCF-00C04F9DE824}", () =>
            {
                var repository = new PureDotnetConfigurationRepository();
                ((IDataRepository)repository).Init(data);
                // The assertions below cast the results to this file's classes, so the objects
                // must come back as the component's own .NET objects.
                connection = ((IDataRepository)repository).ConnectToRepository();
                created = ((IDataObjectFactory)repository).CreateDataObject("setting");
                attribute = (DataAttribute)((IDataAttributeFactory)repository).CreateDataAttribute(0x00080060, 3, 4, "CS");
                value = (DataAttribute)((IDataAttributeValueFactory)repository).CreateDataAttributeValue(5, 0x00080070, "LO");
                var owner = (IGetDataDictionary)repository;
                identity = new[] { owner.DataDictionaryIdVersion, owner.DataDictionaryIdIssuer, owner.DataDictionaryIdModality };
                dictionary = owner.Dictionary;
            });
            Assert.Equal("repository config", ((Connection)connection).Of);
            Assert.Equal("setting of config", ((DataObject)created).Type);
            Assert.Equal((0x00080060u, 3, 4, "CS"), (attribute.Tag, attribute.DorlelioRepresentation, attribute.DicomRepresentation, attribute.Type));
            Assert.Equal((0x00080070u, 5, "LO"), (value.Tag, value.DorlelioRepresentation, value.Type));
            Assert.Equal(new[] { "version of config", "issuer of config", "modality of config" }, identity);
            Assert.Equal("config.dic", ((DataDictionary)dictionary).File);
        }

        [Fact]
        public void WithoutAClassIdTheConfigurationRepositoryCannotBeCreated()
        {
            // No value is set here, and the other tests of this collection delete theirs in a
            // finally block, so none of them leaves a CLSID behind for this test.
            var error = Assert.Throws<Exception>(() => new PureDotnetConfigurationRepository());
            Assert.Equal("No CLSID registry entry for ConfigRepository", error.Message);
        }

        /// <summary>
        /// Two rows reach a different method: LogUserRecoverableError arrives as LogFailed and
        /// LogNonRecoverableError as LogCancelled. Every other call keeps its name.
        /// </summary>
        [Theory]
        [InlineData("LogStatistics", "LogStatistics")]
        [InlineData("LogTestSuccess", "LogTestSuccess")]
        [InlineData("LogTestError", "LogTestError")]
        [InlineData("LogSuccess", "LogSuccess")]
        [InlineData("LogCancelled", "LogCancelled")]
        [InlineData("LogFailed", "LogFailed")]
        [InlineData("LogWarning", "LogWarning")]
        [InlineData("LogUserRecoverableError", "LogFailed")]
        [InlineData("LogNonRecoverableError", "LogCancelled")]
        [InlineData("LogFatalError", "LogFatalError")]
        [InlineData("LogInfoAlways", "LogInfoAlways")]
        [InlineData("LogInfo", "LogInfo")]
        public void DotnetLoggingReachesTheLoggingComponentThroughTheComLoggingRepository(string called, string reached)
        {
            // LoggingCLSID holds the activation name of the COM logging repository. Only tests of
            // this collection activate it, so Latest afterwards holds the instance created during
            // this call.
            WithConfigRepositoryValue("LoggingCLSID", "CPMSLoggingRepository.EVM", () =>
            {
                ILogging logging = new PureDotnetLoggingRepository();
                // The ILogging method is picked by name through reflection, so one row per method
                // covers all twelve.
                typeof(ILogging).GetMethod(called).Invoke(logging, new object[] { 7, 42, "worker", "disk full" });
            });
            Assert.Equal(reached + " 7 42 worker disk full", Private.Services.FileLogRepository.FileLogRepository.Latest.Calls.Single());
        }

        /// <summary>
        /// A null value writes nothing, so the message about the missing configuration is expected.
        /// A name that cannot be activated is reported with that name appended.
        /// </summary>
        [Theory]
        [InlineData(null, "ERROR: Could not find configuration of COM logging repository!")]
        [InlineData("NoLoggingRepository.EVM", "ERROR: Could not start COM logging repository! : NoLoggingRepository.EVM")]
        public void DotnetLoggingFailsWithoutAComLoggingRepository(string loggingClassId, string message)
        {
            FailException error = null;
            // The exception is captured inside the callback, while the value is still set, and its
            // message is checked afterwards.
            WithConfigRepositoryValue("LoggingCLSID", loggingClassId, () => error = Assert.Throws<FailException>(() => new PureDotnetLoggingRepository()));
            Assert.Equal(message, error.Message);
        }

        private static void WithConfigRepositoryValue(string name, string value, Action test)
        {
            // CreateSubKey opens the key, or creates it, under HKEY_LOCAL_MACHINE, so the process
            // needs write access there.
            using (RegistryKey settings = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DORLELIO\MIP\ConfigRepository"))
            {
                // Null means the value stays absent, which is how the tests reach the paths where
                // no configuration is found.
                if (value != null)
                {
                    settings.SetValue(name, value);
                }
                try
                {
                    test();
                }
                finally
                {
                    // Runs even when the test throws, so a value cannot carry over into the next
                    // test. Passing false keeps DeleteValue from throwing when a null value left
                    // nothing to delete.
                    settings.DeleteValue(name, false);
                }
            }
        }
    }
}
