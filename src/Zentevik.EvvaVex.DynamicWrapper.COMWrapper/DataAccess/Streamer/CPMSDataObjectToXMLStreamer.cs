/*
 * Exposes a .NET data-object-to-XML streamer to COM clients, passing each COM interface call on to
 * the wrapped inner object. Every member has the same shape: optional entry logging, a cast of the
 * inner object to the matching .NET interface, a FailException if that cast yields null,
 * conversion of the COM arguments, and exit logging in a finally block before any converted
 * exception is rethrown. The three write methods check the caller's interface GUIDs and turn the
 * raw stream and data-object pointers into .NET wrappers through PureDotnetWrapperFactory. They
 * also adapt a byte output stream into a System.IO.Stream before handing both to the inner writer.
 * The control and settings members read and write int flags (0 is false, any other value is true),
 * the data dictionary and the lowest object type. The constructor creates the inner object only
 * when ComUtils reports an external COM activation.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using System;
using System.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Streamer
{
	/// <summary>
	/// The Guid attribute must stay equal to the class GUID string passed to CustomRegistration in
	/// COMRegisterFunction and COMUnregisterFunction. ClassInterfaceType.None means COM clients
	/// reach the class only through the four interfaces it implements explicitly.
	/// </summary>
	[
	ProgId("CPMSDataObjectToXMLStreamer.EVM"),
	ComVisible(true),
	ClassInterface(ClassInterfaceType.None),
	Guid("6DCD8B6A-1F2B-11D4-8D0E-00C04F9DE824")
	]
	public class CPMSDataObjectToXMLStreamer : ComBaseWrapper,
		Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer.IPMSDataObjectOutputStream,
		Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer.IPMSDataObjectOutputStreamCtl,
		Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer.IPMSDataObjectOutputStreamSettings,
		Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer.IPMSStreamSettings		
	{
		/// <summary>
		/// The cast uses `as`, so this is null when the inner object does not implement
		/// IDataObjectOutputStream. Each write method checks for that null and throws FailException
		/// instead of calling through it.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStream IDataObjectOutputStreamRef
		{
			get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStream; }
		}
		
		/// <summary>
		/// Writes a persistent data object to a COM sequential stream. The two GUID checks run
		/// before either pointer is wrapped, so a wrong interface id fails before any wrapper is
		/// obtained.
		/// </summary>
		void IPMSDataObjectOutputStream.writePersistentDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIPersistentDataObject)
		{
			// Holds the converted failure so the finally block can log it and the method can
			// rethrow it only after the exit log is written.
			Exception dorlelioException = null;
			// Decided once per call, keyed by the COM interface name, so the entry and exit log
			// lines are either both written or both skipped.
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			// Both start as null and are filled through ref by PureDotnetWrapperFactory; if the
			// factory throws, they stay null and the method ends through the catch.
			object streamArg1 = null;
			object dataObject2 = null;

			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writePersistentDataObject");

				// riid1 must match the sequential-stream GUID and riid2 the persistent-data-object
				// GUID; a throw from either check is caught below and rethrown after the exit log.
				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSPersistentDataObjectGuid);
                
				// first work - actually Get or CREATE (if needed) the pure dotnet objects that need to be kept and used
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref streamArg1, pIPersistentDataObject, "CPMSPersistentDataObject", ref dataObject2);

				// The inner writer takes a System.IO.Stream. A wrapper that is already a Stream is
				// used as is, and one that only implements IByteOutputStream is wrapped in
				// ByteOutputStreamToStreamConverter. If it is neither, the `as Stream` cast below
				// passes null.
				if ((!(streamArg1 is Stream)) && (streamArg1 is Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream)) streamArg1 = new ByteOutputStreamToStreamConverter(streamArg1 as Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream);

				// The null test stands in for "the inner object implements
				// IDataObjectOutputStream".
				if (null != IDataObjectOutputStreamRef)
				{
					// A data object that is not an IPersistentDataObject reaches the inner writer
					// as null through the `as` cast.
					IDataObjectOutputStreamRef.WritePersistentDataObject(streamArg1 as System.IO.Stream, dataObject2 as IPersistentDataObject);
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamRef or IPMSDataObjectOutputStreamRef");
				}
			}
			catch(System.NotImplementedException)
			{
				// nothing currently to do
			}
			catch (Exception dorlelioEx)
			{
				// NotImplementedException is caught by the earlier clause, so only other
				// exceptions reach this point. Those are converted by ComUtils.ParseException and
				// kept for the rethrow below.
				dorlelioException = ComUtils.ParseException(dorlelioEx);					
			} 
			finally
			{
				// Passes the stored exception, or null on success, so the exit log records how the
				// call ended.
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writePersistentDataObject", dorlelioException);
			}
			// The rethrow sits outside the finally block, so the exit log is always written before
			// the exception leaves the method.
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Same steps as writePersistentDataObject, but riid2 is checked against the
		/// hierarchical-data-object GUID and the pointer is wrapped as
		/// "CPMSHierarchicalDataObject".
		/// </summary>
		void IPMSDataObjectOutputStream.writeHierarchicalDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream , ref Guid riid2, IntPtr pIHierarchicalDataObject)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object streamArg1=null;
			object dataObject2=null;


			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeHierarchicalDataObject");

				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSHierarchicalDataObjectGuid);

				// first work - actually Get or CREATE (if needed) the pure dotnet objects that need to be kept and used
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref streamArg1, pIHierarchicalDataObject, "CPMSHierarchicalDataObject", ref dataObject2);

				// Same Stream adaptation as in writePersistentDataObject: a plain
				// IByteOutputStream is wrapped, and anything else that is not a Stream becomes
				// null.
				if ((!(streamArg1 is Stream)) && (streamArg1 is Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream)) streamArg1 = new ByteOutputStreamToStreamConverter(streamArg1 as Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream);

				// only IF objects wouldve cast correctly to real versions
				if (null != IDataObjectOutputStreamRef)
				{
					// A NotImplementedException thrown here is swallowed by the next catch clause,
					// and the call returns to COM as a success.
					IDataObjectOutputStreamRef.WriteHierarchicalDataObject(streamArg1 as System.IO.Stream, dataObject2 as IHierarchicalDataObject);
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamRef or IPMSDataObjectOutputStreamRef");
				}
			}
			catch(System.NotImplementedException)
			{
				// nothing currently to do
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);					
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeHierarchicalDataObject", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;        
		}
		
		/// <summary>
		/// Same steps as the other write methods for a plain data object: riid2 is checked against
		/// the data-object GUID and the pointer is wrapped as "CPMSDataObject".
		/// </summary>
		void IPMSDataObjectOutputStream.writeDataObject(ref Guid riid1,IntPtr pIPMSSequentialStream  , ref Guid riid2, IntPtr pIDataObject)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStream");
			object streamArg1=null;
			object dataObject2=null;

			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeDataObject");

				ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
				ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid);

				// first work - actually Get or CREATE (if needed) the pure dotnet objects that need to be kept and used
				PureDotnetWrapperFactory.GetPureDotnetWrappersFor(pIPMSSequentialStream, "CPMSSequentialStream", ref streamArg1, pIDataObject, "CPMSDataObject", ref dataObject2);

				if ((!(streamArg1 is Stream)) && (streamArg1 is Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream)) streamArg1 = new ByteOutputStreamToStreamConverter(streamArg1 as Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream);

				if (null != IDataObjectOutputStreamRef)
				{
					// dataObject2 is cast to IDataObject from the Zentevik.EvvaVex data-object
					// interfaces, and it is null if the wrapper does not implement it.
					IDataObjectOutputStreamRef.WriteDataObject(streamArg1 as System.IO.Stream, dataObject2 as IDataObject);
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamRef or IPMSDataObjectOutputStreamRef");
				}
			}
			catch(System.NotImplementedException)
			{
				// nothing currently to do
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);					
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStream.writeDataObject", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}

		/// <summary>
		/// Null when the inner object does not implement IDataObjectOutputStreamCtl. Every control
		/// member below throws FailException in that case.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStreamCtl IDataObjectOutputStreamCtlRef
		{
			get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStreamCtl; }
		}
		
		/// <summary>
		/// Reports the inner DICOM-representation flag to COM as an int: 1 for true, 0 for false.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.isWritingDICOMRepresentation(out int pIsWritingDICOMRepresentation)
		{
			// The out parameter is assigned before the try block because the try can exit early,
			// and C# needs it definitely assigned on every normal return path.
			pIsWritingDICOMRepresentation = 0;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isWritingDICOMRepresentation");
            
				if (null != IDataObjectOutputStreamCtlRef)
				{
					// bool to COM int: true becomes 1 and false becomes 0.
					pIsWritingDICOMRepresentation = IDataObjectOutputStreamCtlRef.IsWritingDICOMRepresentation == true ? 1 : 0;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isWritingDICOMRepresentation", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Reports the inner attribute-names flag as 1 or 0, in the same pattern as
		/// isWritingDICOMRepresentation.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.isWritingAttributeNames(out int pIsWritingAttributeNames)
		{
			pIsWritingAttributeNames = 0;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isWritingAttributeNames");
            
				if (null != IDataObjectOutputStreamCtlRef)
				{
					// Converts the IsWritingAttributeNames property to 1 or 0 for the COM out
					// value.
					pIsWritingAttributeNames = IDataObjectOutputStreamCtlRef.IsWritingAttributeNames == true ? 1 : 0;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isWritingAttributeNames", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Reports the inner hex-for-bulk flag as 1 or 0.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.isUsingHexForBulk(out int pIsUsingHex)
		{
			pIsUsingHex = 0;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isUsingHexForBulk");
            
				if (null != IDataObjectOutputStreamCtlRef)
				{
					// Converts the IsUsingHexForBulk property to 1 or 0 for the COM out value.
					pIsUsingHex = IDataObjectOutputStreamCtlRef.IsUsingHexForBulk == true ? 1 : 0;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.isUsingHexForBulk", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Returns the inner object's data dictionary as the COM interface named by riid. Unlike
		/// setDictionary, riid is not checked here; it is passed on to
		/// ComUtils.returnPureAsRequestedCOMInterface.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary)
		{
			// Starts at IntPtr.Zero so the out pointer is definitely assigned before the try block
			// runs.
			ppIDataDictionary = System.IntPtr.Zero;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.getDictionary");
            
				object dataDictionary=null;

				if (null != IDataObjectOutputStreamCtlRef)
				{
					// Read into a plain object so it can go to the generic COM-conversion helper
					// below.
					dataDictionary = IDataObjectOutputStreamCtlRef.Dictionary;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}

				// Runs only after the interface check has passed. It fills ppIDataDictionary
				// through ref with a pointer for the interface requested by riid.
				ComUtils.returnPureAsRequestedCOMInterface(dataDictionary , riid, ref ppIDataDictionary); 
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.getDictionary", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Sets the inner DICOM-representation flag from a COM int.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.writeDICOMRepresentation(int useDICOMRepresentation)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.writeDICOMRepresentation");
            
				// COM int to bool: only 0 is false, so 1, 5 and -1 all turn the flag on.
				bool isWritingDICOMRepresentation = ((useDICOMRepresentation == 0) ? false : true);

				if (null != IDataObjectOutputStreamCtlRef)
				{
					IDataObjectOutputStreamCtlRef.IsWritingDICOMRepresentation = isWritingDICOMRepresentation;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.writeDICOMRepresentation", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Sets the inner attribute-names flag from a COM int, in the same way as
		/// writeDICOMRepresentation.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.writeAttributeNames(int useAttributeNames)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.writeAttributeNames");
            
				// Any nonzero useAttributeNames, for example 2, becomes true; only 0 becomes
				// false.
				bool isWritingAttributeNames = ((useAttributeNames == 0) ? false : true);

				if (null != IDataObjectOutputStreamCtlRef)
				{
					IDataObjectOutputStreamCtlRef.IsWritingAttributeNames = isWritingAttributeNames;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.writeAttributeNames", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Sets the inner hex-for-bulk flag from a COM int.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.useHexForBulk(int useHex)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.useHexForBulk");
            
				// Any nonzero useHex becomes true; only 0 becomes false.
				bool isUsingHexForBulk = ( (useHex == 0) ? false : true);

				if (null != IDataObjectOutputStreamCtlRef)
				{
					IDataObjectOutputStreamCtlRef.IsUsingHexForBulk = isUsingHexForBulk;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.useHexForBulk", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Replaces the inner object's data dictionary with a .NET wrapper for the COM pointer it
		/// receives.
		/// </summary>
		void IPMSDataObjectOutputStreamCtl.setDictionary(ref Guid riid, IntPtr pIDataDictionary)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamCtl");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.setDictionary");
				
				// riid must match the data-dictionary GUID before the pointer is wrapped as
				// "CPMSDataDictionary".
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataDictionaryGuid);

				// first work - actually Get or CREATE (if needed) the pure dotnet objects that need to be kept and used
				object dataDictionary = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataDictionary, "CPMSDataDictionary");
  
				// only IF objects wouldve cast correctly to real versions
				if (null != IDataObjectOutputStreamCtlRef)
				{
					// A wrapper that is not an IDataDictionary is stored as null through the `as`
					// cast.
					IDataObjectOutputStreamCtlRef.Dictionary = dataDictionary  as IDataDictionary;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamCtlRef or IPMSDataObjectOutputStreamCtlRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamCtl.setDictionary", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}

		/// <summary>
		/// Null when the inner object does not implement IDataObjectOutputStreamSettings. The
		/// settings members below throw FailException in that case.
		/// </summary>
		private  Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStreamSettings IDataObjectOutputStreamSettingsRef
		{
			get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IDataObjectOutputStreamSettings; }
		}
		
		/// <summary>
		/// The COM method name differs from the property it reads: it reports
		/// IsWritingRepresentation as 1 or 0.
		/// </summary>
		void IPMSDataObjectOutputStreamSettings.isWritingDORLELIORepresentation(out int pIsWritingDORLELIORepresentation)
		{
			pIsWritingDORLELIORepresentation = 0;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingDORLELIORepresentation");
            
				if (null != IDataObjectOutputStreamSettingsRef)
				{
					// true becomes 1 and false becomes 0 for the COM caller.
					pIsWritingDORLELIORepresentation = IDataObjectOutputStreamSettingsRef.IsWritingRepresentation == true ? 1 : 0;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingDORLELIORepresentation", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Writes the IsWritingRepresentation property from the COM int parameter.
		/// </summary>
		void IPMSDataObjectOutputStreamSettings.setWriteDORLELIORepresentation(int writePMSrepresentation)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWriteDORLELIORepresentation");
            
				// Only 0 turns the representation off; every other value, such as 1 or 3, turns it
				// on.
				bool isWritingRepresentation = ( (writePMSrepresentation == 0) ? false : true); 
			
				if (null != IDataObjectOutputStreamSettingsRef)
				{
					IDataObjectOutputStreamSettingsRef.IsWritingRepresentation = isWritingRepresentation;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWriteDORLELIORepresentation", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Reports the inner tag-number flag as 1 or 0.
		/// </summary>
		void IPMSDataObjectOutputStreamSettings.isWritingTagNumber(out int pIsWritingTagNumber)
		{
			pIsWritingTagNumber = 0;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingTagNumber");
            
				if (null != IDataObjectOutputStreamSettingsRef)
				{
					// Converts the IsWritingTagNumber property to 1 or 0 for the COM out value.
					pIsWritingTagNumber = IDataObjectOutputStreamSettingsRef.IsWritingTagNumber == true ? 1 : 0;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.isWritingTagNumber", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Sets the inner tag-number flag from a COM int.
		/// </summary>
		void IPMSDataObjectOutputStreamSettings.setWriteTagNumber(int writeTagNumber)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectOutputStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWriteTagNumber");
            
				// Only 0 is false; any other writeTagNumber is true.
				bool isWritingTagNumber = ((writeTagNumber == 0) ? false : true);

				if (null != IDataObjectOutputStreamSettingsRef)
				{
					IDataObjectOutputStreamSettingsRef.IsWritingTagNumber = isWritingTagNumber;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectOutputStreamSettingsRef or IPMSDataObjectOutputStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectOutputStreamSettings.setWriteTagNumber", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Null when the inner object does not implement IStreamSettings. The stream-settings
		/// members below throw FailException in that case.
		/// </summary>
		private Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IStreamSettings IStreamSettingsRef
		{
			get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer.IStreamSettings; }
		}
		
		/// <summary>
		/// Returns the inner LowestObjectType string unchanged.
		/// </summary>
		void IPMSStreamSettings.getLowestObjectType(out string pLowestObjectType)
		{
			// null is the value the out string holds until the inner property has been read.
			pLowestObjectType = null;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.getLowestObjectType");
            
				if (null != IStreamSettingsRef)
				{
					// The string is passed through as is, with no check or conversion.
					pLowestObjectType = IStreamSettingsRef.LowestObjectType ;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.getLowestObjectType", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}
		
		/// <summary>
		/// Stores objectType on the inner object as given, with no validation in this wrapper.
		/// </summary>
		void IPMSStreamSettings.setLowestObjectType(string objectType)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setLowestObjectType");

				if (null != IStreamSettingsRef)
				{
					// Whatever string COM passes, including null, is assigned directly.
					IStreamSettingsRef.LowestObjectType = objectType;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setLowestObjectType", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}

		/// <summary>
		/// The COM method name maps to the IsStreamingIBulkData property, which is reported as 1 or
		/// 0.
		/// </summary>
		void IPMSStreamSettings.isStreamingIPMSBulkData(out int pIsStreamingIPMSBulkData)
		{
			pIsStreamingIPMSBulkData = 0;

			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.isStreamingIPMSBulkData");
            
				if (null != IStreamSettingsRef)
				{
					// true becomes 1 and false becomes 0 for the COM out value.
					pIsStreamingIPMSBulkData = IStreamSettingsRef.IsStreamingIBulkData == true ? 1 : 0;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.isStreamingIPMSBulkData", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}		
		/// <summary>
		/// Sets IsStreamingIBulkData from the COM int.
		/// </summary>
		void IPMSStreamSettings.setStreamIPMSBulkData(int streamBulk)
		{
			Exception dorlelioException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSStreamSettings");
			try
			{
				if (entryExitLogging == true) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setStreamIPMSBulkData");

				// Only 0 is false; any other streamBulk value turns bulk streaming on.
				bool tempStreamBulk = ( (streamBulk == 0) ? false : true);
				
				if (null != IStreamSettingsRef)
				{
					IStreamSettingsRef.IsStreamingIBulkData = tempStreamBulk;
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IStreamSettingsRef or IPMSStreamSettingsRef");
				}
			}
			catch (Exception dorlelioEx)
			{
				dorlelioException = ComUtils.ParseException(dorlelioEx);	
			} 
			finally
			{
				if (entryExitLogging == true) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSStreamSettings.setStreamIPMSBulkData", dorlelioException);
			}
			if (dorlelioException!=null) throw dorlelioException;
		}

		/// <summary>
		/// A failure while resolving the type or creating the instance is logged and thrown, so a
		/// COM activation does not end with a half-built wrapper.
		/// </summary>
		public CPMSDataObjectToXMLStreamer()
        {
			try
			{
				Type type = null;
				// The inner type is looked up by its full name through AssemblyUtil rather than
				// referenced directly.
				type = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Base.DataAccess.Streamer.DataObjectToXMLStreamer"); 				
				// The inner instance is created only when ComUtils reports an external COM
				// activation; otherwise this constructor leaves PureDotnetObject unset.
				if (ComUtils.callContextIsExternalCOMActivation()) PureDotnetObject = System.Activator.CreateInstance(type);
			}
			catch (Exception ex)
			{
				// Rethrows what ComUtils.LogUnexpectedError returns for the caught exception.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
        }
        
		/// <summary>
		/// Runs when the assembly is registered for COM. The type argument is not used;
		/// registration is driven by the fixed strings passed to CustomRegistration.
		/// </summary>
		[ComRegisterFunction()]
		public static void COMRegisterFunction(Type type)
		{
			// true selects registration. The first GUID string equals the class's Guid attribute.
			CustomRegistration.ComRegisterFunction(true, "{6DCD8B6A-1F2B-11D4-8D0E-00C04F9DE824}", "{095CFA02-2009-11d4-8D0E-00C04F9DE824}", "DataObjectStream application");
		}
 
		/// <summary>
		/// Runs when the assembly is unregistered from COM. It calls the same CustomRegistration
		/// entry point with the same strings.
		/// </summary>
		[ComUnregisterFunction()]
		public static void COMUnregisterFunction(Type type)
		{
			// false selects unregistration. Keep the strings identical to those in
			// COMRegisterFunction so the same entries are removed.
			CustomRegistration.ComRegisterFunction(false, "{6DCD8B6A-1F2B-11D4-8D0E-00C04F9DE824}", "{095CFA02-2009-11d4-8D0E-00C04F9DE824}", "DataObjectStream application");
		}
	}   
}
