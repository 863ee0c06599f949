/*
 * Exposes a COM-callable object that extracts DICOM tags from a stream passed in as a raw
 * interface pointer. The constructor looks up the inner .NET extractor type by name and creates it
 * only on external COM activation. extractFromDICOM checks riid1, wraps the pointer as a .NET
 * object, adapts a byte-input stream to Stream, hands the stream and buffer to the inner
 * extractor, and returns the result as the interface named by riid2. Exceptions are passed through
 * ComUtils.ParseException, given to the exit log, and thrown only after logging has finished.
 */
using System;
using System.IO;      
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;      
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Utilities
{
	/// <summary>
    /// Summary description for CPMSDICOMTagExtractor.
    /// </summary>
	[Guid("82C1F6C6-F7DA-46fa-BEFD-EE6973FC2327")]
	[ProgId("CPMSDICOMTagExtractor.EVM")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CPMSDICOMTagExtractor : ComBaseWrapper,
                                         IPMSDICOMTagExtractor
	{
		void IPMSDICOMTagExtractor.extractFromDICOM(ref Guid riid1, IntPtr pIPMSSequentialStream, int nrOfElements, UInt32[] pBuffer, ref
            Guid riid2, out IntPtr ppIDataObject)
		{
			// Assigned first so the out pointer stays zero on every path unless the final
			// conversion fills it.
			ppIDataObject = IntPtr.Zero;
			
			// Holds the converted exception so the finally block can pass it to LogExit before it
			// is rethrown.
			Exception exception = null;
			// The logging flag is read once per call, so the entry and exit log calls always
			// agree.
			bool logging = ComUtils.EntryExitLogging( "IPMSDICOMTagExtractor" );

			try
			{
				if ( logging )
				{
					ComUtils.LogEntry( GetType().Assembly.FullName, GetType().Name, "IPMSDICOMTagExtractor.extractFromDICOM" );
				}

                // riid1 is checked against the sequential stream interface ID before the pointer
                // is treated as that interface.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);

                // The wrapper may already be a Stream or may only implement IByteInputStream, and
                // the check below handles the second case.
                object sequentialStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream");

                // converter object if sequential streams are used
                if (!(sequentialStream is Stream) && sequentialStream is IByteInputStream)
                {
                    // The extractor takes a Stream, so a byte-input stream is adapted here; an
                    // object that is already a Stream passes through unchanged.
                    sequentialStream = new ByteInputStreamToStreamConverter(sequentialStream as IByteInputStream);
                }

                object tag = null;

                // The property is null when no inner object was created or when it does not
                // implement IDICOMTagExtractor.
                if (IDICOMTagExtractorRef != null)
                {
                    tag = IDICOMTagExtractorRef.ExtractFromDICOM(sequentialStream as Stream, pBuffer);
                }
                // no interface was found
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDICOMTagExtractorRef ");
                }

                // Converts the extracted result to the interface named by riid2 and writes it into
                // ppIDataObject.
                ComUtils.returnPureAsRequestedCOMInterface(tag, riid2, ref ppIDataObject);
			}
			catch ( Exception e )
			{
				// Not thrown here, so that LogExit in the finally block still runs and receives
				// the exception.
				exception = ComUtils.ParseException(e);
			}
			finally 
			{
				if ( logging )
				{
					ComUtils.LogExit( GetType().Assembly.FullName,GetType().Name, "IPMSDICOMTagExtractor.extractFromDICOM", exception );
				}
			}

			if ( exception != null )
			{
				throw exception;
			}
		}
		
		/// <summary>
		/// Casts the inner object again on every access.
		/// </summary>
		private IDICOMTagExtractor IDICOMTagExtractorRef 
        {
            get 
            { 
                return pureInnerObject as IDICOMTagExtractor;
            }
        }
        
      #region Construct and destruct
		
		/// <summary>
		/// Resolves the extractor type by full name, but creates an instance only when the call
		/// context is an external COM activation; otherwise this constructor sets no inner object.
		/// </summary>
		public CPMSDICOMTagExtractor()
		{
			try
            {
                Type type = null;

                type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Utilities.DICOMTagExtractor");

                if (ComUtils.callContextIsExternalCOMActivation())
                {
				    PureDotnetObject = Activator.CreateInstance(type);
                }
			}
			catch ( Exception e )
			{
				// Construction errors are logged, and the exception that
				// ComUtils.LogUnexpectedError returns is thrown from the constructor.
				throw ComUtils.LogUnexpectedError( e, true );
			}
		}

		#endregion

        #region Registration methods for 'classic' COM.

        /// <summary>
        /// Registration of this class in the COM-component catalog of Windows, for the classical COM component.
        /// </summary>
        /// <param name="type">Type originating from the tlb file, not used.</param>
        [ComRegisterFunction]
        public static void COMRegisterFunction(System.Type type)
        {
            String thisGUID       = "{82C1F6C6-F7DA-46fa-BEFD-EE6973FC2327}";
            String categoryCatID  = "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}";
            String description    = "DICOMMedia application";
            // Passing true registers the class GUID under the category with the description;
            // unregistration passes false with the same three values.
            CustomRegistration.ComRegisterFunction(true, thisGUID, categoryCatID, description);
        }

		/// <summary>
		/// Un-registration of this class in the COM-component catalog of Windows, for the classical COM component.
		/// </summary>
		/// <param name="type">Type originating from the tlb file, not used.</param>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(System.Type type)
		{
			String thisGUID		  = "{82C1F6C6-F7DA-46fa-BEFD-EE6973FC2327}";
			String categoryCatID  = "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}";
			String description	  = "DICOMMedia application";
			// Uses the same GUID, category and description as registration, with false selecting
			// removal.
			CustomRegistration.ComRegisterFunction(false, thisGUID, categoryCatID, description);
		}
        #endregion
    }
}
