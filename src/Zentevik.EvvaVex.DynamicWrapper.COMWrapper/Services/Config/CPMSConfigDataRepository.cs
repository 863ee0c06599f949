/*
 * Exposes a configuration data repository to COM clients by forwarding each COM interface call to
 * a .NET implementation object. The constructor creates that implementation only when the call
 * context reports an external COM activation. Each interface method then casts the base class's
 * pureInnerObject to the matching .NET interface and calls it. It converts the returned object
 * into the COM interface the caller asked for with riid and writes the result to the out pointer.
 * Every method follows the same order: optional entry logging, the call, exception parsing,
 * optional exit logging, and then a rethrow after the exit log.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.Config
{
	// With ClassInterfaceType.None no class interface is generated, so COM clients can reach this
	// object only through the interfaces it implements.
	[ClassInterface (ClassInterfaceType.None)]  // Custom interfaces 
	[ProgId ("CPMSConfigDataRepository.EVM")]  // Necessary to create Application Config
	[ComVisible(true)]  
	[Guid("6F8C5383-B3B1-11d3-8CCF-00C04F9DE824")] // uuidgen

	#region crc_Class

	public class CPMSConfigDataRepository : ComBaseWrapper, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSDataRepository, IPMSGetDataDictionary 
	{
 
		#region constructors_initializers_destructor

		/// <summary>
		/// Wraps any failure in ComUtils.LogUnexpectedError and throws the result, so a failed
		/// creation is logged before it reaches the COM activator.
		/// </summary>
		public CPMSConfigDataRepository()
		{
			try {
				Type classType = null;

				// The implementation type is resolved by its full name at runtime, so renaming or
				// moving that class means this string must change too.
				classType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.Config.ConfigDataRepository");

				// When the context is not an external COM activation, no implementation object is
				// created here.
				if (ComUtils.callContextIsExternalCOMActivation()) {
					PureDotnetObject = Activator.CreateInstance(classType); 
				}
			}
			catch (System.Exception e) {
				// Constructors of Implementation classes should always log every unexpected error 
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}
		#endregion

        #region registration and link to dll

        // Registration of components is executed by using a script
        // evvavex/COM/Services/Address/BaseAddress/CreateAndRegisterAllComponents.mcmd.
        // Depending on the project, components can be compiled in the root or in a build
        // directory beneath the project. Type Get-Command Create-And-Register-All-Components-Interactive
        // to get a better idea on how to alter this script.
        // To manually (un)register components, use the function COMRegisterFunction.

        /// <summary>
		/// COM object registration support.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type) {
			// The first GUID must stay identical to the class's Guid attribute, and the same three
			// values must be passed again on unregistration.
			CustomRegistration.ComRegisterFunction(true, "{6F8C5383-B3B1-11d3-8CCF-00C04F9DE824}", "{4C6E9CA3-B3A5-11d3-8CCF-00C04F9DE824}", "Configuration application");
		}

		/// <summary>
		/// COM object unregistration support.
		/// </summary>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type) {			
			// Unregistration calls the same helper as registration, with the flag set to false and
			// the same GUIDs and description.
			CustomRegistration.ComRegisterFunction(false, "{6F8C5383-B3B1-11d3-8CCF-00C04F9DE824}", "{4C6E9CA3-B3A5-11d3-8CCF-00C04F9DE824}", "Configuration application");
		}
		#endregion

		#region interfaces methods
		// Interfaces definition

		// Interfaces defined in this Class as public 
		//      IPMSDataAttributeFactory
		//      IPMSDataAttributeValueFactory
		//      IPMSDataObjectFactory
		//      IPMSDataRepository
		//      IPMSGetDataDictionary

		private IDataAttributeFactory IDataAttributeFactoryRef {
			// Returns null when the inner object does not implement the interface, which sends the
			// caller into its FailException branch.
			get { return pureInnerObject as IDataAttributeFactory; }
		}

		// interface IPMSDataAttributeFactory
		void IPMSDataAttributeFactory.createDataAttribute(int Tag,
				int dorlelioRepresentation,
				int dicomRepresentation,
				String type, 
				ref Guid riid, out IntPtr ppIDataAttribute) 
		{

			// The out pointer is set to IntPtr.Zero first, so the C# out rule is met and it stays
			// zero when the call fails.
			ppIDataAttribute = IntPtr.Zero;
			Exception ex = null;
			// The logging switch is read once per call, so the entry log and the exit log in
			// finally always agree.
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSDataAttributeFactory"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
				}

				object innerpureretval = null;
				// invoke revealed interface methods
				if (IDataAttributeFactoryRef != null) {
					// Tag goes from int to uint. In the default unchecked context a negative value
					// wraps, so -1 arrives as 4294967295.
					innerpureretval = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag,
																						dorlelioRepresentation,
																						dicomRepresentation,
																						type);
				}
				else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				}

				// convert method results to requested Interface
				ComUtils.returnPureAsRequestedCOMInterface(innerpureretval, riid, ref ppIDataAttribute);
			}
			catch (Exception e) {
				// The exception is parsed and held, not thrown here, so the finally block can
				// first record it in the exit log.
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					// ex is null on success, so the exit log records the outcome of the call
					// either way.
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", ex);
				}
			}

			if (ex != null) {
				// The held exception is rethrown only after exit logging has finished.
				throw ex;
			}
			return;
		}


		private IDataAttributeValueFactory IDataAttributeValueFactoryRef {
			get { return pureInnerObject as IDataAttributeValueFactory; }
		}

		// interface IPMSDataAttributeValueFactory
		void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation,
				int Tag,
				String type, 
				ref Guid riid, out IntPtr ppIDataAttributeValue) 
		{

			// Zeroed before any work, so a failed call hands back a null interface pointer.
			ppIDataAttributeValue = IntPtr.Zero;
			Exception ex = null;
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
				}

				object innerpureretval = null;
				// invoke revealed interface methods
				if (IDataAttributeValueFactoryRef != null) {
					// The argument order here is representation then Tag, the reverse of
					// createDataAttribute. Tag is again cast to uint.
					innerpureretval = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation,
																						(uint)Tag,
																						type);
				}
				else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				}

				// convert method results to requested Interface
				ComUtils.returnPureAsRequestedCOMInterface(innerpureretval, riid, ref ppIDataAttributeValue);
			}
			catch (Exception e) {
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", ex);
				}
			}

			if (ex != null) {
				throw ex;
			}
			return;
		}


		private IDataObjectFactory IDataObjectFactoryRef {
			get { return pureInnerObject as IDataObjectFactory; }
		}

		// interface IPMSDataObjectFactory
		void IPMSDataObjectFactory.createDataObject(String type, ref Guid riid, out IntPtr ppIDataObject) 
		{

			// Zeroed first so that a failed call leaves the caller no stale pointer.
			ppIDataObject = IntPtr.Zero;
			Exception ex = null;
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSDataObjectFactory"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
				}

				object innerpureretval = null;
				// invoke revealed interface methods
				if (IDataObjectFactoryRef != null) {
					// The type string is passed through unchanged, and the inner factory alone
					// decides what object it builds.
					innerpureretval = IDataObjectFactoryRef.CreateDataObject(type);
				}
				else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}

				// convert method results to requested Interface
				ComUtils.returnPureAsRequestedCOMInterface(innerpureretval, riid, ref ppIDataObject);
			}
			catch (Exception e) {
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", ex);
				}
			}

			if (ex != null) {
				throw ex;
			}
			return;
		}


		private IDataRepository IDataRepositoryRef {
			get { return pureInnerObject as IDataRepository; }
		}

		// interface IPMSDataRepository
		void IPMSDataRepository.connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection) 
		{

			// Starts as IntPtr.Zero and gets a value only if the connection and the interface
			// conversion both succeed.
			ppIDataRepositoryConnection = IntPtr.Zero;
			Exception ex = null;
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSDataRepository"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository");
				}

				object innerpureretval = null;
				// invoke revealed interface methods
				if (IDataRepositoryRef != null) {
					// The connection object returned by the implementation is handed back in
					// whatever COM interface riid requests.
					innerpureretval = IDataRepositoryRef.ConnectToRepository();
				}
				else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}

				// convert method results to requested Interface
				ComUtils.returnPureAsRequestedCOMInterface(innerpureretval, riid, ref ppIDataRepositoryConnection);
			}
			catch (Exception e) {
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.connectToRepository", ex);
				}
			}

			if (ex != null) {
				throw ex;
			}
			return;
		}

		void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject) 
		{

			// init returns nothing, so there is no out parameter to reset before the work starts.
			Exception ex = null;
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSDataRepository"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init");
				}

				// Checks riid against the data-object GUID before touching the raw pointer, so a
				// pointer of another interface type is rejected up front.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Wraps the incoming COM pointer in a .NET object so the implementation can be
				// called with managed types.
				object pureinnerIDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor( pIDataObject, "unknown");

				// invoke revealed interface methods
				if (IDataRepositoryRef != null) {
					// The as cast gives null if the wrapper does not implement IDataObject, and
					// Init then receives null and not an exception from this line.
					IDataRepositoryRef.Init(pureinnerIDataObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}

			}
			catch (Exception e) {
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepository.init", ex);
				}
			}

			if (ex != null) {
				throw ex;
			}
			return;
		}


		private IGetDataDictionary IGetDataDictionaryRef {
			get { return pureInnerObject as IGetDataDictionary; }
		}

		// interface IPMSGetDataDictionary
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary) 
		{

			// Zeroed so that a failed lookup returns no dictionary pointer.
			ppIDataDictionary = IntPtr.Zero;
			Exception ex = null;
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSGetDataDictionary"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
				}

				object innerpureretval = null;
				// invoke revealed interface methods
				if (IGetDataDictionaryRef != null) {
					// The dictionary is read from a property, not a method, and is converted to
					// the riid interface the same way as the factory results.
					innerpureretval = IGetDataDictionaryRef.Dictionary;
				}
				else {
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}

				// convert method results to requested Interface
				ComUtils.returnPureAsRequestedCOMInterface(innerpureretval, riid, ref ppIDataDictionary);
			}
			catch (Exception e) {
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", ex);
				}
			}

			if (ex != null) {
				throw ex;
			}
			return;
		}

		void IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality) 
		{

			// All three strings start as null, as the out rule requires, and stay null if the
			// inner object is missing.
			pbstrVersion = pbstrIssuer = pbstrModality = null;
			Exception ex = null;
			bool ent_ex_log = (ComUtils.EntryExitLogging("IPMSGetDataDictionary"));
			try {
				if (ent_ex_log) {
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				}

				// invoke revealed interface methods
				if (IGetDataDictionaryRef != null) {
					// The three identity parts are read one after another from separate
					// properties. If one read throws, the exception is rethrown after exit
					// logging.
					pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
					pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
					pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;				}
				else {
					// Follows the same failure path as the other methods, using FailException when
					// the inner object lacks IGetDataDictionary.
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}

			}
			catch (Exception e) {
				ex = ComUtils.ParseException(e);
			}
			finally {
				if (ent_ex_log) {
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", ex);
				}
			}

			if (ex != null) {
				throw ex;
			}
			return;
		}

		#endregion
	}
	#endregion
}
