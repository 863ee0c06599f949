/*
 * Supplies plain .NET objects for the tests to hand to COM wrappers. DataObject carries only a
 * type string. DataAttribute keeps the arguments given to the attribute factories. DataDictionary
 * keeps a directory, a file and the dictionary it extends. Performer implements many performer
 * interfaces at once, stores every call in public fields and properties, and builds its outputs
 * from the input object's type. After a call through COM, a test reads these values back to see
 * that arguments and results crossed unchanged.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    // The tests' own pure components: each answer is computed from what the client handed in.

    public class DataObject : IDataObject, IDataObjectReadAccess, IHierarchicalDataObject, IPersistentDataObject
    {
        public DataObject(string type)
        {
            Type = type;
        }

        /// <summary>
        /// The type string is the object's only state, so tests compare it after a round trip to
        /// tell which component built the object.
        /// </summary>
        public string Type { get; }
    }

    /// <summary>
    /// One class serves as both attribute and attribute value, so both factory methods can return
    /// it. The value factory has no DICOM representation parameter, so it leaves
    /// DicomRepresentation at 0.
    /// </summary>
    public class DataAttribute : IDataAttribute, IDataAttributeValue
    {
        public uint Tag;
        public int DorlelioRepresentation;
        public int DicomRepresentation;
        public string Type;
    }

    public class DataDictionary : IDataDictionary
    {
        public string Directory;
        public string File;
        /// <summary>
        /// Set only by CreateExtendedDataDictionary; tests check with Assert.Same that the base
        /// dictionary arrived as the very same object.
        /// </summary>
        public IDataDictionary Extended;
    }

    /// <summary>
    /// Start and the three DataDictionaryId properties cast InParameters to DataObject. Init or
    /// SetStartValues must therefore have handed one in first; both overwrite it.
    /// </summary>
    public class Performer : IPerformer, ICancel, IInteractive, IDataObjectFactory, IDataAttributeFactory, IDataAttributeValueFactory,
        IGetDataDictionary, IPerformerEvents, IPerformerProgressEvents, IUserProgressEvents
    {
        public event PerformerEventHandler PerformerChanged;
        public event PerformerProgressEventHandler PerformerProgressChanged;
        public event UserProgressEventHandler UserProgressChanged;

        /// <summary>
        /// True once any of the three events has a handler, which lets a test see that a
        /// subscription made through COM reached the component.
        /// </summary>
        public bool HasSubscribers => PerformerChanged != null || PerformerProgressChanged != null || UserProgressChanged != null;
        public IDataObject InteractiveControl;
        public IDataObject InteractiveValue;
        public int Destroyed;

        public PerformerRunMode RunMode { get; set; }
        public int Completion { get; private set; }
        public int Progress { get; private set; }
        /// <summary>
        /// True only between a SetStartValues with positive progress and Start. After Start,
        /// Completion equals Progress + 10, which is not zero for positive Progress. For example,
        /// progress 3 gives Completion 13.
        /// </summary>
        public bool IsHanging => Progress > 0 && Completion == 0;
        public bool IsDisabled { get; private set; }
        public PerformerStatus Status { get; private set; }
        public IDataObject OutParameters { get; private set; }
        public IDataObject InParameters { get; private set; }
        public bool AbortFlag { get; private set; }
        public bool CancelFlag { get; private set; }
        public bool InteractiveDone { get; private set; }
        /// <summary>
        /// True until SetData supplies a value; SetData with a null value makes it true again.
        /// </summary>
        public bool IsWaitingForInput => InteractiveValue == null;
        public string DataDictionaryIdVersion => "version of " + ((DataObject)InParameters).Type;
        public string DataDictionaryIdIssuer => "issuer of " + ((DataObject)InParameters).Type;
        public string DataDictionaryIdModality => "modality of " + ((DataObject)InParameters).Type;
        public IDataDictionary Dictionary { get; } = new DataDictionary();

        public void Init(IDataObject initializationData)
        {
            InParameters = initializationData;
        }

        public void SetStartValues(IDataObject startValues, int progress, PerformerRunMode mode)
        {
            InParameters = startValues;
            Progress = progress;
            RunMode = mode;
        }

        public void Start()
        {
            // The status is the length of the input type cast to the enum, whether or not the enum
            // names that value: type "study" gives status 5.
            Status = (PerformerStatus)((DataObject)InParameters).Type.Length;
            // With progress 3 from SetStartValues, Completion becomes 13, and the progress event
            // reports (3, 13).
            Completion = Progress + 10;
            OutParameters = new DataObject("out of " + ((DataObject)InParameters).Type);
            // Each event fires only if it has a handler, in this order, and only after all three
            // values are set, so a handler sees the finished state.
            PerformerChanged?.Invoke(Status);
            PerformerProgressChanged?.Invoke(Progress, Completion);
            UserProgressChanged?.Invoke(OutParameters);
        }

        public void Resume()
        {
            // Each Resume adds one to Progress and leaves Completion as Start set it.
            Progress += 1;
        }

        public void EnabledMode()
        {
            IsDisabled = false;
        }

        public void DisabledMode()
        {
            IsDisabled = true;
        }

        public void Destroy()
        {
            // A count rather than a flag, so a test can see how many times Destroy came through.
            Destroyed++;
        }

        public void AbortRequest()
        {
            AbortFlag = true;
        }

        public void CancelRequest()
        {
            CancelFlag = true;
        }

        public IDataObject GetData(IDataObject controlDataObject)
        {
            // Built from the control object's type, so "window" gives "data for window"; the cast
            // requires a DataObject.
            return new DataObject("data for " + ((DataObject)controlDataObject).Type);
        }

        public void SetData(IDataObject controlDataObject, IDataObject valueDataObject)
        {
            InteractiveControl = controlDataObject;
            // Stored as given; this value alone decides IsWaitingForInput.
            InteractiveValue = valueDataObject;
        }

        public void SetInteractiveDone()
        {
            InteractiveDone = true;
        }

        public IDataObject CreateDataObject(string type)
        {
            return new DataObject(type);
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
}
