namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Streamer
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
	using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
	using Zentevik.EvvaVex.Private.Base.Utilities.IO;
	using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
	using Zentevik.EvvaVex.Public.Exceptions;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;

	/// <summary>
	/// This Class implements the COM Interface IPMSDataObjectInputStream of the component CPMSXMLToDataObjectStreamer
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("6DCD8B69-1F2B-11D4-8D0E-00C04F9DE824")]
	[ProgId("CPMSXMLToDataObjectStreamer.EVM")]
	[
	ComVisible(true),
	]
	public class CPMSXMLToDataObjectStreamer : ComBaseWrapper, IPMSDataObjectFactory, IPMSDataObjectInputStream, IPMSDataObjectInputStreamCtl
	{
		///<summary>
		/// The Reference to the pure dotnet object Implementing the Interface IDataObjectFactory
		///</summary>
		private IDataObjectFactory IDataObjectFactoryRef
		{
			get
			{
				// The as cast yields null when the inner object lacks the interface. The methods
				// below treat that null as unsupported and throw FailException.
				return pureInnerObject as IDataObjectFactory;
			}
		}
		#region IPMSDataObjectFactory Members

		/// <summary>
		/// IPMSDataObjectFactory.createDataObject
		/// </summary>
		/// <param name="type"></param>
		/// <param name="riid"></param>
		/// <param name="ppIDataObject"></param>
		void IPMSDataObjectFactory.createDataObject(string type, ref System.Guid riid, out System.IntPtr ppIDataObject)
		{
		// The out pointer is cleared before anything can fail, so every path out of the method
		// leaves it zero unless a result was written.
		ppIDataObject = System.IntPtr.Zero;
			Exception lastException = null;
			// The flag is read once per call so entry and exit records always come in pairs, even
			// if the logging setting changes during the call.
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
				}
			
				Object pureReturn;
				if (IDataObjectFactoryRef != null) 
				{ 
					pureReturn = IDataObjectFactoryRef.CreateDataObject(type);
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(PureDotnetObject.GetType().FullName + @" does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}	
				
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataObject); 
				
			}
			catch (Exception ex)
			{
				// The exception is stored rather than thrown here so that the finally block can
				// pass it to LogExit first. It is rethrown after logging.
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", lastException);
				}
			}
			
			if (lastException != null)
			{
				// This is thrown only after the finally block, so the exit record already carries
				// this exception.
				throw lastException;
			}
		}
		#endregion
		///<summary>
		/// The Reference to the pure dotnet object Implementing the Interface IDataObjectInputStream
		///</summary>
		private IDataObjectInputStream IDataObjectInputStreamRef
		{
			get
			{
				return pureInnerObject as IDataObjectInputStream;
			}
		}

		#region IPMSDataObjectInputStream Members

		/// <summary>
		/// IPMSDataObjectInputStream.readPersistentDataObject
		/// </summary>
		/// <param name="riid1"></param>
		/// <param name="pIPMSSequentialStream"></param>
		/// <param name="riid2"></param>
		/// <param name="ppIPersistentDataObject"></param>
		void IPMSDataObjectInputStream.readPersistentDataObject(ref System.Guid riid1, System.IntPtr pIPMSSequentialStream, ref System.Guid riid2, out System.IntPtr ppIPersistentDataObject)
		{
		ppIPersistentDataObject = System.IntPtr.Zero;
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStream");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStream.readPersistentDataObject");
				}
			    // riid1 must be the sequential stream GUID. It is checked before
			    // pIPMSSequentialStream is unwrapped.
			    ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
                Object pureStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream,"CPMSSequentialStream");
                Object pureDataObject = null;
                // A source that is already a Stream is passed on unchanged, and one that only
                // implements IByteInputStream is adapted. Anything else reaches the Stream cast
                // below and fails there with InvalidCastException, which is reported through
                // ParseException. A null source passes the cast as null.
                if ((!(pureStream is Stream)) && pureStream is IByteInputStream)
                    pureStream = new ByteInputStreamToStreamConverter(pureStream as IByteInputStream);
                
				if (IDataObjectInputStreamRef != null) 
				{ 
					pureDataObject = IDataObjectInputStreamRef.ReadPersistentDataObject((Stream)pureStream);
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(PureDotnetObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamRef or IPMSDataObjectInputStreamRef");
				}	
				
				// If the reader throws NotImplementedException, the catch that follows swallows
				// it. The call then returns normally with a zero pointer, and the exit log records
				// no exception.
				ComUtils.returnPureAsRequestedCOMInterface(pureDataObject,riid2,ref ppIPersistentDataObject);
			}
            catch (NotImplementedException) { }
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStream.readPersistentDataObject", lastException);
				}
			}
			
			if (lastException != null)
			{
				throw lastException;
			}
		}

		/// <summary>
		/// IPMSDataObjectInputStream.readHierarchicalDataObject
		/// </summary>
		/// <param name="riid1"></param>
		/// <param name="pIPMSSequentialStream"></param>
		/// <param name="riid2"></param>
		/// <param name="ppIHierarchicalDataObject"></param>
		void IPMSDataObjectInputStream.readHierarchicalDataObject(ref System.Guid riid1, System.IntPtr pIPMSSequentialStream, ref System.Guid riid2, out System.IntPtr ppIHierarchicalDataObject)
		{
		ppIHierarchicalDataObject = System.IntPtr.Zero;
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStream");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStream.readHierarchicalDataObject");
				}
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
                Object pureStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream");
                // This is the same adaptation as in readPersistentDataObject: only a source that
                // is not a Stream but is an IByteInputStream gets wrapped.
                if ((!(pureStream is Stream)) && pureStream is IByteInputStream)
                    pureStream = new ByteInputStreamToStreamConverter(pureStream as IByteInputStream);
                Object pureDataObject = null;
				if (IDataObjectInputStreamRef != null) 
				{ 
					pureDataObject = IDataObjectInputStreamRef.ReadHierarchicalDataObject((Stream)pureStream);
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(PureDotnetObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamRef or IPMSDataObjectInputStreamRef");
				}	
				
				ComUtils.returnPureAsRequestedCOMInterface(pureDataObject,riid2,ref ppIHierarchicalDataObject);
            }
            catch (NotImplementedException) { }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStream.readHierarchicalDataObject", lastException);
                }
            }
			
			if (lastException != null)
			{
				throw lastException;
			}
		}

		/// <summary>
		/// IPMSDataObjectInputStream.readDataObject
		/// </summary>
		/// <param name="riid1"></param>
		/// <param name="pIPMSSequentialStream"></param>
		/// <param name="riid2"></param>
		/// <param name="ppIDataObject"></param>
		void IPMSDataObjectInputStream.readDataObject(ref System.Guid riid1, System.IntPtr pIPMSSequentialStream, ref System.Guid riid2, out System.IntPtr ppIDataObject)
		{
		ppIDataObject = System.IntPtr.Zero;
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStream");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStream.readDataObject");
				}
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSSequentialStreamGuid);
                Object pureStream = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPMSSequentialStream, "CPMSSequentialStream");
                // This is the same adaptation as in readPersistentDataObject: only a source that
                // is not a Stream but is an IByteInputStream gets wrapped.
                if ((!(pureStream is Stream)) && pureStream is IByteInputStream)
                    pureStream = new ByteInputStreamToStreamConverter(pureStream as IByteInputStream);
                Object pureDataObject = null;
				if (IDataObjectInputStreamRef != null) 
				{ 
					pureDataObject = IDataObjectInputStreamRef.ReadDataObject((Stream)pureStream);
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(PureDotnetObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamRef or IPMSDataObjectInputStreamRef");
				}	
				
				ComUtils.returnPureAsRequestedCOMInterface(pureDataObject,riid2,ref ppIDataObject);
            }
            catch (NotImplementedException) { }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStream.readDataObject", lastException);
                }
            }
			
			if (lastException != null)
			{
				throw lastException;
			}
		}


		#endregion
		///<summary>
		/// The Reference to the pure dotnet object Implementing the Interface IDataObjectInputStreamCtl
		///</summary>
		private IDataObjectInputStreamCtl IDataObjectInputStreamCtlRef
		{
			get
			{
				return pureInnerObject as IDataObjectInputStreamCtl;
			}
		}
		#region IPMSDataObjectInputStreamCtl Members

		/// <summary>
		/// IPMSDataObjectInputStreamCtl.getDataObjectFactory
		/// </summary>
		/// <param name="riid"></param>
		/// <param name="ppIDataObjectFactory"></param>
		void IPMSDataObjectInputStreamCtl.getDataObjectFactory(ref System.Guid riid, out System.IntPtr ppIDataObjectFactory)
		{
		ppIDataObjectFactory = System.IntPtr.Zero;
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.getDataObjectFactory");
				}
			
				Object pureReturn;
				if (IDataObjectInputStreamCtlRef != null) 
				{ 
					pureReturn = IDataObjectInputStreamCtlRef.DataObjectFactory;
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(PureDotnetObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamCtlRef or IPMSDataObjectInputStreamCtlRef");
				}	
				
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataObjectFactory); 
				
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.getDataObjectFactory", lastException);
				}
			}
			
			if (lastException != null)
			{
				throw lastException;
			}
		}

		/// <summary>
		/// IPMSDataObjectInputStreamCtl.setDataObjectFactory
		/// </summary>
		/// <param name="riid"></param>
		/// <param name="pIDataObjectFactory"></param>
		void IPMSDataObjectInputStreamCtl.setDataObjectFactory(ref System.Guid riid, System.IntPtr pIDataObjectFactory)
		{
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.setDataObjectFactory");
				}
			    // riid must be the data object factory GUID, and it is checked before the pointer
			    // is unwrapped.
			    ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectFactoryGuid);
                Object pureDataObjectFactory = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObjectFactory, "CPMSDataObjectFactory");

				if (IDataObjectInputStreamCtlRef != null) 
				{ 
					// The as cast stores null when the unwrapped object is not an
					// IDataObjectFactory, and no exception is raised for that case.
					IDataObjectInputStreamCtlRef.DataObjectFactory = pureDataObjectFactory as IDataObjectFactory;
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(pureInnerObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamCtlRef or IPMSDataObjectInputStreamCtlRef");
				}	
				
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.setDataObjectFactory", lastException);
				}
			}
			
			if (lastException != null)
			{
				throw lastException;
			}
		}

		/// <summary>
		/// IPMSDataObjectInputStreamCtl.getDictionary
		/// </summary>
		/// <param name="riid"></param>
		/// <param name="ppIDataDictionary"></param>
		void IPMSDataObjectInputStreamCtl.getDictionary(ref System.Guid riid, out System.IntPtr ppIDataDictionary)
		{
		ppIDataDictionary = System.IntPtr.Zero;
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.getDictionary");
				}
			
				Object pureReturn;
				if (IDataObjectInputStreamCtlRef != null) 
				{ 
					pureReturn = IDataObjectInputStreamCtlRef.Dictionary;
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(PureDotnetObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamCtlRef or IPMSDataObjectInputStreamCtlRef");
				}	
				
				ComUtils.returnPureAsRequestedCOMInterface(pureReturn, riid, ref ppIDataDictionary); 
				
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.getDictionary", lastException);
				}
			}
			
			if (lastException != null)
			{
				throw lastException;
			}
		}

		/// <summary>
		/// IPMSDataObjectInputStreamCtl.setDictionary
		/// </summary>
		/// <param name="riid"></param>
		/// <param name="pIDataDictionary"></param>
		void IPMSDataObjectInputStreamCtl.setDictionary(ref System.Guid riid, System.IntPtr pIDataDictionary)
		{
			Exception lastException = null;
			bool entryExitLogging = ComUtils.EntryExitLogging("IPMSDataObjectInputStreamCtl");
			try
			{
				if (entryExitLogging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.setDictionary");
				}
			    // Here riid must be the data dictionary GUID, not the factory GUID that
			    // setDataObjectFactory checks.
			    ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataDictionaryGuid);
                Object pureDataObjectFactory = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataDictionary, "CPMSDataDictionary");

				if (IDataObjectInputStreamCtlRef != null) 
				{ 
					// As with the factory, an unwrapped object that is not an IDataDictionary is
					// stored as null without an error.
					IDataObjectInputStreamCtlRef.Dictionary = pureDataObjectFactory as IDataDictionary;
				}
				else
				{
					//Usually this check should happen when creating the Wrapper, as the class CPMSXMLToDataObjectStreamer implements this interface.
					//How Ever the class is also used as a base class .. so we still need to check it here.
					throw new FailException(pureInnerObject.GetType().FullName + @" does not support interfaces IDataObjectInputStreamCtlRef or IPMSDataObjectInputStreamCtlRef");
				}	
				
			}
			catch (Exception ex)
			{
				lastException = ComUtils.ParseException(ex);
			}
			finally
			{
				if (entryExitLogging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectInputStreamCtl.setDictionary", lastException);
				}
			}
			
			if (lastException != null)
			{
				throw lastException;
			}
		}
		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		public CPMSXMLToDataObjectStreamer()
		{
			try
			{
				Type pureObjectType = null;
				// The concrete type is looked up by its full name, so renaming or moving
				// XMLToDataObjectStreamer shows up only at run time, not at compile time.
				pureObjectType = AssemblyUtil.GetType ("Zentevik.EvvaVex.Private.Base.DataAccess.Streamer.XMLToDataObjectStreamer");
				// The inner XMLToDataObjectStreamer is created only for an external COM
				// activation. In any other call context this constructor leaves PureDotnetObject
				// unassigned.
				if (ComUtils.callContextIsExternalCOMActivation())
				{
					PureDotnetObject = Activator.CreateInstance(pureObjectType);
				}	
			}
			catch (Exception ex)
			{
				// Any failure here is logged and rethrown, so the constructor never completes
				// after an error.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
		}

		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
            // The first GUID must equal the class Guid attribute above. Keep it and the other
            // arguments identical to those in COMUnregisterFunction.
            CustomRegistration.ComRegisterFunction(true, "{6DCD8B69-1F2B-11D4-8D0E-00C04F9DE824}", "{095CFA02-2009-11d4-8D0E-00C04F9DE824}", "DataObjectStream application");
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
            // This passes false with the same arguments as registration, so the entries written
            // there are the ones removed.
            CustomRegistration.ComRegisterFunction(false, "{6DCD8B69-1F2B-11D4-8D0E-00C04F9DE824}", "{095CFA02-2009-11d4-8D0E-00C04F9DE824}", "DataObjectStream application");
		}
	}
}
