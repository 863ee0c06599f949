using System;
using System.Collections;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Utilities
{
	/// <summary>
	/// Com2Dotnet Wrapper for CPMSPIIMToDICOMTransform like Factory
	/// </summary>
	[ProgId("CPMSPIIMToDICOMTransform.EVM")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[GuidAttribute("4A7D4BE3-8901-4c6b-B473-B714CE26CA17")]
	public class CPMSPIIMToDICOMTransform : ComBaseWrapper, IPMSDataObjectFactory, IPMSPIIMToDICOMTransform
	{
        /// <summary>
        /// Null when the inner object does not implement the factory interface; createDataObject
        /// then throws FailException.
        /// </summary>
        private Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
                return pureInnerObject as Public.Interfaces.DataAccess.DataObject.IDataObjectFactory;
			}
		}

		/// <summary>
		/// Create data object
		/// </summary>
		/// <param name="type">IPMSDataObject Type</param>
		/// <param name="riid">out IPMSDataObject instance reference guid to be returned with requested COM interface</param>
		/// <param name="ppIDataObject">created IPMSDataObject instance with requested COM interface</param>
		void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject)
		{
			// Cleared first so the COM caller gets a null pointer whenever creation fails.
			ppIDataObject = IntPtr.Zero;
			Exception exception = null;
			// Read once so that entry and exit logging stay paired even if the setting changes
			// mid-call.
			bool entryExit = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
				}

				object dataObjectPure = null;
                if (IDataObjectFactoryRef != null)
				{
                    dataObjectPure = IDataObjectFactoryRef.CreateDataObject(type);
				}
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}

				ComUtils.returnPureAsRequestedCOMInterface(dataObjectPure, riid, ref ppIDataObject);
			}
			catch(Exception ex)
			{
				// The translated exception is kept rather than thrown here, so that LogExit in the
				// finally block records it before it reaches the caller.
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if(entryExit)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", exception);
				}
			}
			// Thrown only after the exit log entry has been written.
			if(exception!=null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Null when the inner object does not implement the transform interface; transform then
		/// throws FailException.
		/// </summary>
		private Private.Interfaces.Dicom.IPIIMToDICOMTransform IPIIMToDICOMTransformRef
		{
			get
			{
                return pureInnerObject as Private.Interfaces.Dicom.IPIIMToDICOMTransform;
			}
		}

		/// <summary>
        /// Transform  PIIM data to DICOM modality IOD
		/// </summary>
		/// <param name="riid1">data object instance reference guid</param>
        /// <param name="pDataObject">IPMSDataObject referencing a PIIM representation to be transformed into a Dicom object or collection of Dicom objects</param>
        /// <param name="riid2">data object instance reference guid</param>
        /// <param name="pPresentationStateToApply">IPMSDataObject referencing the Presentation State (PIIM representation) containing the information required to present the image referenced in the pDataObject PIIM representation</param>
        /// <param name="processingMode">Processing mode to be applied during transform; values: DORLELIO_PIIM_2_DICOM_SKIP, DORLELIO_PIIM_2_DICOM_PROCESS</param>
        /// <param name="riid3">out collection instance reference guid to be returned with requested COM interface</param>
        /// <param name="ppIOrderedCollection">Ordered collection of Dicom Objects (IPMSDataObject) to capture the resultant DICOM modality IOD resulting from the transformation of the referenced PIIM data object</param>
        void IPMSPIIMToDICOMTransform.transform(ref Guid riid1, IntPtr pDataObject, ref Guid riid2, IntPtr pPresentationStateToApply, PMSPIIM2DICOMProcessingMode processingMode, ref Guid riid3, out IntPtr ppIOrderedCollection)
		{
			Exception exception = null;
			ppIOrderedCollection = IntPtr.Zero;
			bool entryExit = ComUtils.EntryExitLogging("IPMSPIIMToDICOMTransform");
			object dataObject = null;
            object presentationStateToApply = null;
            try
			{
				if (entryExit)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPIIMToDICOMTransform.transform");
				}

				// All interface IDs are checked before any pointer is unwrapped. Both inputs must
				// be data objects and the result must be an ordered collection.
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);
				ComUtils.CheckGUIDAndThrowException(riid3, ComUtils.IPMSOrderedCollectionGuid);

				// Unwraps both COM pointers in one call into their pure .NET data objects.
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pDataObject, "CPMSDataObject", ref dataObject, pPresentationStateToApply, "CPMSDataObject", ref presentationStateToApply);
                // An enum cast keeps the underlying number, so both processing-mode enums must
                // give the same values to each mode.
                Private.Interfaces.Dicom.PIIM2DICOMProcessingMode pIIMProcessingMode = (Private.Interfaces.Dicom.PIIM2DICOMProcessingMode)processingMode;
                System.Collections.IList dicomObjects = null;
                if (IPIIMToDICOMTransformRef != null)
				{
                    // If either unwrapped object is not an IDataObject, the as cast passes null to
                    // Transform.
                    dicomObjects = IPIIMToDICOMTransformRef.Transform(dataObject as Public.Interfaces.DataAccess.DataObject.IDataObject, presentationStateToApply as Public.Interfaces.DataAccess.DataObject.IDataObject, pIIMProcessingMode);
                }
				else
				{
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPIIMToDICOMTransformRef");
				}
                // The returned list is handed back through the interface requested by riid3.
                ComUtils.returnPureAsRequestedCOMInterface(dicomObjects, riid3, ref ppIOrderedCollection);
			}
			catch (Exception ex)
			{
                exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExit)
				{
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPIIMToDICOMTransform.transform", exception);
				}
			}
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CPMSPIIMToDICOMTransform() : base()
		{
			try
			{
                Type innerObjectType = null;
                innerObjectType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Utilities.PIIMToDICOMTransform");

				// The inner object is created here only for external COM activation.
				if(ComUtils.callContextIsExternalCOMActivation())
				{
                    this.PureDotnetObject = Activator.CreateInstance(innerObjectType);
				}
			}
			catch(Exception ex)
			{
				// The error is logged, and the exception it returns is thrown.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
		}

		/// <summary>
		/// COM registration for this CPMSPIIMToDICOMTransform
		/// </summary>
		/// <param name="type"></param>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(Type type)
		{
            // Registers this class ID together with the second ID and the application name.
            CustomRegistration.ComRegisterFunction(true, "{4A7D4BE3-8901-4c6b-B473-B714CE26CA17}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}

		/// <summary>
		/// COM unregistration for this CPMSPIIMToDICOMTransform
		/// </summary>
		/// <param name="type"></param>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(Type type)
		{
            // Uses the same routine as registration, with false to remove the entries.
            CustomRegistration.ComRegisterFunction(false, "{4A7D4BE3-8901-4c6b-B473-B714CE26CA17}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}
	}
}
