/*
 * Exposes a .NET DICOM converter to COM clients through two interfaces: one creates data objects
 * by type name, and the other writes a data object to a byte output stream. On external COM
 * activation, the constructor loads the converter by type name, creates it and initializes it with
 * the DICOM dictionary. Both COM methods reach the inner object through as-cast accessors and
 * follow the same sequence: optional entry log, the call, a stored exception, an exit log in
 * finally, then a rethrow.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Exceptions;


using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Private.Base.Utilities.DataAccess;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Utilities
{
	/// <summary>
	/// Summary description for CPMSDICOMConverter.
	/// </summary>
	[ProgId("CPMSDICOMConverter.EVM")]
	[ComVisible( true )]
	[ClassInterface( ClassInterfaceType.None )]
	[GuidAttribute("7D143A95-ED8F-41c4-BC1B-068A2FAE1C2A")]
	public class CPMSDICOMConverter : ComBaseWrapper, IPMSDataObjectFactory, IPMSDICOMConverter
	{
		#region IPMSDataObjectFactory member
		
		/// <summary>
		/// Yields null rather than throwing when the inner object does not implement
		/// IDataObjectFactory, so callers test it before use.
		/// </summary>
		private IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
				return pureInnerObject as IDataObjectFactory;
			}
		}

		void IPMSDataObjectFactory.createDataObject(string type , ref Guid riid , out System.IntPtr ppIDataObject)
		{
			// The out pointer is cleared first, so a COM caller gets a null pointer whenever the
			// method fails before the result is marshalled.
			ppIDataObject	= System.IntPtr.Zero;
			System.Exception exc = null;

			bool methodLogged = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			
			try
			{
				#region logging
				if (methodLogged)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject" );
				}
				#endregion 

					object pObject = null;

				if (IDataObjectFactoryRef != null )
				{
					pObject = IDataObjectFactoryRef.CreateDataObject( type );
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef" );
				}

				// Hands the created object back as the COM interface the caller named in riid,
				// writing the pointer into ppIDataObject.
				ComUtils.returnPureAsRequestedCOMInterface(pObject , riid , ref ppIDataObject );

			}	
			catch (System.Exception e) 
			{
				// The exception is stored rather than rethrown here, so the finally block can log
				// the exit with it before it is thrown below.
				exc = ComUtils.ParseException(e);
			}

			#region exit logging
			finally
			{
				if(methodLogged)
				{
					ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", exc);
				}
			}
			#endregion

			if( exc != null ) 
			{
				throw exc;
			}	
		}
		#endregion

		#region IPMSDICOMConverter member
		
		private IDICOMConverter IDICOMConverterRef
		{
			get
			{
				return pureInnerObject as IDICOMConverter;
			}
		}

		void IPMSDICOMConverter.convert(ref Guid riid1 , System.IntPtr pIDataObject , ref Guid riid2 , System.IntPtr pIPMSSequentialStream)
		{
			System.Exception exc = null;
			IByteOutputStream byteOutStream = null;

			bool methodLogged = ComUtils.EntryExitLogging("IPMSDICOMConverter");
			
			try
			{
				#region logging
				if (methodLogged)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMConverter.convert" );
				}
				#endregion 

				// Each pointer's stated interface ID is checked against the expected data object
				// and sequential stream IDs before either pointer is unwrapped.
				ComUtils.CheckGUIDAndThrowException(riid1 , ComUtils.IPMSDataObjectGuid);
				ComUtils.CheckGUIDAndThrowException(riid2 , ComUtils.IPMSSequentialStreamGuid );
				

				#region get Dotnet IPMSDataObjectFactory and IPMSDICOMConverter objects from arguments
				object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject,"CPMSDataObject");
				// The as-cast yields null if the unwrapped stream is not an IByteOutputStream, and
				// that null is passed to the converter unchanged; the data object cast below
				// behaves the same way.
				byteOutStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream") as IByteOutputStream;
				#endregion
		

				if (IDICOMConverterRef != null )
				{
					IDICOMConverterRef.Convert(dataObject as IDataObject , byteOutStream);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDICOMConverterRef " );
				}

			}	
			catch (System.Exception e) 
			{
				exc = ComUtils.ParseException(e);
			}

			#region exit logging
			finally
			{
				if(methodLogged)
				{
					ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDICOMConverter.convert", exc);
				}
			}
			#endregion

			if( exc != null ) 
			{
				throw exc;
			}	
		}
		#endregion

		public CPMSDICOMConverter()  
		{
			try 
			{
				// The inner converter is created only on external COM activation; other
				// construction paths leave PureDotnetObject untouched here.
				if(ComUtils.callContextIsExternalCOMActivation()) 
				{
					var converterType = AssemblyUtil.GetType(
                        		          "Zentevik.EvvaVex.Private.Connectivity.Utilities.DICOMConverter");
					
					PureDotnetObject  = Activator.CreateInstance(converterType);

                	// calling init directly on PureDotnetObject ,because generic QI interface support not yet available
					var pureObj  = (IDICOMConverter)PureDotnetObject;
					pureObj.Init(DAIDictionaryUtil.PIIMDICOMDictionary);
				}
			} 
			catch (System.Exception e ) 
			{
				// Any creation or Init failure goes to LogUnexpectedError, and the exception it
				// returns is thrown, so activation fails instead of yielding a wrapper without a
				// converter.
				throw ComUtils.LogUnexpectedError (e, true);
			}
		}

		#region COM registration functions

		/// <summary>
		/// Passes this class's own GUID, which matches its Guid attribute, plus a second fixed GUID
		/// and a description to the shared helper; unregistration below sends the same arguments
		/// with false.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type) 
		{
			CustomRegistration.ComRegisterFunction(true , "{7D143A95-ED8F-41c4-BC1B-068A2FAE1C2A}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type) 
		{
			CustomRegistration.ComRegisterFunction(false , "{7D143A95-ED8F-41c4-BC1B-068A2FAE1C2A}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
		}
		#endregion


	}
}
