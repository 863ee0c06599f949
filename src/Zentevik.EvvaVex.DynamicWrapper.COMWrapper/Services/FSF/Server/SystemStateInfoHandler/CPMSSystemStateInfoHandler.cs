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
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.SystemStateInfoHandler
{
	#region Interface Declarations

	#region IPMSDataControl Interface

	/// <summary>
	/// IPMSDataControl COM interface wrapper class.
	/// </summary>
	/// 
	public partial class CPMSSystemStateInfoHandler : IPMSDataControl
	{
		#region IPMSDataControl implementation
		#region Ipms.Services IPMSDataControl

		/// <summary>
		/// This function retrieves system state information.
		/// </summary>
		/// <param name="riid">GUID of the Interface for input argument.</param>
		/// <param name="pIDataTypeInfo">Data type info of the requested information.</param>
		/// <param name="resriid">GUID of the Interface for output argument.</param>
		/// <param name="ppIResult">Output has system state details.</param>
		/// <exception cref="ComFailException"> FailException.</exception>
		/// <exception cref="ComInvalidArgumentException"> InvalidArgumentException.</exception> 
		void IPMSDataControl.GetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, out IntPtr ppIResult)
		{
			// ppIResult starts as IntPtr.Zero, so a caller sees a null pointer whenever the
			// conversion below does not fill it, including on failure.
			ppIResult = IntPtr.Zero;
			Object result = null;
			Exception commException = null;
			var entryExitLogging = ComUtils.EntryExitLogging("IPMSDataControl");
		    try
		    {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.GetData");
                }

				// Only the IPMSDataObject interface is accepted for the input; any other riid
				// throws here, before the pointer is wrapped.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

				//param#1 input #1
				Object pDataTypeInfo = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataTypeInfo, "CPMSDataObject");

                // If the wrapper is not an IDataObject, "as" gives null and that null is passed on
                // to the inner GetData.
                result = this.IDataControlRef.GetData(pDataTypeInfo as IDataObject);

				// resriid is handed to the conversion, which decides which COM interface the
				// result goes out as in ppIResult.
				ComUtils.returnPureAsRequestedCOMInterface(result, resriid, ref ppIResult);

		    }
		    catch (Exception e)
			{
			    // The exception is kept rather than thrown so that LogExit in the finally block
			    // can record it; it is thrown after logging.
			    commException = ComUtils.ParseException(e);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.GetData", commException);
				}
			}

			// This is reached only after the exit log is written, so a failing call is logged
			// before the caller sees the error.
			if (commException != null)
			{
				throw commException;
			}

		}

		/// <summary>
		/// This function modifies system state information.
		/// </summary>
		/// <param name="riid">GUID of the Interface for data type info.</param>
		/// <param name="pIDataTypeInfo"> system state</param>
		/// <param name="resriid">GUID of the Interface for data value.</param>
		/// <param name="pIDataValue">system state value</param>
		void IPMSDataControl.SetData(ref Guid riid, IntPtr pIDataTypeInfo, ref Guid resriid, IntPtr pIDataValue)
		{
			Exception commException = null;
			var entryExitLogging = ComUtils.EntryExitLogging("IPMSDataControl");
		    try
		    {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.SetData");
                }

				// Both GUIDs are checked before either pointer is wrapped, so a mismatch fails
				// before the inner object is touched.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				ComUtils.CheckGUIDAndThrowException(resriid, ComUtils.IPMSDataObjectGuid);

				//param#1 input #2
				Object pDataTypeInfo = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataTypeInfo, "CPMSDataObject");
				Object pDataValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataValue, "CPMSDataObject");

				IDataControlRef.SetData(pDataTypeInfo as IDataObject, pDataValue as IDataObject);
            }
			catch (Exception e)
			{
				// Kept for LogExit, then thrown below, as in GetData.
				commException = ComUtils.ParseException(e);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataControl.SetData", commException);
				}
			}

			if (commException != null)
			{
				throw commException;
			}
		}

		#endregion
		#endregion
	}

	#endregion

	#endregion
}
