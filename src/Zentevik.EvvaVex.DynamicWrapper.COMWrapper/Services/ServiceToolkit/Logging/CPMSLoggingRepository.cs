/*
 * Exposes an ILogging implementation to COM clients by translating each IPMSLogging call into the
 * matching ILogging method. Calls that carry an integer result or severity code are routed by a
 * switch, and unknown codes fall to a default method instead of being rejected. On external COM
 * activation, the constructor chooses the backing logger from the configured logging CLSID: either
 * a file log repository created by reflection or an instance obtained from the brokering factory.
 * Every method stores a caught exception, converts it with ComUtils.ParseException and rethrows
 * it, and there is no entry or exit logging.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Interfaces.Log;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.ServiceToolkit.Logging
{
	/// <summary>
	/// This class wraps the CPMSLoggingRepository.
	/// You need to use this class to get the 
	/// IPMSLoggingRepository or IPMSLogging interface
	/// </summary>
	[ProgId("CPMSLoggingRepository.EVM"),
	Guid("10551BF1-82F1-11D3-8CAC-00C04F9DE824"),
	ComVisible( true ),
	ClassInterface( ClassInterfaceType.None )]
	public class CPMSLoggingRepository : ComBaseWrapper, IPMSLogging
	{
		/// <summary>
		/// Throws FailException when the inner object is not an ILogging; the methods below catch
		/// that exception like any other and rethrow it after ParseException.
		/// </summary>
		private ILogging ILoggingRef
		{
            get
            {
                if (!(pureInnerObject is ILogging))
                {
                    throw new FailException(pureInnerObject.GetType().FullName + 
                        "does not support Interface ILogging");
                }
                return pureInnerObject as ILogging;
            }
		}

		#region IPMSLogging Members

		void IPMSLogging.logStatistics(int originator, int eventId, string threadName, string description)
		{
            System.Exception exc = null;

			try 
			{
				if( null != ILoggingRef )
				{
					ILoggingRef.LogStatistics( originator, eventId, threadName, description );
				}
				else
				{
					throw new FailException ( pureInnerObject.GetType().FullName + " does not support interfaces ILogging"  );
				}
			} 
			catch( System.Exception e ) 
			{
				// The exception is converted by ParseException and rethrown outside the try block,
				// which is the pattern every method here follows.
				exc = ComUtils.ParseException(e);
			}

			if( exc != null ) 
			{
				throw exc;
			}	
		}

		void IPMSLogging.logTestResult(int originator, int eventId, string threadName, string description, int result)
		{
			System.Exception exc = null;

			try 
			{
				if( null != ILoggingRef )
				{
									
					// Only TestResult.SUCCESS logs a success; every other value, including codes
					// outside the defined set, is logged as a test error.
					switch ( result )
					{
						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.TestResult.SUCCESS :
						ILoggingRef.LogTestSuccess(originator, eventId, threadName, description);
						break;

						default :
						ILoggingRef.LogTestError(originator, eventId, threadName, description );
						break;
					}
				}
				else
				{
					throw new FailException ( pureInnerObject.GetType().FullName + " does not support interfaces ILogging" );
				}
			} 
			catch( System.Exception e ) 
			{
				exc = ComUtils.ParseException(e);
			}

			if( exc != null ) 
			{
				throw exc;
			}
		}

		void IPMSLogging.logCompleted(int originator, int eventId, string threadName, string description, int resultType)
		{
			System.Exception exc = null;

			try 
			{
				if( null != ILoggingRef )
				{
					// SUCCESS and CANCELLED have their own methods, while FAILED shares the
					// default branch, so any unrecognized code is also logged as a failure.
					switch ( resultType )
					{
						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logAsyncResultType.SUCCESS :
							ILoggingRef.LogSuccess( originator, eventId, threadName, description );
							break;

						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logAsyncResultType.CANCELLED :
							ILoggingRef.LogCancelled( originator, eventId, threadName, description );
							break;

						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logAsyncResultType.FAILED :
						
						default :
							ILoggingRef.LogFailed( originator, eventId, threadName, description );
							break;
					}
				}
				else
				{
					throw new FailException ( pureInnerObject.GetType().FullName + " does not support interfaces ILogging" );
				}
			} 
			catch( System.Exception e ) 
			{
				exc = ComUtils.ParseException(e);
			}

			if( exc != null ) 
			{
				throw exc;
			}
		}
			
		void IPMSLogging.logError(int severity, int originator, int eventId, string threadName, string description)
		{
			System.Exception exc = null;

			try 
			{
				if( null != ILoggingRef )
				{
					// Each of the first three severities maps to its own ILogging method; WARNING
					// shares the default branch, so an unrecognized severity is logged as a
					// warning rather than dropped.
					switch ( severity )
					{
						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logErrorType.FATAL_ERROR :
							ILoggingRef.LogFatalError( originator, eventId, threadName, description );
							break;

						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logErrorType.HARD_ERROR :
							ILoggingRef.LogNonRecoverableError( originator, eventId, threadName, description );
							break;

						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logErrorType.RECOVERABLE_ERROR :
							ILoggingRef.LogUserRecoverableError( originator, eventId, threadName, description );
							break;

						case Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.logErrorType.WARNING :
						default:
							ILoggingRef.LogWarning( originator, eventId, threadName, description );
							break;
					}
				}
				else
				{
					throw new FailException ( pureInnerObject.GetType().FullName + " does not support interfaces ILogging" );
				}
			} 
			catch( System.Exception e ) 
			{
				exc = ComUtils.ParseException(e);
			}

			if( exc != null ) 
			{
				throw exc;
			}
		}

		void IPMSLogging.logInfoAlways(int originator, int eventId, string threadName, string description)
		{
			System.Exception exc = null;

			try 
			{
				if( null != ILoggingRef )
				{
					// LogInfoAlways and the LogInfo call below take the same arguments and differ
					// only in which ILogging method they reach.
					ILoggingRef.LogInfoAlways( originator, eventId, threadName, description);
				}
				else
				{
					throw new FailException ( pureInnerObject.GetType().FullName + " does not support interfaces ILogging" );
				}
			} 
			catch( System.Exception e ) 
			{
				exc = ComUtils.ParseException(e);
			}

			if( exc != null ) 
			{
				throw exc;
			}
		}
		
		void IPMSLogging.logInfo(int originator, int eventId, string threadName, string description)
		{
			System.Exception exc = null;

			try 
			{
				if( null != ILoggingRef )
				{
					ILoggingRef.LogInfo( originator, eventId, threadName, description);
				}
				else
				{
					throw new FailException ( pureInnerObject.GetType().FullName + " does not support interfaces ILogging" );
				}
			} 
			catch( System.Exception e ) 
			{
				exc = ComUtils.ParseException(e);
			}

			if( exc != null ) 
			{
				throw exc;
			}
		}
		#endregion

		#region constructors
		public CPMSLoggingRepository()  
		{
		try 
		{
			// The backing logger is chosen only for external COM activation; otherwise this
			// constructor sets no inner object.
			if(ComUtils.callContextIsExternalCOMActivation()) 
			{
				//the process is being activated directly by framework from script for the very first time
				string loggingCLSID = Zentevik.EvvaVex.Private.Base.Utilities.Config.ConfigRepositoryInitParameters.LoggingCLSID;

				//check if it is IPMSLoggingRepository
				if(loggingCLSID.Contains("CPMSLoggingRepository"))
				{
					// A configured CLSID containing "CPMSLoggingRepository" selects the file log
					// repository, found by type name and created with its parameterless
					// constructor; the match is ordinal and case-sensitive, so any other CLSID
					// goes to the brokering factory instead.
					var type =
						Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType(
							"Zentevik.EvvaVex.Private.Services.FileLogRepository.FileLogRepository");
					// The cast to ILogging makes a type lacking that interface fail here with
					// InvalidCastException, which the catch below logs and rethrows.
					PureDotnetObject = (ILogging)Activator.CreateInstance(type);
				} 
				else
				{
                	//we need a singleton, so should always use Factory
					PureDotnetObject = (ILogging)Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Factory.CreateInstance(loggingCLSID);
				}
			} 
		} 
		catch (System.Exception e ) 
		{
			// Failures, including a null configured CLSID reaching Contains, go to
			// LogUnexpectedError, and the exception it returns is thrown, so activation fails.
			throw ComUtils.LogUnexpectedError (e, true);
		}
		}
		#endregion

		#region COM registration functions

		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type) 
		{
			// Registers this class's GUID, which matches its Guid attribute, with a second fixed
			// GUID and a description through the shared helper; the unregister function below
			// passes false with the same arguments.
			CustomRegistration.ComRegisterFunction(true , "{10551BF1-82F1-11D3-8CAC-00C04F9DE824}", "{B4DA3B11-86CD-11d3-8CAE-00C04F9DE824}", "Logging application");
		}

		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type) 
		{
			CustomRegistration.ComRegisterFunction(false , "{10551BF1-82F1-11D3-8CAC-00C04F9DE824}", "{B4DA3B11-86CD-11d3-8CAE-00C04F9DE824}", "Logging application");
		}
		#endregion
	}
}
