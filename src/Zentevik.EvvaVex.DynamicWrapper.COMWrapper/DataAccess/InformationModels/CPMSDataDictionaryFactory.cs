/*
 * Exposes a COM-callable factory that creates data dictionaries and returns them as COM interface
 * pointers. Both factory methods follow the same sequence: clear the out pointer, check the
 * interface IDs against the data dictionary ID, delegate to the inner IDataDictionaryFactory, and
 * convert its result to the requested interface. The extended variant also wraps an existing
 * dictionary pointer as a .NET object and passes it to the inner factory as the base. The
 * constructor creates the inner factory only on external COM activation. Exceptions are held back
 * until the exit log has been written.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.InformationModels
{
    /// <summary>
    /// Provides services for managing Dictionaries
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
	[Guid("92CA786F-BFE7-4eb7-9B91-B329DC8C6383")]
    [ProgId("CPMSDataDictionaryFactory.EVM")]
	[ComVisible(true)]   
    public class CPMSDataDictionaryFactory : ComBaseWrapper, IPMSDataDictionaryFactory
	{
		// get IDataDictionaryFactory pure reference

		private IDataDictionaryFactory IDataDictionaryFactoryRef
		{
			// The cast is evaluated on every access and gives null when there is no inner object
			// or when it does not implement IDataDictionaryFactory.
			get
			{
				return pureInnerObject as IDataDictionaryFactory;
			}
		}

		/// <summary>
		/// directoryName and fileName are passed unchanged to the inner factory; riid must name the
		/// data dictionary interface, and the result comes back through ppIDataObjectDictionary.
		/// </summary>
		void IPMSDataDictionaryFactory.createDataDictionary(string directoryName, string fileName, ref Guid riid, out IntPtr ppIDataObjectDictionary)
		{
			// Set before anything can fail, so the out pointer is zero on every path unless the
			// final conversion fills it.
			ppIDataObjectDictionary = IntPtr.Zero;

			Exception exception = null;
			// The logging flag is read once per call, so the entry and exit log calls agree.
			bool logging = ComUtils.EntryExitLogging("IPMSDataDictionaryFactory");

			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createDataDictionary");
				}

                // The interface ID check comes before the factory call, so it is applied before
                // any dictionary is created.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataDictionaryGuid);

                object dataDictionary = null;

                if (IDataDictionaryFactoryRef != null)
                {
                    // Both strings reach the inner factory as given, with no null or empty check
                    // made here.
                    dataDictionary = IDataDictionaryFactoryRef.CreateDataDictionary(directoryName, fileName);
                }
                // no interface was found
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDictionaryFactory");
                }

                // The new dictionary is returned as the interface named by riid, which was checked
                // above.
                ComUtils.returnPureAsRequestedCOMInterface(dataDictionary, riid, ref ppIDataObjectDictionary);
			}
			catch (Exception ex)
			{
				// The exception is converted rather than thrown, so LogExit below receives it; it
				// is rethrown after the finally block.
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createDataDictionary", exception);
				}
			}

			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Builds a dictionary that extends an existing one. pIDataObjectDictionary supplies the
		/// base, riid1 describes that pointer, and riid2 names the interface requested for the
		/// result.
		/// </summary>
		void IPMSDataDictionaryFactory.createExtendedDataDictionary(	string directoryName,
																			string fileName,
																			ref Guid riid1,
																			IntPtr pIDataObjectDictionary,
																			ref Guid riid2,
																			out IntPtr ppIDataObjectDictionary)
		{
			ppIDataObjectDictionary = IntPtr.Zero;

			Exception exception = null;
			bool logging = ComUtils.EntryExitLogging("IPMSDataDictionaryFactory");

			try
			{            
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createExtendedDataDictionary");
				}

                // The input and the output are the same kind of object, so both IDs are checked
                // against the one data dictionary ID.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataDictionaryGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataDictionaryGuid);

			    // If the wrapper does not implement IDataDictionary, the cast below yields null,
			    // and that null is passed on to the inner factory.
			    object dataDictionaryObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObjectDictionary, "CPMSDataDictionary");

			    object dataDictionary = null;

                if (IDataDictionaryFactoryRef != null)
                {
                    // The base dictionary is the first argument, ahead of the directory and file
                    // names.
                    dataDictionary = IDataDictionaryFactoryRef.CreateExtendedDataDictionary(dataDictionaryObject as IDataDictionary, directoryName, fileName);
                }
                // no interface was found
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataDictionaryFactory");
                }

                // The output uses riid2, the ID for the returned dictionary, and not riid1.
                ComUtils.returnPureAsRequestedCOMInterface(dataDictionary, riid2, ref ppIDataObjectDictionary);
			}
			catch (Exception ex)
			{
				// The exception is held here so LogExit still records it before the rethrow.
				exception = ComUtils.ParseException(ex);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataDictionaryFactory.createExtendedDataDictionary", exception);
				}
			}

			if (exception != null)
			{
				// Rethrown only after the exit log has been written.
				throw exception;
			}
		}

		#region Construct and destruct

        /// <summary>
        /// Constructor used by the COM infrastructure
		/// Creates an instance of DataDictionaryFactory. 
        /// </summary>
		public CPMSDataDictionaryFactory()
		{
			try
			{
				Type type = null;

                type = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels.DataDictionaryFactory");

                // The inner factory is created only for an external COM activation; in any other
                // call context this constructor leaves no inner object.
                if (ComUtils.callContextIsExternalCOMActivation())
                {
				    PureDotnetObject = Activator.CreateInstance(type);
                }
			}
			catch (Exception ex)
			{
				// Construction errors are logged, and the exception that
				// ComUtils.LogUnexpectedError returns is thrown from the constructor.
				throw ComUtils.LogUnexpectedError(ex, true);
			}
		}

		#endregion

		#region Registration methods for 'classic' COM.

		/// <summary>
		/// Registers the class GUID in the given component category with its description; the
		/// unregister function below uses the same three values.
		/// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
        {
            String thisGuid                 = "{92CA786F-BFE7-4eb7-9B91-B329DC8C6383}";

            String categoryCatID            = "{A9C71B78-346D-40a2-8562-3416B4C4AD06}";
            String classDescription         = "Data Dictionary Factory application";

			CustomRegistration.ComRegisterFunction(true,
													thisGuid,
													categoryCatID,
													classDescription
													);
        }

        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            String thisGuid                 = "{92CA786F-BFE7-4eb7-9B91-B329DC8C6383}";

            String categoryCatID            = "{A9C71B78-346D-40a2-8562-3416B4C4AD06}";
            String classDescription         = "Data Dictionary Factory application";
			
			// Passing false selects unregistration through the same helper that registration uses.
			CustomRegistration.ComRegisterFunction(	false,
													thisGuid,
													categoryCatID,
													classDescription
													);
        }

		#endregion
    }
}
