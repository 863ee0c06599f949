/*
 * Exposes a .NET configuration data repository to COM clients as a singleton wrapper that
 * implements six COM interfaces. Each interface method casts the wrapped object held by the base
 * class to the matching .NET interface and forwards the call. Any returned object is handed back
 * as the COM interface the caller requested by `riid`. Every method follows one pattern: clear the
 * outputs, optionally log entry, forward the call, capture and translate any exception, log exit
 * in `finally`, and only then rethrow. The constructor creates the inner repository only for
 * external COM activation, and two static hooks register and unregister the class.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

#region " BEGIN CUSTOM CODE SECTION "
//
// Add "using" statements to reference namespaces that are external to the interface 
//
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

//
#endregion

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.ConfigDataBase
{
    [Guid("81C3DADF-5F8C-493f-B1B9-AC619228E68D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("CPMSSingletonFlexibleConfigDataRepository.EVM")]
    [CPMSSingletonProxy]
    public class CPMSSingletonFlexibleConfigDataRepository : ComSingletonBaseWrapper,
        IPMSDataAttributeFactory,
        IPMSDataAttributeValueFactory,
        IPMSDataObjectFactory,
        IPMSDataRepository,
        IPMSGetDataDictionary,
        IPMSVerifyUsability
    {

    #region " BEGIN MIDDLE CODE SECTION "
    //
    // Middle section of class, not code generated. Insert here any code which relates
    // to the overall structure of the class. Typically this
    // 
    //    - valuable constant fields and properties 
    //    - private variables and usually also properties for these
    //    - non-interface helper functions
    // 
#endregion
#region Interface IPMSDataAttributeFactory

		#region Method Definitions

		// Section  Method Definitions
		// ----------------------------

		/// <summary>
		/// helper to make the referencing more readable
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef { get { return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory; } }

		/// <summary>
		/// Forwards to `CreateDataAttribute`, casting the signed COM `Tag` to `UInt32`. In an
		/// unchecked context a tag of -1 arrives as 4294967295, and the bit pattern is kept. The
		/// new attribute is returned through `ppIDataAttribute` as the interface named by `riid`.
		/// </summary>
		void IPMSDataAttributeFactory.createDataAttribute(System.Int32
			Tag, System.Int32
			dorlelioRepresentation, System.Int32
			dicomRepresentation, System.String
			type, ref System.Guid riid, out System.IntPtr
			ppIDataAttribute)
		{
			// The out pointer is cleared before the `try`, so a caller that sees an exception is
			// never left holding an unassigned or stale pointer.
			ppIDataAttribute = System.IntPtr.Zero;
			Exception lastException = null;
			// The logging switch is read once per call, keyed by interface name, so the entry and
			// exit records for one call always agree on whether they are written.
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
				// Each access to the `Ref` property repeats the `as` cast on the inner object. A
				// null result means the inner object lacks that .NET interface, and the call fails
				// with `FailException` instead of forwarding.
				object result = null; if (IDataAttributeFactoryRef != null)
				{
					result = IDataAttributeFactoryRef.CreateDataAttribute((UInt32)Tag, 
						dorlelioRepresentation, 
						dicomRepresentation, 
						type);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				}
				// Converts the plain .NET result into the COM interface identified by `riid` and
				// writes the resulting pointer into the out parameter.
				ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttribute);
			}
			catch (Exception exception)
			{
				// The exception is stored instead of rethrown here so that the `finally` block can
				// pass it to `LogExit`, recording the failure alongside the exit.
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", lastException);
			}
			if (lastException != null)
			{
				// Rethrowing only after `finally` guarantees the exit log entry is written before
				// the exception reaches the COM caller.
				throw lastException;
			}
		}

		#endregion
#endregion

#region Interface IPMSDataAttributeValueFactory

		#region Method Definitions

		// Section  Method Definitions
		// ----------------------------

		/// <summary>
		/// helper to make the referencing more readable
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef { get { return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory; } }

		/// <summary>
		/// The parameter order differs from `createDataAttribute`: the representation comes first
		/// and `Tag` second, and the forwarded call keeps that same order. `Tag` is cast to
		/// `UInt32` as in the attribute factory.
		/// </summary>
		void IPMSDataAttributeValueFactory.createDataAttributeValue(System.Int32
			dorlelioRepresentation, System.Int32
			Tag, System.String
			type, ref System.Guid riid, out System.IntPtr
			ppIDataAttributeValue)
		{
			ppIDataAttributeValue = System.IntPtr.Zero;
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
				object result = null; if (IDataAttributeValueFactoryRef != null)
				{
					result = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, 
						(UInt32)Tag, 
						type);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataAttributeValue);
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion
#endregion

#region Interface IPMSDataObjectFactory

		#region Method Definitions

		// Section  Method Definitions
		// ----------------------------

		/// <summary>
		/// helper to make the referencing more readable
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef { get { return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory; } }

		/// <summary>
		/// Creates a data object from the `type` string alone and returns it as the interface named
		/// by `riid`. `ppIDataObject` stays zero if the call fails.
		/// </summary>
		void IPMSDataObjectFactory.createDataObject(System.String
			type, ref System.Guid riid, out System.IntPtr
			ppIDataObject)
		{
			ppIDataObject = System.IntPtr.Zero;
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
				object result = null; if (IDataObjectFactoryRef != null)
				{
					result = IDataObjectFactoryRef.CreateDataObject(type);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataObject);
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion
#endregion

#region Interface IPMSDataRepository

		#region Method Definitions

		// Section  Method Definitions
		// ----------------------------

		/// <summary>
		/// helper to make the referencing more readable
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepository IDataRepositoryRef { get { return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IDataRepository; } }

		/// <summary>
		/// Asks the inner repository for a connection and hands it back as the interface named by
		/// `riid`. If no inner repository interface is found, the pointer stays zero and
		/// `FailException` is raised after logging.
		/// </summary>
		void IPMSDataRepository.connectToRepository(ref System.Guid riid, out System.IntPtr
			ppIDataRepositoryConnection)
		{
			ppIDataRepositoryConnection = System.IntPtr.Zero;
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository");
				object result = null; if (IDataRepositoryRef != null)
				{
					result = IDataRepositoryRef.ConnectToRepository();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataRepositoryConnection);
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.connectToRepository", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}
		/// <summary>
		/// Takes no out value. The incoming COM pointer is wrapped as a .NET object and passed to
		/// the inner repository's `Init`.
		/// </summary>
		void IPMSDataRepository.init(ref System.Guid riid, System.IntPtr
			pIDataObject)
		{
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSDataRepository");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init");
				// Rejects any `riid` other than the data-object interface id before the pointer is
				// touched, because the pointer is interpreted according to that id.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				// Wraps the raw COM pointer in a .NET wrapper. The `as` cast below passes null to
				// `Init` if that wrapper is not an `IDataObject`.
				object idataobject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown");
				if (IDataRepositoryRef != null)
				{
					IDataRepositoryRef.Init(idataobject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
				}
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepository.init", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion
#endregion

#region Interface IPMSGetDataDictionary

		#region Method Definitions

		// Section  Method Definitions
		// ----------------------------

		/// <summary>
		/// helper to make the referencing more readable
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef { get { return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary; } }

		/// <summary>
		/// Returns the inner object's `Dictionary` property as the COM interface chosen by `riid`.
		/// No work is done here beyond reading that property.
		/// </summary>
		void IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out System.IntPtr
			ppIDataDictionary)
		{
			ppIDataDictionary = System.IntPtr.Zero;
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
				object result = null; if (IGetDataDictionaryRef != null)
				{
					result = IGetDataDictionaryRef.Dictionary;
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
				ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIDataDictionary);
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}
		/// <summary>
		/// Returns the three parts that identify the data dictionary as separate strings, read from
		/// three properties of the same inner interface.
		/// </summary>
		void IPMSGetDataDictionary.getDataDictionaryId(out System.String
			pbstrVersion, out System.String
			pbstrIssuer, out System.String
			pbstrModality)
		{
			// All three strings are nulled up front, so on failure the caller gets nulls rather
			// than partial values.
			pbstrModality = pbstrIssuer = pbstrVersion = null;
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				if (IGetDataDictionaryRef != null)
				{
					// Each property is read and cast to `String` in order. If one read throws, the
					// later outputs are not assigned, and the exception is rethrown after logging.
					pbstrVersion = (System.String)(IGetDataDictionaryRef.DataDictionaryIdVersion);
					pbstrIssuer = (System.String)(IGetDataDictionaryRef.DataDictionaryIdIssuer);
					pbstrModality = (System.String)(IGetDataDictionaryRef.DataDictionaryIdModality);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion
#endregion

#region Interface IPMSVerifyUsability

		#region Method Definitions

		// Section  Method Definitions
		// ----------------------------

		/// <summary>
		/// helper to make the referencing more readable
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IVerifyUsability IVerifyUsabilityRef { get { return this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository.IVerifyUsability; } }

		/// <summary>
		/// Adapts the .NET `bool`/`UInt32` result to COM-friendly integers. `pUsableResult` is 1
		/// when usable and 0 otherwise. `pStatusCode` is the status reinterpreted as `Int32`, so in
		/// an unchecked context 0x80000000 becomes -2147483648.
		/// </summary>
		void IPMSVerifyUsability.verifyUsability(out System.Int32
			pUsableResult, out System.Int32
			pStatusCode, out System.String
			pStatusText)
		{
			// Defaults of null, 0 and 0 are what the caller sees if the inner object is missing or
			// the call throws before the conversions below run.
			pStatusText = null;
			pStatusCode = 0;
			pUsableResult = 0;
			Exception lastException = null;
			bool bGenerateLog = ComUtils.EntryExitLogging("IPMSVerifyUsability");
			try
			{
				if (bGenerateLog) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability");
				UInt32 statusCode = 0;
				bool usable = false;
				if (IVerifyUsabilityRef != null)
				{
					// `pStatusText` is passed straight through as the inner call's out argument.
					// The status code goes through a local because its type differs from the COM
					// parameter.
					usable = IVerifyUsabilityRef.VerifyUsability(out statusCode,out pStatusText);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
				}
				// These conversions run only after the inner call returned normally.
				pUsableResult = usable ? 1 : 0;
				pStatusCode = (int) statusCode;
			}
			catch (Exception exception)
			{
				lastException = ComUtils.ParseException(exception);
			}
			finally
			{
				if (bGenerateLog) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSVerifyUsability.verifyUsability", lastException);
			}
			if (lastException != null)
			{
				throw lastException;
			}
		}

		#endregion
#endregion

#region " BEGIN CUSTOM CODE SECTION "
//
// Add additional code that cannot be included in the seperated specific sections of this class. 
// Typically this code is related to the source code Tag's "Includes" and "Implements".
//
/// <summary>
/// The standard constructor needed for this COM/.Net wrapper class
/// </summary>
    public CPMSSingletonFlexibleConfigDataRepository()        
        {
            // Resolves the repository implementation by its type name at runtime rather than by a
            // compile-time reference. An inner instance is created only when the activation comes
            // from an external COM caller; otherwise none is assigned here.
            try
            {
                System.Type factoryType = null;
                factoryType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.ConfigDataBase.ConfigDataRepository");
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					this.PureDotnetObject =
						System.Activator.CreateInstance(factoryType);
				}
            }
            catch (Exception exception)
            {
                // Any failure while resolving or instantiating the type is logged and rethrown
                // through `LogUnexpectedError`, so construction fails rather than yielding a
                // wrapper without an inner object.
                throw ComUtils.LogUnexpectedError(exception, true);
            }
        }
 
 /// <summary>
 /// Invoked during COM registration of the assembly. It passes `true` together with this class's
 /// id, a second GUID, and a description to the shared registration helper.
 /// </summary>
 [ComRegisterFunction]
 public static void COMRegisterFunction(Type type)
 {
   CustomRegistration.ComRegisterFunction(true, "{81C3DADF-5F8C-493f-B1B9-AC619228E68D}", "{8B40B8E7-566B-4935-8E0A-0A70C4C1A928}", "Configuration application based on Flexible Repository");
 }
 /// <summary>
 /// The same helper with `false` reverses the registration. The arguments must stay identical to
 /// the register call so that the same entries are removed.
 /// </summary>
 [ComUnregisterFunction]
 public static void COMUnregisterFunction(Type type)
 {
   CustomRegistration.ComRegisterFunction(false, "{81C3DADF-5F8C-493f-B1B9-AC619228E68D}", "{8B40B8E7-566B-4935-8E0A-0A70C4C1A928}", "Configuration application based on Flexible Repository");
 }

		//
		#endregion
    }
}
