/*
 * Defines the COM-visible class: its registration hooks, its constructor and typed access to the
 * wrapped .NET object. The constructor looks up the service type by name and creates the inner
 * object only for external COM activation. The IPMSDataControl calls then reach that object
 * through IDataControlRef. The declared COM source interface exposes the state-changed
 * notifications.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.SystemStateInfoHandler
{
	/// <summary>
	/// CPMSSystemStateInfoHandler implementation.
	/// </summary>
	[ProgId("CPMSSystemStateInfoHandler.EVM")]
	[ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.IPMSFieldServiceStateChangedNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("B40A1C48-59E4-4fd6-86F9-8BC448CB9DC7")]
	public partial class CPMSSystemStateInfoHandler : ComBaseWrapper
	{
		#region Interface Properties

		#region IPMSDataControl Properties

		/// <summary>
		/// The check runs on every access, so a wrapped object that lacks IDataControl fails with a
		/// FailException naming its type instead of returning null.
		/// </summary>
		private IDataControl IDataControlRef
		{
			get 
			{
				if (!(pureInnerObject is IDataControl))
				{
					throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IDataControl");
				}

				return pureInnerObject as IDataControl; 
			}
		}



		#endregion

		#endregion

		#region Constructors

		public CPMSSystemStateInfoHandler()//constructor
		{
			try
			{
				Type typeOfAssembly = null;

				typeOfAssembly = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.FSF.Server.SystemStateInfoHandler.SystemStateInfoHandler");

				// For any other activation path this constructor leaves PureDotnetObject unset.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					this.PureDotnetObject = Activator.CreateInstance(typeOfAssembly);
				}
			}
			catch (Exception e)
			{
				// Any failure in the type lookup or creation goes through
				// ComUtils.LogUnexpectedError, and the exception it returns is thrown to the
				// activating caller.
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}

		#endregion

		#region COM Registration and Unregistration

		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)// type is required
		{
			// True selects registration; the first GUID matches the Guid attribute on this class.
			CustomRegistration.ComRegisterFunction(true, "{B40A1C48-59E4-4fd6-86F9-8BC448CB9DC7}", "{CBE3103A-4EC5-4e05-A779-362379F68BFB}", "System State Information Handler");
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)// type is required
		{
			// Calls the same helper with false, passing the same GUIDs and description as
			// registration.
			CustomRegistration.ComRegisterFunction(false, "{B40A1C48-59E4-4fd6-86F9-8BC448CB9DC7}", "{CBE3103A-4EC5-4e05-A779-362379F68BFB}", "System State Information Handler");
		}

		#endregion
	}
}
