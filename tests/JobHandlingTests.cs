/*
 * Drives each job-handling COM wrapper (performers, the performer factory, the job queue and the
 * job scheduler) from a client that holds only a COM interface pointer. Calls, results, errors and
 * events must pass through the wrapper to a .NET component and back. PerformerFactory, Job,
 * JobQueue and JobScheduler are in-memory components whose state is easy to predict: a job's
 * status is its priority, the eligible job is the highest-priority one, and the scheduler gives
 * each eligible job a fresh Performer. The helpers turn out-parameter getters into return values,
 * map returned pointers back to the pure objects behind them, and attach or detach wrapper events
 * by name, so each test can show that detaching leaves the component with no handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Performer;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Queue;
using Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Scheduler;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
using Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    public class PerformerFactory : IPerformerFactory
    {
        /// <summary>
        /// The performer type string becomes the type of the init data object, so a created
        /// performer reports the requested type through getInParameters.
        /// </summary>
        public IPerformer CreatePerformerOfType(string performerType)
        {
            var performer = new Performer();
            performer.Init(new DataObject(performerType));
            return performer;
        }
    }

    public class Job : IJob
    {
        public string Name, Type, Submitter, EarliestDT, LatestDT;
        public IDataObject Parameters;
        public int Priority, RetainTime;
        public bool IsContextJob;
        /// <summary>
        /// Status is read straight from Priority: a job submitted with priority 2 has status 2,
        /// which is what GetJobs and get_NrJobs filter on.
        /// </summary>
        public JobStatus Status => (JobStatus)Priority;
    }

    public class JobQueue : IJobQueue, IJobQueueAutoDisable, IJobQueueSchedule, IJobQueueEvents, IJobQueueEligibleJobEvents
    {
        /// <summary>
        /// Jobs in submission order; removal, filtering and the eligible job are all computed from
        /// this list.
        /// </summary>
        private readonly List<IJob> jobs = new List<IJob>();

        public event JobQueueJobEventHandler JobQueueJobAdded;
        public event JobQueueJobEventHandler JobQueueJobRemoved;
        public event JobQueueStatusEventHandler JobQueueStatusChanged;
        public event JobQueueJobEventHandler JobQueueEligibleJob;

        /// <summary>
        /// True while any of the four events has a handler; tests use it to prove that detaching
        /// through the wrapper also detaches here.
        /// </summary>
        public bool HasSubscribers => JobQueueJobAdded != null || JobQueueJobRemoved != null || JobQueueStatusChanged != null || JobQueueEligibleJob != null;
        public bool RedoCompletedJobs;
        public DisablingMode DisablingMode { get; set; }
        public bool AutoDisabled { get; set; }
        public int MaxNrCancelledJobs { get; private set; }
        public int MaxNrFailedJobs { get; private set; }
        public int MaxNrCompletedJobs { get; private set; }
        public bool IsDisabled { get; private set; }
        public string JobQueueName { get; private set; }
        public string ID { get; private set; }
        /// <summary>
        /// Builds a new list on each read, so callers cannot change the queue through it.
        /// </summary>
        public IList AllJobs => jobs.ToList();
        /// <summary>
        /// The highest priority wins, and among equal priorities the earliest submitted, since
        /// OrderByDescending is stable. A disabled or empty queue gives null. Example: store with
        /// priority 1 and print with priority 2 give print. The cast needs every queued job to be a
        /// Job.
        /// </summary>
        public IJob EligibleJob => IsDisabled ? null : jobs.Cast<Job>().OrderByDescending(job => job.Priority).FirstOrDefault();

        public void Init(string name, int maxNrCompletedJobs, int maxNrCancelledJobs, int maxNrFailedJobs, string persistencyDir, bool redoCompletedJobs)
        {
            JobQueueName = name;
            // Example: name archive and directory queues give the ID queues/archive.
            ID = persistencyDir + "/" + name;
            MaxNrCompletedJobs = maxNrCompletedJobs;
            MaxNrCancelledJobs = maxNrCancelledJobs;
            MaxNrFailedJobs = maxNrFailedJobs;
            RedoCompletedJobs = redoCompletedJobs;
        }

        /// <summary>
        /// The added event fires first, then the eligible event with whatever job is now eligible,
        /// which may be an earlier job with a higher priority.
        /// </summary>
        public IJob SubmitJob(string name, string type, IDataObject parameters, int priority, string submitter, string earliestDT, string latestDT, int retainTime)
        {
            var job = new Job { Name = name, Type = type, Parameters = parameters, Priority = priority, Submitter = submitter, EarliestDT = earliestDT, LatestDT = latestDT, RetainTime = retainTime };
            jobs.Add(job);
            JobQueueJobAdded?.Invoke(job);
            JobQueueEligibleJob?.Invoke(EligibleJob);
            return job;
        }

        public IJob SubmitContextJob(string name, string type, IDataObject context, int priority, string submitter, string earliestDT, string latestDT, int retainTime)
        {
            // Reuses SubmitJob, so both events have already fired before IsContextJob is set; the
            // cast holds because SubmitJob always builds a Job.
            var job = (Job)SubmitJob(name, type, context, priority, submitter, earliestDT, latestDT, retainTime);
            job.IsContextJob = true;
            return job;
        }

        public void DeleteJob(IJob job)
        {
            // Job does not override Equals, so Remove matches the same job object by reference.
            jobs.Remove(job);
            JobQueueJobRemoved?.Invoke(job);
        }

        public IList GetJobs(string[] types, JobStatus[] states)
        {
            // A job must match both a listed type and a listed status; an empty array on either
            // side yields no jobs.
            return jobs.Cast<Job>().Where(job => types.Contains(job.Type) && states.Contains(job.Status)).ToList();
        }

        public void EnabledMode()
        {
            IsDisabled = false;
            // Raises the status event with the new disabled flag, false here and true in
            // DisabledMode.
            JobQueueStatusChanged?.Invoke(IsDisabled);
        }

        public void DisabledMode()
        {
            IsDisabled = true;
            JobQueueStatusChanged?.Invoke(IsDisabled);
        }
    }

    public class JobScheduler : IJobScheduler, IJobSchedulerEvents, IJobQueueEligibleJobEvents
    {
        /// <summary>
        /// Queues in the order added; get_NrJobs counts across all of them.
        /// </summary>
        private readonly List<IJobQueue> queues = new List<IJobQueue>();

        public event JobSchedulerEventHandler JobSchedulerChanged;
        public event JobQueueJobEventHandler JobQueueEligibleJob;

        public bool HasSubscribers => JobSchedulerChanged != null || JobQueueEligibleJob != null;
        /// <summary>
        /// Maps each job that became eligible to the performer created for it; Performers, GetJob
        /// and GetPerformer all read from it.
        /// </summary>
        public readonly Dictionary<IJob, IPerformer> Running = new Dictionary<IJob, IPerformer>();
        public int MaxRetryCount;
        public DisablingMode DisablingMode { get; set; }
        public int MaxConcurrency { get; private set; }
        public bool IsDisabled { get; private set; }
        public IList Performers => Running.Values.ToList();
        public IList Queues => queues.ToList();

        public void Init(int maxConcurrency, int maxRetryCount)
        {
            MaxConcurrency = maxConcurrency;
            MaxRetryCount = maxRetryCount;
        }

        // Each eligible job of a queue gets a performer, and is announced.
        public void AddQueue(IJobQueue queue)
        {
            queues.Add(queue);
            ((IJobQueueEligibleJobEvents)queue).JobQueueEligibleJob += job =>
            {
                // Indexer assignment replaces the performer if the same job becomes eligible
                // again, rather than throwing as Add would.
                Running[job] = new Performer();
                // Re-raised only after Running holds the job, so a handler can already look up its
                // performer.
                JobQueueEligibleJob?.Invoke(job);
            };
        }

        public int get_NrJobs(int status)
        {
            // Status is compared as an int; example: a single job with priority 1 counts once for
            // status 1 and not at all for status 0.
            return queues.SelectMany(queue => queue.AllJobs.Cast<Job>()).Count(job => (int)job.Status == status);
        }

        public IJob GetJob(IPerformer performer)
        {
            // Single throws when no job, or more than one job, holds this performer.
            return Running.Single(running => running.Value == performer).Key;
        }

        public IPerformer GetPerformer(IJob job)
        {
            // Throws KeyNotFoundException for a job that never became eligible.
            return Running[job];
        }

        public void EnabledMode()
        {
            IsDisabled = false;
            // Raises the scheduler event with the new disabled flag, false here and true in
            // DisabledMode.
            JobSchedulerChanged?.Invoke(IsDisabled);
        }

        public void DisabledMode()
        {
            IsDisabled = true;
            JobSchedulerChanged?.Invoke(IsDisabled);
        }
    }

    public class JobHandlingTests
    {
        /// <summary>
        /// The HRESULT the wrappers return when their component lacks the interface a call needs.
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Matches COM getters that return an int through an out parameter.
        /// </summary>
        private delegate void IntGetter(out int value);
        /// <summary>
        /// Matches COM getters that take the requested interface id and hand back a pointer.
        /// </summary>
        private delegate void PointerGetter(ref Guid riid, out IntPtr pointer);

        private static int Get(IntGetter getter)
        {
            getter(out int value);
            return value;
        }

        private static object Get<T>(PointerGetter getter)
        {
            // Requests T's interface id, then maps the returned pointer back to the pure object so
            // tests can compare it with Assert.Same.
            Guid riid = ComClient.Iid<T>();
            getter(ref riid, out IntPtr pointer);
            return ComClient.PureBehind(pointer);
        }

        private static object[] Items(object list)
        {
            // Flattens a returned collection for comparison; the argument must implement IList.
            return ((IList)list).Cast<object>().ToArray();
        }

        private static ComBaseWrapper Wrap(Type wrapperClass, object component)
        {
            // The wrapper class needs a public parameterless constructor. The component is
            // attached afterwards, so no activation by name is involved, and even
            // CPMSFormatMODPerformer can be wrapped.
            var wrapper = (ComBaseWrapper)Activator.CreateInstance(wrapperClass);
            wrapper.PureDotnetObject = component;
            return wrapper;
        }

        private static T Client<T>(Type wrapperClass, object component)
        {
            // The client sees only the interface pointer, so every call crosses the COM boundary.
            return ComClient.Use<T>(ComClient.PointerTo<T>(Wrap(wrapperClass, component)));
        }

        private static void Subscribe(object wrapper, bool add, params (string name, Delegate handler)[] events)
        {
            foreach (var (name, handler) in events)
            {
                // Events are looked up by name on the wrapper's type; an unknown name gives null,
                // and the next line then throws.
                var comEvent = wrapper.GetType().GetEvent(name);
                if (add) comEvent.AddEventHandler(wrapper, handler); else comEvent.RemoveEventHandler(wrapper, handler);
            }
        }

        /// <summary>
        /// Every performer wrapper class under test, by class name; the last four also appear in
        /// InteractivePerformers.
        /// </summary>
        public static readonly TheoryData<string> Performers = new TheoryData<string>
        {
            "CPMSACRNEMAMODEjectPerformer", "CPMSDICOMArchiveNetworkPerformer", "CPMSDICOMCopyPerformer", "CPMSDICOMDirGeneratePerformer",
            "CPMSDICOMExportFilePerformer", "CPMSDICOMExportMODPerformer", "CPMSDICOMImportFilePerformer", "CPMSDICOMImportMODPerformer",
            "CPMSDICOMMediaFieldServicePerformer", "CPMSDICOMNetworkFieldServicePerformer", "CPMSDeleteFilePerformer", "CPMSDeleteMODPerformer",
            "CPMSEjectMODPerformer", "CPMSExportImageFileFormatPerformer", "CPMSExportNetworkPerformer", "CPMSFileCopyPerformer",
            "CPMSFormatMODPerformer", "CPMSImportMODACRNEMAPerformer", "CPMSMoveNetworkPerformer", "CPMSMppsAccumulatorPerformer",
            "CPMSMppsPerformer", "CPMSPrintFieldServicePerformer", "CPMSPrintPerformer", "CPMSPrintReportPerformer", "CPMSStorageCommitPerformer",
            "CPMSInteractiveDICOMExportMODPerformer", "CPMSInteractiveDICOMExportNetworkPerformer",
            "CPMSInteractiveExportImageFileFormatPerformer", "CPMSInteractivePrintPerformer",
        };

        public static readonly TheoryData<string> InteractivePerformers = new TheoryData<string>
        {
            "CPMSInteractiveDICOMExportMODPerformer", "CPMSInteractiveDICOMExportNetworkPerformer",
            "CPMSInteractiveExportImageFileFormatPerformer", "CPMSInteractivePrintPerformer",
        };

        private static Type ClassNamed(string name)
        {
            // Looks up a wrapper class by its simple name; Single throws when no type, or more
            // than one, has that name.
            return typeof(ComBaseWrapper).Assembly.GetTypes().Single(type => type.Name == name);
        }

        [Theory]
        [MemberData(nameof(Performers))]
        public void APerformerCarriesTheClientsCallsAndItsComponentsEvents(string performerClass)
        {
            // The numbers asserted below are the values this test Performer is expected to report.
            var component = new Performer();
            var wrapper = Wrap(ClassNamed(performerClass), component);
            var client = ComClient.Use<IPMSPerformer>(ComClient.PointerTo<IPMSPerformer>(wrapper));
            var statuses = new List<int>();
            var progress = new List<int>();
            var userProgress = new List<object>();
            var events = new (string, Delegate)[]
            {
                ("onPerformerChanged", new COMPerformerEventHandler(statuses.Add)),
                ("onPerformerProgressChanged", new COMPerformerProgressEventHandler((done, completion) => progress.AddRange(new[] { done, completion }))),
                ("onUserProgress", new COMUserProgressEventHandler(pointer => userProgress.Add(ComClient.PureBehind(pointer)))),
            };
            // Handlers are attached to the wrapper, which forwards the component's events to them.
            Subscribe(wrapper, true, events);

            // One interface id serves both for creating the data objects and for passing them to
            // init and setStartValues.
            Guid dataObject = ComClient.Iid<IPMSDataObject>();
            ((IPMSDataObjectFactory)client).createDataObject("init", ref dataObject, out IntPtr init);
            client.init(ref dataObject, init);
            // init must hand the data object to the component, which is checked through its type
            // string.
            Assert.Equal("init", ((DataObject)component.InParameters).Type);
            ((IPMSDataObjectFactory)client).createDataObject("start values", ref dataObject, out IntPtr startValues);
            client.setStartValues(ref dataObject, startValues, 4, 2);
            // After setStartValues the in parameters are the start values object itself.
            Assert.Same(ComClient.PureBehind(startValues), Get<IPMSDataObject>(client.getInParameters));
            // Before start the performer reports 1 for isHanging and 2 for the run mode.
            Assert.Equal(new[] { 1, 2 }, new[] { Get(client.isHanging), Get(client.getRunMode) });
            client.start();
            client.resume();
            client.setRunMode(3);
            // After start, resume and setRunMode(3): status 12, progress 5, completion 14, not
            // hanging, run mode 3.
            Assert.Equal(new[] { 12, 5, 14, 0, 3 }, new[] { Get(client.getStatus), Get(client.getProgress), Get(client.getCompletion), Get(client.isHanging), Get(client.getRunMode) });
            // One status event with 12 and one progress event with 4 and 14 are expected.
            Assert.Equal(new[] { 12, 4, 14 }, statuses.Concat(progress));
            // The single user progress event and getOutParameters must both deliver the
            // component's OutParameters object.
            Assert.Equal(new object[] { component.OutParameters, component.OutParameters }, new[] { userProgress.Single(), Get<IPMSDataObject>(client.getOutParameters) });
            client.disabledMode();
            int disabled = Get(client.isDisabled);
            client.enabledMode();
            client.destroy();
            // isDisabled read 1 after disabledMode and 0 after enabledMode; destroy must set
            // Destroyed on the component.
            Assert.Equal(new[] { 1, 0, 1 }, new[] { disabled, Get(client.isDisabled), component.Destroyed });

            // The same client is cast to IPMSCancel; the wrapper implements that interface too.
            var cancel = (IPMSCancel)client;
            cancel.abortRequest();
            var flags = new[] { Get(cancel.getAbortFlag), Get(cancel.getCancelFlag) };
            cancel.cancelRequest();
            // abortRequest sets only the abort flag and cancelRequest then sets the cancel flag,
            // giving 1, 0, 1.
            Assert.Equal(new[] { 1, 0, 1 }, flags.Append(Get(cancel.getCancelFlag)));

            Guid attribute = ComClient.Iid<IPMSDataAttribute>(), value = ComClient.Iid<IPMSDataAttributeValue>();
            ((IPMSDataAttributeFactory)client).createDataAttribute(0x00100010, 3, 4, "PN", ref attribute, out IntPtr created);
            ((IPMSDataAttributeValueFactory)client).createDataAttributeValue(5, 0x00100020, "LO", ref value, out IntPtr createdValue);
            // Both factories return DataAttribute objects. createDataAttribute takes the tag, then
            // two representations, then the type; createDataAttributeValue takes one
            // representation before the tag, as the tuple below checks.
            var (a, v) = ((DataAttribute)ComClient.PureBehind(created), (DataAttribute)ComClient.PureBehind(createdValue));
            Assert.Equal((0x00100010u, 3, 4, "PN", 0x00100020u, 5, "LO"), (a.Tag, a.DorlelioRepresentation, a.DicomRepresentation, a.Type, v.Tag, v.DorlelioRepresentation, v.Type));
            var dictionary = (IPMSGetDataDictionary)client;
            dictionary.getDataDictionaryId(out string version, out string issuer, out string modality);
            // The expected strings follow from the start values object set earlier.
            Assert.Equal(new[] { "version of start values", "issuer of start values", "modality of start values" }, new[] { version, issuer, modality });
            // getDictionary must hand back the component's own Dictionary object.
            Assert.Same(component.Dictionary, Get<IPMSDataDictionary>(dictionary.getDictionary));

            Subscribe(wrapper, false, events);
            // Detaching through the wrapper must remove every handler it attached to the
            // component.
            Assert.False(component.HasSubscribers);
        }

        [Theory]
        [MemberData(nameof(Performers))]
        public void APerformerWhoseComponentLacksAnInterfaceGivesE_FAIL(string performerClass)
        {
            // The component is a plain data object, so the wrapper can be created, but none of its
            // forwarded calls reaches a performer.
            var client = Client<IPMSPerformer>(ClassNamed(performerClass), new DataObject("not a performer"));
            Guid dataObject = ComClient.Iid<IPMSDataObject>();
            // One call is tried for each interface the performer wrappers expose. Each fails with
            // E_FAIL rather than E_NOINTERFACE, because the wrapper itself does implement the
            // interface.
            Assert.Equal(E_FAIL, Assert.Throws<COMException>(() => client.start()).ErrorCode);
            Assert.Equal(E_FAIL, Assert.Throws<COMException>(() => ((IPMSCancel)client).getCancelFlag(out _)).ErrorCode);
            Assert.Equal(E_FAIL, Assert.Throws<COMException>(() => ((IPMSDataObjectFactory)client).createDataObject("x", ref dataObject, out _)).ErrorCode);
            Assert.Equal(E_FAIL, Assert.Throws<COMException>(() => ((IPMSGetDataDictionary)client).getDataDictionaryId(out _, out _, out _)).ErrorCode);
        }

        [Theory]
        [MemberData(nameof(InteractivePerformers))]
        public void AnInteractivePerformerCarriesTheClientsDialogue(string performerClass)
        {
            var component = new Performer();
            var client = Client<IPMSInteractive>(ClassNamed(performerClass), component);
            // Both interface ids are IPMSDataObject; value starts as a copy of control.
            Guid control = ComClient.Iid<IPMSDataObject>(), value = control;
            IntPtr controlObject = ComClient.PointerTo<IPMSDataObject>(new DataObject("control"));
            // Read before setData, while the component is still waiting for input.
            int waiting = Get(client.isWaitingForInput);
            client.setData(ref control, controlObject, ref value, ComClient.PointerTo<IPMSDataObject>(new DataObject("value")));
            Assert.Equal(("control", "value"), (((DataObject)component.InteractiveControl).Type, ((DataObject)component.InteractiveValue).Type));
            client.getData(ref control, controlObject, ref value, out IntPtr data);
            // getData returns a new data object named after the control it was asked about.
            Assert.Equal("data for control", ((DataObject)ComClient.PureBehind(data)).Type);
            int done = Get(client.getInteractiveDone);
            client.setInteractiveDone();
            // Waiting goes from 1 to 0 once data is set; done goes from 0 to 1 after
            // setInteractiveDone.
            Assert.Equal(new[] { 1, 0, 0, 1 }, new[] { waiting, Get(client.isWaitingForInput), done, Get(client.getInteractiveDone) });
            var bare = Client<IPMSInteractive>(ClassNamed(performerClass), new DataObject("not interactive"));
            // An interactive wrapper around a non-interactive component fails the call with
            // E_FAIL.
            Assert.Equal(E_FAIL, Assert.Throws<COMException>(() => bare.setInteractiveDone()).ErrorCode);
        }

        [Fact]
        public void APerformerFactoryGivesAPerformerTheClientDrives()
        {
            // The factory wrapper holds the PerformerFactory above, so each created performer is
            // initialised with the requested type.
            var client = Client<IPMSPerformerFactory>(typeof(CPMSPerformerFactory), new PerformerFactory());
            Guid performer = ComClient.Iid<IPMSPerformer>();
            client.createPerformerOfType("print", ref performer, out IntPtr created);
            var createdPerformer = ComClient.Use<IPMSPerformer>(created);
            createdPerformer.start();
            // The expected status is the length of the type name: 5 for print.
            Assert.Equal("print".Length, Get(createdPerformer.getStatus));
            Assert.Equal("print", ((DataObject)Get<IPMSDataObject>(createdPerformer.getInParameters)).Type);
        }

        [Fact]
        public void AJobQueueCarriesJobsModesAndEvents()
        {
            var queue = new JobQueue();
            // Wrap gives the wrapper object itself, which Subscribe needs; the client uses only
            // the pointer.
            var wrapper = ComClient.Wrap<CPMSJobQueue>(queue);
            var client = ComClient.Use<IPMSJobQueue>(ComClient.PointerTo<IPMSJobQueue>(wrapper));
            var reported = new List<string>();
            var events = new (string, Delegate)[]
            {
                ("onJobQueueJobAdded", new COMJobQueueJobEventHandler(job => reported.Add("added " + ((Job)ComClient.PureBehind(job)).Name))),
                ("onJobQueueJobRemoved", new COMJobQueueJobEventHandler(job => reported.Add("removed " + ((Job)ComClient.PureBehind(job)).Name))),
                ("onJobQueueEligibleJobAvailable", new COMJobQueueEligibleJobEventHandler(job => reported.Add("eligible " + ((Job)ComClient.PureBehind(job)).Name))),
                ("onJobQueueStatusChanged", new COMJobQueueStatusEventHandler(disabled => reported.Add("disabled " + disabled))),
            };
            Subscribe(wrapper, true, events);

            // Arguments are the name, the completed, cancelled and failed limits, the directory,
            // and 1 for redo, which must arrive as true.
            client.init("archive", 3, 4, 5, "queues", 1);
            // The getters return the limits in cancelled, failed, completed order: 4, 5, 3.
            Assert.Equal(new[] { 4, 5, 3 }, new[] { Get(client.getMaxNrCancelledJobs), Get(client.getMaxNrFailedJobs), Get(client.getMaxNrCompletedJobs) });
            client.getJobQueueName(out string name);
            client.getID(out string id);
            Assert.Equal(("archive", "queues/archive", true), (name, id, queue.RedoCompletedJobs));

            Guid dataObject = ComClient.Iid<IPMSDataObject>(), job = ComClient.Iid<IPMSJob>(), collection = ComClient.Iid<IPMSOrderedCollection>();
            // Store is submitted with priority 1, so its status is 1; print below has priority 2
            // and status 2.
            client.submitJob("store", "STORE", ref dataObject, ComClient.PointerTo<IPMSDataObject>(new DataObject("parameters")), 1, "client", "now", "later", 7, ref job, out IntPtr stored);
            client.submitContextJob("print", "PRINT", ref dataObject, ComClient.PointerTo<IPMSDataObject>(new DataObject("context")), 2, "client", "now", "later", 8, ref job, out IntPtr printed);
            var (store, print) = ((Job)ComClient.PureBehind(stored), (Job)ComClient.PureBehind(printed));
            Assert.Equal(("store", "parameters", "client", "now", "later", 7, false), (store.Name, ((DataObject)store.Parameters).Type, store.Submitter, store.EarliestDT, store.LatestDT, store.RetainTime, store.IsContextJob));
            Assert.Equal(("PRINT", "context", true), (print.Type, ((DataObject)print.Parameters).Type, print.IsContextJob));
            // Each array is preceded by its length; types PRINT and STORE with status 2 select
            // print only.
            client.getJobs(2, new[] { "PRINT", "STORE" }, 1, new[] { 2 }, ref collection, out IntPtr printJobs);
            Assert.Equal(new[] { print }, Items(ComClient.PureBehind(printJobs)));
            // Print is eligible because its priority 2 beats store's 1.
            Assert.Same(print, Get<IPMSJob>(((IPMSJobQueueSchedule)client).getEligibleJob));
            // Deleting print leaves only store in getAllJobs and raises the removed event.
            client.deleteJob(ref job, printed);
            Assert.Equal(new[] { store }, Items(Get<IPMSOrderedCollection>(client.getAllJobs)));

            client.setDisablingMode(2);
            client.disabledMode();
            int disabled = Get(client.isDisabled);
            client.enabledMode();
            var autoDisable = (IPMSJobQueueAutoDisable)client;
            autoDisable.setAutoDisabled(1);
            // setDisablingMode(2) reads back as 2 and setAutoDisabled(1) as 1, while isDisabled
            // went 1, then 0.
            Assert.Equal(new[] { 2, 1, 0, 1 }, new[] { Get(client.getDisablingMode), disabled, Get(client.isDisabled), Get(autoDisable.isAutoDisabled) });
            // Each submit reports added, then eligible; the status events report disabled as 1,
            // then 0, while setDisablingMode and setAutoDisabled report nothing.
            Assert.Equal(new[] { "added store", "eligible store", "added print", "eligible print", "removed print", "disabled 1", "disabled 0" }, reported);

            Subscribe(wrapper, false, events);
            Assert.False(queue.HasSubscribers);
        }

        [Fact]
        public void AJobQueueWithoutAnEligibleJobGivesE_FAIL()
        {
            // An empty queue has no eligible job, so EligibleJob is null and getEligibleJob must
            // fail with E_FAIL.
            var client = Client<IPMSJobQueueSchedule>(typeof(CPMSJobQueue), new JobQueue());
            Guid job = ComClient.Iid<IPMSJob>();
            Assert.Equal(E_FAIL, Assert.Throws<COMException>(() => client.getEligibleJob(ref job, out _)).ErrorCode);
        }

        [Fact]
        public void AJobSchedulerCarriesQueuesJobsPerformersModesAndEvents()
        {
            var scheduler = new JobScheduler();
            var wrapper = ComClient.Wrap<CPMSJobScheduler>(scheduler);
            var client = ComClient.Use<IPMSJobScheduler>(ComClient.PointerTo<IPMSJobScheduler>(wrapper));
            var reported = new List<object>();
            var events = new (string, Delegate)[]
            {
                ("onJobQueueEligibleJobAvailable", new COMJobQueueEligibleJobEventHandler(job => reported.Add(ComClient.PureBehind(job)))),
                ("onJobSchedulerChanged", new COMJobSchedulerEventHandler(disabled => reported.Add(disabled))),
            };
            Subscribe(wrapper, true, events);

            // Sets MaxConcurrency to 2 and the retry count to 3.
            client.init(2, 3);
            var queue = new JobQueue();
            Guid jobQueue = ComClient.Iid<IPMSJobQueue>(), job = ComClient.Iid<IPMSJob>(), performer = ComClient.Iid<IPMSPerformer>();
            // addQueue hooks the scheduler to the queue's eligible-job event.
            client.addQueue(ref jobQueue, ComClient.PointerTo<IPMSJobQueue>(queue));
            // Submitting directly on the queue raises its eligible event, so the scheduler creates
            // a performer for the job and forwards the event to the client.
            IJob submitted = queue.SubmitJob("store", "STORE", new DataObject("parameters"), 1, "client", "now", "later", 7);
            // getPerformer and getJob must be inverse lookups through Running.
            client.getPerformer(ref job, ComClient.PointerTo<IPMSJob>(submitted), ref performer, out IntPtr itsPerformer);
            client.getJob(ref performer, itsPerformer, ref job, out IntPtr itsJob);
            Assert.Equal(new object[] { scheduler.Running[submitted], submitted }, new[] { ComClient.PureBehind(itsPerformer), ComClient.PureBehind(itsJob) });
            Assert.Equal(new[] { scheduler.Running[submitted] }, Items(Get<IPMSOrderedCollection>(client.getPerformers)));
            Assert.Equal(new[] { queue }, Items(Get<IPMSOrderedCollection>(client.getQueues)));
            // getNrJobs counts by status: store's priority 1 makes it the one job with status 1,
            // and no job has status 0.
            Assert.Equal(new[] { 2, 1, 0 }, new[] { Get(client.getMaxConcurrency), Get((out int s) => client.getNrJobs(1, out s)), Get((out int s) => client.getNrJobs(0, out s)) });

            client.setDisablingMode(2);
            client.disabledMode();
            int disabled = Get(client.isDisabled);
            client.enabledMode();
            Assert.Equal(new[] { 2, 1, 0 }, new[] { Get(client.getDisablingMode), disabled, Get(client.isDisabled) });
            // reported holds the forwarded eligible job, then the disabled flag as 1, then 0.
            Assert.Equal(new object[] { submitted, 1, 0 }, reported);

            Subscribe(wrapper, false, events);
            // Detaching through the wrapper must leave the scheduler without handlers.
            Assert.False(scheduler.HasSubscribers);
        }
    }
}
