/*
 * Exposes the process broker's IObjectBroker service to COM clients. The class derives from a
 * singleton wrapper base, and on external COM activation it takes the broker from its public
 * static Instance property by reflection instead of creating one. getObject checks the data
 * object's interface ID, unwraps the pointer, asks the broker for an object and returns it as the
 * interface the caller requested. It uses optional entry and exit logging and stores, logs and
 * rethrows any error.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.SystemController.ProcessBroker
{
	/// <summary> Wraps the ProcessBroker implementation of the IObjectBroker service for COM clients.
	///  </summary>
	[Guid("0D6EEF42-1F72-4295-AB00-4E4F9D20A738"),
	ComVisible(true),
	ClassInterface(ClassInterfaceType.None),
	ProgId("CPMSProcessBroker.EVM"),
	CPMSSingletonProxyAttribute]
	public class CPMSProcessBroker : ComSingletonBaseWrapper, IPMSObjectBroker
	{
		#region IPMSObjectBroker Members
	    /// <summary>
	    /// Casts the inner object with as, yielding null when it does not implement IObjectBroker.
	    /// </summary>
	    private IObjectBroker IObjectBrokerRef
		{
			get
			{
				return pureInnerObject as IObjectBroker;
			}
		}

		void IPMSObjectBroker.getObject(ref Guid riid , IntPtr pDataObjectInfo , ref Guid resriid , out IntPtr ppObject)
		{
			ppObject	= IntPtr.Zero;
			System.Exception exc = null;

			bool methodLogged = ComUtils.EntryExitLogging("IPMSObjectBroker");

			try
			{
				#region logging
				if (methodLogged)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSObjectBroker.GetObject");
				}
				#endregion 

				// riid describes the incoming pointer and must be the data object interface ID,
				// while resriid names the interface the result is returned as.
				ComUtils.CheckGUIDAndThrowException(riid , ComUtils.IPMSDataObjectGuid);
				object DataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pDataObjectInfo,"CPMSDataObject");
							
				var obj = IObjectBrokerRef.GetObject(DataObject as IDataObject);
				
				ComUtils.returnPureAsRequestedCOMInterface(obj , resriid , ref ppObject );

				
			}	
			catch (System.Exception e) 
			{
				// Stored so the finally block can log the exit together with the error before it
				// is rethrown below.
				exc = ComUtils.ParseException(e);
			}

			#region exit logging
			finally
			{
				if(methodLogged)
				{
					ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSObjectBroker.GetObject", exc);
				}
			}
			#endregion

			if( exc != null ) 
			{
				throw exc;
			}	
		}
		#endregion 


		public CPMSProcessBroker()  
		{
			try 
			{
				if(ComUtils.callContextIsExternalCOMActivation()) 
				{
					var classType =
						AssemblyUtil.GetType(
							"Zentevik.EvvaVex.Private.Services.SystemController.ProcessBroker.ProcessBroker");
					var instance =
						classType.GetProperty("Instance",
						System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
						System.Reflection.BindingFlags.GetProperty);
					// A static property needs no target, hence the null instance argument; the
					// value returned is the broker's shared instance, not a new object.
					PureDotnetObject = instance.GetValue(null, null);
				}
			} 
			catch (System.Exception e ) 
			{
				throw ComUtils.LogUnexpectedError (e, true);
			}
		}
	
		#region COM registration functions

		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type) 
		{
			// Registers this class's GUID, which matches its Guid attribute, through the shared
			// helper; the unregister function passes false with the same arguments.
			CustomRegistration.ComRegisterFunction(true , "{0D6EEF42-1F72-4295-AB00-4E4F9D20A738}", "{F92C42B8-6DA9-41c3-8B63-19BFA83CF4D3}", "Process Broker application" );
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type) 
		{
			CustomRegistration.ComRegisterFunction(false , "{0D6EEF42-1F72-4295-AB00-4E4F9D20A738}", "{F92C42B8-6DA9-41c3-8B63-19BFA83CF4D3}", "Process Broker application");
		}
		#endregion
	}
}
