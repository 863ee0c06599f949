/*
 * Exposes a .NET data-control object to COM clients through IPMSDataControl: each call checks
 * interface GUIDs, turns incoming COM pointers into .NET wrappers, forwards to the inner
 * IDataControl and, for GetData, returns the result as the requested COM interface. Both methods
 * share one pattern: optional entry/exit logging, any exception caught and converted by
 * ComUtils.ParseException, recorded at exit, then thrown after the finally block.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSCFramework.Utilities
{
	/// <summary>
	/// COM-Wrapper class.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ProgId("CPMSDataControl.EVM")]
	[GuidAttribute("F80D846D-373D-455f-8C51-BA7249ED8735")]
	public class CPMSDataControl : ComBaseWrapper, IPMSDataControl
	{
		private IDataControl IDataControlRef
		{
			get
			{
				// Throws FailException when the inner object does not implement IDataControl, so
				// both interface methods fail before doing any work.
				if (pureInnerObject is IDataControl)
				{
					return pureInnerObject as IDataControl;
				}
				throw new FailException(pureInnerObject.GetType().FullName + "does not support Interface IDataControl");
			}
		}

		#region Implement IDataControl

		/// <param name="ppIResult"> Result data object.</param>
		void IPMSDataControl.GetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, out IntPtr ppIResult)
		{
			// The out pointer is set first so the caller sees zero if any later step throws.
			ppIResult = IntPtr.Zero;

			IDataObject result = null;
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataControl");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.GetData");
				}


				// Only the IPMSDataObject GUID is accepted for riid; resriid is not checked here
				// but is passed on to pick the returned interface.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				object dataTypeInfo = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataTypeInfo, "CPMSDataObject");

				// If the wrapper is not an IDataObject, the as cast passes null to the inner
				// GetData.
				result = IDataControlRef.GetData(dataTypeInfo as IDataObject);

				ComUtils.returnPureAsRequestedCOMInterface(result, resriid, ref ppIResult);
			}
			catch (Exception e)
			{
				// The exception is kept rather than thrown so LogExit can record it before it is
				// rethrown below.
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.GetData", ex);
				}
			}

			if (ex != null)
			{
				throw ex;
			}
		}

		void IPMSDataControl.SetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, IntPtr pIDataValue)
		{
			Exception ex = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataControl");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.SetData");
				}

				// Unlike GetData, SetData requires both riid and resriid to be the IPMSDataObject
				// GUID.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				ComUtils.CheckGUIDAndThrowException(resriid, ComUtils.IPMSDataObjectGuid);

				object dataTypeInfo = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataTypeInfo, "CPMSDataObject");
				object dataValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataValue, "CPMSDataObject");

				IDataControlRef.SetData(dataTypeInfo as IDataObject, dataValue as IDataObject);
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.SetData", ex);
				}
			}

			if (ex != null)
			{
				throw ex;
			}
		}

		#endregion

		public CPMSDataControl()
		{
			try
			{
				Type DataTypeImpl = null;
				DataTypeImpl = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.FSCFramework.Utilities.ParameterSetDataOperator");
				// The inner object is created here only for external COM activation; otherwise
				// this constructor leaves PureDotnetObject unset.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					PureDotnetObject = Activator.CreateInstance(DataTypeImpl);
				}
			}
			catch(Exception e)
		    {
			  // Any failure, including the type lookup, is logged and the exception returned by
			  // LogUnexpectedError is thrown.
			  throw ComUtils.LogUnexpectedError(e, true);
		    }
 		}
		
		[ComRegisterFunctionAttribute()]
		public static void COMRegisterFunction(Type type)
		{
			// The first GUID matches this class's GuidAttribute; passing true registers, and the
			// unregister function passes false with the same arguments.
			CustomRegistration.ComRegisterFunction(true, "{F80D846D-373D-455f-8C51-BA7249ED8735}", "{3D2BA79E-AF38-475a-981B-108B73CFBCCB}", "DataControl");
		}

		[ComUnregisterFunctionAttribute()]
		public static void COMUnregisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(false, "{F80D846D-373D-455f-8C51-BA7249ED8735}", "{3D2BA79E-AF38-475a-981B-108B73CFBCCB}", "DataControl");
		}
	}
}
