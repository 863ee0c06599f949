/*
 * Exposes a .NET host object broker to COM clients through two interfaces: one creates data
 * objects by type name, and the other returns an object for a given data object. The constructor
 * resolves the inner broker type by name and creates an instance only when COM activates the class
 * from outside. Both interface methods follow the same sequence: zero the out pointer, optionally
 * log entry, delegate to the wrapped inner object cast to the matching .NET interface, and hand
 * back the result as the requested COM interface pointer. Any exception is converted by
 * ComUtils.ParseException, recorded at exit logging, and then rethrown.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Applications.Utilities
{
	using System;
	using System.Runtime.InteropServices;

	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ObjectBroker;
	using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
	using Zentevik.EvvaVex.Public.Exceptions;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
	using Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker;

	[ComVisible(true)]
	[ProgId("CPMSHostObjectBroker")]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("EC842B97-7141-4DDF-8B9F-3F3EBECD1C6C")]
	public class CPMSHostObjectBroker : ComBaseWrapper,
		IPMSDataObjectFactory,
		IPMSObjectBroker
	{
		#region IPMSDataObjectFactory Members

		/// <summary>
		/// This is null when the wrapped inner object does not implement IDataObjectFactory, which
		/// createDataObject checks before calling it.
		/// </summary>
		private IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
				return pureInnerObject as IDataObjectFactory;
			}
		}

		void IPMSDataObjectFactory.createDataObject(string type,
			ref Guid riid,
			out IntPtr ppIDataObject)
		{
			// This is set before anything can throw, so the caller gets a zero pointer if the call
			// fails.
			ppIDataObject = IntPtr.Zero;

			Exception threadException = null;

			bool log = ComUtils.EntryExitLogging("IPMSDataObjectFactory");

			try
			{
				if (log)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName,
						GetType().Name,
						"IPMSDataObjectFactory.createDataObject");
				}

				object dataObject = null;

				if (IDataObjectFactoryRef != null)
				{
					dataObject = IDataObjectFactoryRef.CreateDataObject(type);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName +
						" does not support interfaces IDataObjectFactoryRef" +
						" or IPMSDataObjectFactoryRef");
				}

				ComUtils.returnPureAsRequestedCOMInterface(dataObject,
					riid,
					ref ppIDataObject);
			}
			catch (Exception e)
			{
				// The converted exception is held here rather than thrown, so the finally block
				// can pass it to LogExit.
				threadException = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName,
						GetType().Name,
						"IPMSDataObjectFactory.createDataObject",
						threadException);
				}
			}

			// The exception is thrown only after exit logging has recorded it.
			if (threadException != null)
			{
				throw threadException;
			}
		}
		#endregion

		#region IPMSObjectBroker Members

		private IObjectBroker IObjectBrokerRef
		{
			get
			{
				return pureInnerObject as IObjectBroker;
			}
		}

		void IPMSObjectBroker.getObject(ref Guid riid,
			IntPtr pDataObjectInfo,
			ref Guid resriid,
			out IntPtr ppObject)
		{
			ppObject = IntPtr.Zero;

			Exception threadException = null;

			bool log = ComUtils.EntryExitLogging("IPMSObjectBroker");

			try
			{
				if (log)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName,
						GetType().Name,
						"IPMSObjectBroker.GetObject");
				}

				// riid must equal ComUtils.IPMSDataObjectGuid, and this check runs before
				// pDataObjectInfo is wrapped.
				ComUtils.CheckGUIDAndThrowException(riid,
					ComUtils.IPMSDataObjectGuid);

				// This turns the raw COM pointer into a .NET wrapper, using the "CPMSDataObject"
				// name.
				object pureDataObject =
					PureDotnetWrapperFactory.GetPureDotnetWrapperFor(
					pDataObjectInfo,
					"CPMSDataObject");

				// If the wrapper does not implement IDataObject, the as cast yields null, and that
				// null is what reaches GetObject.
				object retObject =
					IObjectBrokerRef.GetObject(pureDataObject as IDataObject);

				ComUtils.returnPureAsRequestedCOMInterface(retObject,
					resriid,
					ref ppObject);
			}
			catch (Exception e)
			{
				threadException = ComUtils.ParseException(e);
			}
			finally
			{
				if (log)
				{
					ComUtils.LogExit(GetType().Assembly.FullName,
						GetType().Name,
						"IPMSObjectBroker.GetObject",
						threadException);
				}
			}

			if (threadException != null)
			{
				throw threadException;
			}
		}

		#endregion

		public CPMSHostObjectBroker()
		{
			try
			{
				Type type = null;

				// The inner broker type is looked up at runtime by its full name.
				type = AssemblyUtil.GetType(
					"Zentevik.EvvaVex.Private.Applications.Utilities.HostObjectBroker");

				// The inner object is only created for external COM activation; on other paths
				// PureDotnetObject is not set here.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					PureDotnetObject =
						Activator.CreateInstance(type);
				}
			}
			catch (Exception exception)
			{
				// Construction failures are logged, and the exception returned by
				// LogUnexpectedError is thrown.
				throw ComUtils.LogUnexpectedError(exception, true);
			}
		}

		#region COM Registration

		/// <summary>
		/// The COM Registration Function
		/// </summary>
		/// <param name="type">The type being registered</param>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// The first argument is true to register; the CLSID matches the class's Guid
			// attribute.
			CustomRegistration.ComRegisterFunction(true,
				"{EC842B97-7141-4DDF-8B9F-3F3EBECD1C6C}", // CPMSHostObjectBroker CLSID
				"{AA69D062-884E-4002-957E-D03F6F4F488D}", // PMW Host Object Broker
				"PMW Host Object Broker");
		}

		/// <summary>
		/// The COM Unregistration Function
		/// </summary>
		/// <param name="type">The type being unregistered</param>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Passing false to the same helper removes the entries written at registration.
			CustomRegistration.ComRegisterFunction(false,
				"{EC842B97-7141-4DDF-8B9F-3F3EBECD1C6C}", // CPMSHostObjectBroker CLSID
				"{AA69D062-884E-4002-957E-D03F6F4F488D}", // PMW Host Object Broker
				"PMW Host Object Broker");
		}

		#endregion
	}
}
