using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.SystemStateMachine.SMInterfaceImpl
{
	/// <summary>
	/// This wraps Zentevik.EvvaVex.Private.Services.FSF.Server.SystemStateMachine.SMInterfaceImpl.CPMSFSSystemStateMachine to serve as a raw COM class with no ctor arguments.
	/// It wraps the corresponding managed class by aggregating an object of it to expose its (COM-enabled) interfaces by delegating calls to it.
	/// This is created dynamically on-the-fly and compiled in-memory by the DynamicWrapperCompiler.
	/// Note that this depends on the correct inteface hierarchy defined in the original class. Changes made later in the original class may require
	/// changes to the interface hierarchy and then those will need to be changed here as well.
	/// Note also that this supports a constructor that takes a Object as it params, and will cast the params to those types declared in the
	/// constructor the managed class that it wraps. Extra or less parameters can be handled either by turning off the CallNewOnConstruction to
	/// turn off construction or by providing a custom ctor here manaully.
	/// 
	/// Support note: A common error returned is like 'COM class does not support such and such interface (for example, 'IFoo').'
	/// Likely causes: 
	/// (1) The managed class does not support IFoo
	/// (2) Either this class is aggregating the wrong class that does not implement IFoo, or this class' ctor should have called CallNew.
	/// This class tried to query for IFoo but failed because that interface was either not implemented or not exposed.
	/// It is also possible that the above may result because no pureInnerObject is present, which is very possible if COMActivationContext.IsExternalCOMActivation()
	/// returns true for an internal case. Usually, pureInnerObject is created by MIP boostrapping as per the CLRActivationAttributes.
	/// </summary>
	[CPMSSingletonProxy()]
	[ClassInterface(ClassInterfaceType.None)] // Make sure no default interface is generated
	[Guid("19088ACA-C89E-4253-BEE1-05451B5718A1")]
	[ProgId("CPMSFSSystemStateMachine.EVM")]
	[ComVisible(true)]
	public class CPMSFSSystemStateMachine : Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.ComSingletonBaseWrapper, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.IPMSFSSystemStateMachine
	{
		private Zentevik.EvvaVex.Private.Interfaces.Services.FSF.IFSSystemStateMachine IFSSystemStateMachineRef 
		{
			get
			{ 
				// Make the cast on demand instead of in constructor, to make it flexible to allow the class to support
				// the interface later when code is updated. However, this means there is additional performance hit.
				if (!(pureInnerObject is Zentevik.EvvaVex.Private.Interfaces.Services.FSF.IFSSystemStateMachine))
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support Interface IFSSystemStateMachine");
				}
				return pureInnerObject as Zentevik.EvvaVex.Private.Interfaces.Services.FSF.IFSSystemStateMachine; // cast as same so no need to caste each time.                   
			}
		}


		#region IPMSFSSystemStateMachine Member

		// Interface inherited: Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.IPMSFSSystemStateMachine

		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.IPMSFSSystemStateMachine.ManageFieldServiceCommand(ref Guid riid, IntPtr pIFSCommand)
		{
			Exception exc = null;
			bool isLoggingActive = ComUtils.EntryExitLogging("IPMSFSSystemStateMachine");		
			try
			{
				if (isLoggingActive) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.ManageFieldServiceCommand");
				// The pointer is wrapped as a CPMSDataObject. If that wrapper is not an
				// IDataObject, "as" gives null and the null is passed to the state machine.
				object pureInputFSCommandDataObjectAsObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIFSCommand, "CPMSDataObject");
				IFSSystemStateMachineRef.ManageFieldServiceCommand(pureInputFSCommandDataObjectAsObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);
			}
			catch (Exception e)
			{
				// Kept rather than thrown so LogExit can record it. It is rethrown after the
				// finally block.
				exc = ComUtils.ParseException(e);
			}
			finally
			{
				if (isLoggingActive)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.ManageFieldServiceCommand", exc);
				}
			}
			if (exc != null)
			{
				throw exc;
			}
		}

		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.IPMSFSSystemStateMachine.IsCommandAllowed(ref Guid riid, IntPtr pIFSCommand, ref Guid resriid, 
			out IntPtr ppIResult)
		{
			// Zeroed first so ppIResult is a null pointer on every path where the conversion below
			// does not run.
			ppIResult = IntPtr.Zero;
			object pureIResult = null;
			Exception exc = null;
			bool isLoggingActive = ComUtils.EntryExitLogging("IPMSFSSystemStateMachine");
			try
			{
				if (isLoggingActive) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.IsCommandAllowed");
				// MIP Package only supports IID_IPMSDataObject. Any other interface request should generate error.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				object pureInputFSCommandDataObjectAsObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIFSCommand, "CPMSDataObject");
				// The inner state machine's answer is returned as an object and only turned into a
				// COM pointer below.
				pureIResult = IFSSystemStateMachineRef.IsCommandAllowed(pureInputFSCommandDataObjectAsObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);

				// Need to return the result as the requested interface in resriid. 
				// Only [out] IPMSDataObject is supported by MIP pckage. Any other interface request should generate error.
				ComUtils.returnPureAsRequestedCOMInterface(pureIResult, resriid, ref ppIResult);

			}
			catch (Exception e)
			{
				// Same capture-log-rethrow order as ManageFieldServiceCommand.
				exc = ComUtils.ParseException(e);
			}
			finally
			{
				if (isLoggingActive)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSFSSystemStateMachine.IsCommandAllowed", exc);
				}
			}
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion

		#region ctors

		/// <summary>
		/// Constructor that allow no parameters. Uses a built in object reference if present; otherwise creates one.
		/// </summary>
		public CPMSFSSystemStateMachine():base()
		{
			// aggregate a new object of the pure dotnet class that this wrapper wraps 
			try
			{
				if (ComUtils.callContextIsExternalCOMActivation()) // Only do this in this case, since otherwise, the outer class will take care of setting this property
				{
					// The type is resolved by full name, so the implementing assembly need not be
					// referenced at compile time.
					Type typeUA = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.FSF.Server.SystemStateMachine.SMInterfaceImpl.SystemStateMachine");
					// GetMethod with only a name finds public methods only. If none exists, it
					// returns null and the Invoke below throws, and the catch turns that into a
					// logged error. A second public overload named GetInstance makes this call
					// throw AmbiguousMatchException.
					System.Reflection.MethodInfo getInstanceMethod = typeUA.GetMethod("GetInstance");
					// A null target and null arguments mean GetInstance must be static and
					// parameterless. Every externally activated wrapper takes its inner object
					// from this call instead of constructing one.
					this.PureDotnetObject = getInstanceMethod.Invoke(null, null);
				} 
				// Interfaces will be extracted on demand later and run-time cast automatically when the property IFSSystemStateMachineRef is called.
			}

			catch (Exception e)
			{
				// Any reflection or GetInstance failure is logged and rethrown, so COM activation
				// fails instead of leaving a wrapper with no inner object.
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}
		#endregion	

		#region Custom registration
		/// <summary>
		/// Must equal the class's Guid attribute; registration writes under this CLSID.
		/// </summary>
		private static readonly String CLSIDGuid = "{19088ACA-C89E-4253-BEE1-05451B5718A1}";
		/// <summary>
		/// The category this class is registered in. It differs from the one used by
		/// CPMSSystemStateInfoHandler.
		/// </summary>
		private static readonly String CatIDGuid = "{7D316AF0-D43C-47d9-B781-737329036EEA}";
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(true, CLSIDGuid, CatIDGuid, "SystemState Machine");
		}
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Unregistration goes through the same function with false and must pass the same
			// CLSID and category as registration.
			CustomRegistration.ComRegisterFunction(false, CLSIDGuid, CatIDGuid, "SystemState Machine");
		}

		#endregion

	}
}
