// ***********************************************************************
//  Cmd Line         : "Zentevik.EvvaVex.COMMasterWrap.Script.Com2Dotnet.Wrapper.TextTemplates.COMWrapper.cs.ComDotnetWrapperCS.tt" "-ent" "COM_IUAP_FOR_DB_MODALITY_REPOSITORY" "-wt" "[CPMSDbModalityDataRepositoryDB]Database/Generic/Repository/CPMSDbModalityDataRepositoryDB.cs"
//  Class            : CPMSDbModalityDataRepositoryDB
//  Description      : A class that wraps a dotnet object in a way that is visible to a COM client.
// ***********************************************************************
// COM - CSharp wrapper template. Version 10.1.1.2
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Database.Generic.Repository {
    #region
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    #endregion

    /// <summary>
    /// A class that wraps a dotnet object in a way that is visible to a COM client.
    /// </summary>
    /// <remarks>
    /// This class:
    /// <li>registers the dotnet class itself.</li>
    /// <li>registers which interface is still in COM.</li>
    /// <li>wraps the functions of the interface.</li>
    /// <li>registers the proxiStubs used to marshal the functions on the interface.</li>
    /// </remarks>
    [System.Runtime.InteropServices.ProgId("CPMSDbModalityDataRepository.DB.EVM")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("1E75E0B2-E67F-4ff0-80CC-98A964B6D25D")]
    public class CPMSDbModalityDataRepositoryDB : ComBaseWrapper, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSDataRepository, IPMSGetDataDictionary, IPMSVerifyUsability {

        /// <summary>
        /// Returns the wrapped object viewed as IDataAttributeFactory. The as cast yields null
        /// rather than throwing when the inner object lacks that interface, and createDataAttribute
        /// turns that null into a FailException. Each wrapped interface below has its own property
        /// of this kind, so one inner object can support some of the COM interfaces and not others.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef {
            get { return pureInnerObject as IDataAttributeFactory; }
        }
		
		/// <summary>
		/// Wraps the 'createDataAttribute' function.
        /// </summary>
		void IPMSDataAttributeFactory.createDataAttribute(System.Int32 Tag, System.Int32 dorlelioRepresentation, System.Int32 dicomRepresentation, System.String type
            , ref Guid riid, out System.IntPtr ppIDataAttribute) {
			// The out pointer is cleared before any work, so a COM caller that gets an error back
			// still sees a null interface pointer rather than leftover memory.
			ppIDataAttribute = IntPtr.Zero;
            Exception caughtException = null;
            // Whether tracing is on is decided once, per interface name, before the try block. The
            // same flag then controls both the entry log and the exit log, so the two always
            // appear as a pair for one call.
            var traceEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSDataAttributeFactory.createDataAttribute"
                    );
                }
			
                // Typed as Object because returnPureAsRequestedCOMInterface receives it untyped,
                // together with the caller's riid, which decides the interface that is handed
                // back.
                Object pureResult= null;

                // call the pure function
                if (IDataAttributeFactoryRef != null) {
                    // Tag arrives as a signed COM integer and is cast to UInt32 for the .NET
                    // factory. In C#'s default unchecked context the bits are reinterpreted, so -1
                    // arrives as 4294967295, and a tag with the high bit set survives the trip
                    // unchanged.
                    pureResult = IDataAttributeFactoryRef.CreateDataAttribute((UInt32)Tag, dorlelioRepresentation, dicomRepresentation, type
                       );
                }
                else {
                    // The message names both the .NET interface property and its COM counterpart.
                    // That makes it possible to tell from a log which inner type was missing which
                    // capability.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
				
                // Only reached when the pure call returned without throwing. The result is exposed
                // through the interface requested by riid and written into the out pointer, which
                // otherwise stays IntPtr.Zero.
                ComUtils.returnPureAsRequestedCOMInterface(pureResult, riid, ref ppIDataAttribute);

            } catch (Exception exp) {
                // The exception is stored instead of rethrown here, so the finally block can pass
                // it to the exit log first. What gets thrown later is whatever ParseException
                // returns, which need not be the original object.
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
                        , "IPMSDataAttributeFactory.createDataAttribute", caughtException
                    );
                }
            }
            // The rethrow sits after finally, so exit logging always runs, on success and on
            // failure, before control leaves the method.
            if (null != caughtException) {
                throw caughtException;
            }
		} 


		/// <summary>
		/// Null when the inner object does not implement IDataAttributeValueFactory, which sends
		/// createDataAttributeValue to its FailException branch.
		/// </summary>
		private IDataAttributeValueFactory IDataAttributeValueFactoryRef {
			get { return pureInnerObject as IDataAttributeValueFactory; }
		}
		
		/// <summary>
		/// Wraps the 'createDataAttributeValue' function.
        /// </summary>
		void IPMSDataAttributeValueFactory.createDataAttributeValue(System.Int32 dorlelioRepresentation, System.Int32 Tag, System.String type
            , ref Guid riid, out System.IntPtr ppIDataAttributeValue) {
			// Cleared first, as in the other factory wrappers, so a failed call leaves the caller
			// with a null pointer.
			ppIDataAttributeValue = IntPtr.Zero;
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSDataAttributeValueFactory.createDataAttributeValue"
                    );
                }
			
                Object pureResult= null;

                // call the pure function
                if (IDataAttributeValueFactoryRef != null) {
                    // The argument order follows the COM signature, representation before Tag, and
                    // differs from createDataAttribute. The Tag cast to UInt32 reinterprets
                    // negative values in the same way.
                    pureResult = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (UInt32)Tag, type
                       );
                }
                else {
                    // Thrown inside the try, so it goes through the same ParseException, log and
                    // rethrow path as errors raised by the inner factory.
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
				
                // Marshals the created value object into whatever interface riid names.
                ComUtils.returnPureAsRequestedCOMInterface(pureResult, riid, ref ppIDataAttributeValue);

            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
                        , "IPMSDataAttributeValueFactory.createDataAttributeValue", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 


		/// <summary>
		/// Null when the inner object is not an IDataObjectFactory.
		/// </summary>
		private IDataObjectFactory IDataObjectFactoryRef {
			get { return pureInnerObject as IDataObjectFactory; }
		}
		
		/// <summary>
		/// Wraps the 'createDataObject' function.
        /// </summary>
		void IPMSDataObjectFactory.createDataObject(System.String type
            , ref Guid riid, out System.IntPtr ppIDataObject) {
			// Starts as a null interface pointer, so nothing is handed out unless creation and
			// marshaling both succeed.
			ppIDataObject = IntPtr.Zero;
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSDataObjectFactory.createDataObject"
                    );
                }
			
                Object pureResult= null;

                // call the pure function
                if (IDataObjectFactoryRef != null) {
                    // The type string is passed through unchanged. Any validation of it is left to
                    // the inner factory.
                    pureResult = IDataObjectFactoryRef.CreateDataObject(type
                       );
                }
                else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
				
                ComUtils.returnPureAsRequestedCOMInterface(pureResult, riid, ref ppIDataObject);

            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
                        , "IPMSDataObjectFactory.createDataObject", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 


		/// <summary>
		/// Shared by connectToRepository and init. If the inner object is not an IDataRepository,
		/// both calls fail with FailException.
		/// </summary>
		private IDataRepository IDataRepositoryRef {
			get { return pureInnerObject as IDataRepository; }
		}
		
		/// <summary>
		/// Wraps the 'connectToRepository' function.
        /// </summary>
		void IPMSDataRepository.connectToRepository(ref Guid riid, out System.IntPtr ppIDataRepositoryConnection) {
			// Null until a connection object has been created and converted to the requested
			// interface.
			ppIDataRepositoryConnection = IntPtr.Zero;
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSDataRepository");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSDataRepository.connectToRepository"
                    );
                }
			
                Object pureResult= null;

                // call the pure function
                if (IDataRepositoryRef != null) {
                    // Takes no arguments. Any state that init set on the inner repository is held
                    // by the inner object, not by this wrapper.
                    pureResult = IDataRepositoryRef.ConnectToRepository(
                       );
                }
                else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
				
                // The connection is returned through the caller's riid and is not stored by the
                // wrapper.
                ComUtils.returnPureAsRequestedCOMInterface(pureResult, riid, ref ppIDataRepositoryConnection);

            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
                        , "IPMSDataRepository.connectToRepository", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 

		/// <summary>
		/// Wraps the 'init' function.
        /// </summary>
		void IPMSDataRepository.init(ref Guid riid, IntPtr pIDataObject) {
            // Unlike the factory methods, init has no out pointer to clear. It only forwards a
            // data object that arrives as a raw interface pointer.
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSDataRepository");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSDataRepository.init"
                    );
                }

                // The riid describing pIDataObject is compared with ComUtils.IPMSDataObjectGuid
                // before the pointer is touched. Conversion only goes ahead for a pointer that
                // claims to be the expected data object interface.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // The raw pointer is turned into a .NET wrapper, then cast with as. If that
                // wrapper is not an IDataObject, the variable is null and null is what Init
                // receives.
                object oRawIPMSDataObject0 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "unknown"); var oIPMSDataObject0 = oRawIPMSDataObject0 as  IDataObject;

				// call the pure function
                if (IDataRepositoryRef != null) {
                    // Forwards the unwrapped data object. This call has no return value to
                    // marshal, so success ends the try block directly.
                    IDataRepositoryRef.Init(oIPMSDataObject0
						);
                }
                else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataRepositoryRef or IPMSDataRepositoryRef");
                }
            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
						, "IPMSDataRepository.init", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 


		/// <summary>
		/// Serves both getDictionary and getDataDictionaryId. An inner object without
		/// IGetDataDictionary makes both of them fail.
		/// </summary>
		private IGetDataDictionary IGetDataDictionaryRef {
			get { return pureInnerObject as IGetDataDictionary; }
		}
		
		/// <summary>
		/// Wraps the 'getDictionary' function.
        /// </summary>
		void IPMSGetDataDictionary.getDictionary(ref Guid riid, out System.IntPtr ppIDataDictionary) {
			// Kept null unless the Dictionary property is read and converted successfully.
			ppIDataDictionary = IntPtr.Zero;
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSGetDataDictionary.getDictionary"
                    );
                }
			
                Object pureResult= null;

                // call the pure function
                if (IGetDataDictionaryRef != null) {
                    // A property read rather than a method call. Whatever Dictionary returns, null
                    // included, goes to returnPureAsRequestedCOMInterface as it is.
                    pureResult = IGetDataDictionaryRef.Dictionary
                       ;
                }
                else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
				
                ComUtils.returnPureAsRequestedCOMInterface(pureResult, riid, ref ppIDataDictionary);

            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
                        , "IPMSGetDataDictionary.getDictionary", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 

		/// <summary>
		/// Wraps the 'getDataDictionaryId' function.
        /// </summary>
		void IPMSGetDataDictionary.getDataDictionaryId(out String pbstrVersion, out String pbstrIssuer, out String pbstrModality) {
			
			
			// The chained assignment sets all three strings to null, so every out parameter is
			// defined even when the inner object is missing or throws.
			pbstrModality = pbstrIssuer = pbstrVersion =  null;
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name,
                        "IPMSGetDataDictionary.getDataDictionaryId"
                    );
                }

				// call the pure function
                if (IGetDataDictionaryRef != null) {
                    // The three properties are read in the order version, issuer, modality. If a
                    // later read throws, the earlier strings are already assigned, but the caught
                    // exception is still rethrown after logging.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                }
                else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, 
                        "IPMSGetDataDictionary.getDataDictionaryId", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 


		/// <summary>
		/// Null when the inner object does not implement IVerifyUsability, which routes
		/// verifyUsability to its FailException branch.
		/// </summary>
		private IVerifyUsability IVerifyUsabilityRef {
			get { return pureInnerObject as IVerifyUsability; }
		}
		
		/// <summary>
		/// Wraps the 'verifyUsability' function.
        /// </summary>
		void IPMSVerifyUsability.verifyUsability(out System.Int32 pUsableResult, out System.Int32 pStatusCode, out System.String pStatusText) {
			// All three outputs get neutral values first, so a failed call reports 0, 0 and null.
			pStatusText = null;
			pStatusCode = 0;
			pUsableResult = 0;
            Exception caughtException = null;
            var traceEnabled = ComUtils.EntryExitLogging("IPMSVerifyUsability");
            try {
                if (traceEnabled) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name
                       , "IPMSVerifyUsability.verifyUsability"
                    );
                }
			
                // Local holders for the .NET types, which differ from the COM out types: uint
                // rather than Int32, and Boolean rather than Int32.
                uint statusCode = 0;
                Boolean usableResult = false;

                // call the pure function
                if (IVerifyUsabilityRef != null) {
                    // pStatusText is handed to the inner call directly, so the inner object writes
                    // the status text itself and no copy step follows.
                    usableResult = IVerifyUsabilityRef.VerifyUsability(out statusCode, out pStatusText
                       );
                }
                else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IVerifyUsabilityRef or IPMSVerifyUsabilityRef");
                }
				
	            // The Boolean result becomes a COM integer flag: true gives 1, false gives 0.
	            pUsableResult = usableResult ? 1 : 0;
				
                // The unsigned status code is cast to Int32. In the default unchecked context,
                // values above Int32.MaxValue wrap to negative numbers, so 4294967295 comes out as
                // -1.
                pStatusCode = (int)statusCode;

            } catch (Exception exp) {
                caughtException = ComUtils.ParseException(exp);
            } finally {
                if (traceEnabled) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name
                        , "IPMSVerifyUsability.verifyUsability", caughtException
                    );
                }
            }
            if (null != caughtException) {
                throw caughtException;
            }
		} 

		/// <summary>
		/// Construct a new instance.
		/// </summary>
        public CPMSDbModalityDataRepositoryDB() : base() {
            try {
			
                // The wrapped .NET class is looked up by its full type name at run time, so this
                // wrapper has no compile-time reference to that implementation.
                System.Type dotnetClassInstance = null;

                dotnetClassInstance = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Database.Generic.Repository.BaseDbDataRepository");      
				
                // only instantiate the wrapped object when this is activated from COM
                // that way we can use this class in C# via inheritance
                if (ComUtils.callContextIsExternalCOMActivation()) {
                    // Runs only when ComUtils reports an external COM activation. Otherwise
                    // PureDotnetObject is left unset by this constructor, and whatever derives
                    // from it must supply the wrapped object before any wrapped method is called.
                    // Failures from the lookup or from construction go to LogUnexpectedError, and
                    // the exception it returns is thrown.
                    PureDotnetObject = System.Activator.CreateInstance(dotnetClassInstance);
                }
            } catch (Exception exp) {
                // something bad happened, ask Log for help on who's to blame if needed
                throw ComUtils.LogUnexpectedError(exp, true);
            }
        }


        /// <summary>
        /// Called during COM registration. It passes true together with this class's own Guid
        /// attribute value, a second GUID and a display name to CustomRegistration.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void COMRegisterFunction(Type type) {
            CustomRegistration.ComRegisterFunction(true, "{1E75E0B2-E67F-4ff0-80CC-98A964B6D25D}", "{F54E07C6-47DA-46db-8F81-0CB1C749E7BD}", "MIP Repository Lite");
        }

        /// <summary>
        /// Mirrors the registration call with the same values but passes false, so the same helper
        /// also handles unregistration.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type) {
            CustomRegistration.ComRegisterFunction(false, "{1E75E0B2-E67F-4ff0-80CC-98A964B6D25D}", "{F54E07C6-47DA-46db-8F81-0CB1C749E7BD}", "MIP Repository Lite");
        }
	}
}
