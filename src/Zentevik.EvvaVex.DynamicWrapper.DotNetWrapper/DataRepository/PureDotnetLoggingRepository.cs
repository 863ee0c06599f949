/*
 * Adapts a COM logging object to the ILogging interface so that .NET callers can write log entries
 * through it. The constructor reads a logging class identifier from configuration, passes it to
 * SetDecoratedClassIdentifier, and throws FailException if comExternObject is still null
 * afterwards, so a constructed instance always has a COM object. Each ILogging method forwards its
 * four arguments to one COM call (logStatistics, logTestResult, logCompleted, logError,
 * logInfoAlways or logInfo), adding a status or level constant where that call needs one. Every
 * method also wraps the call in the same entry/exit tracing and exception conversion.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.DynamicWrapper.HybridWrapper.Generic.Log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Config;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Logging;

namespace Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository
{
    /// <summary>
    /// ComVisible(false) keeps this class out of COM type export, so COM clients cannot create or
    /// see it.
    /// </summary>
    [ComVisible(false)]
    public sealed class PureDotnetLoggingRepository : PureDotnetBaseWrapper, ILogging
    {
        #region Private Methods

        /// <summary>
        /// Uses an "as" cast, so this yields null when comExternObject does not implement
        /// IPMSLogging; the calling method's catch block then receives the resulting
        /// NullReferenceException and converts it like any other failure.
        /// </summary>
        private IPMSLogging IPMSLoggingRef
        {
            get
            { return this.comExternObject as IPMSLogging; }
        }
       
        #endregion
        #region ILogging Members
        #region ILog Members

        /// <summary>
        /// Passes all four arguments unchanged to the COM logStatistics call, with no status or
        /// level constant added.
        /// </summary>
        void ILogging.LogStatistics(int originator, int eventId, string threadName, String description)
        {
            // Holds the converted exception so that the finally block can hand it to LogExit
            // before it is rethrown below; it stays null on success.
            Exception exceptionThrow = null;
            // The trace flag is read once per call, so LogEntry and LogExit are either both
            // written or both skipped for this call.
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogStatistics");
                }
                IPMSLoggingRef.logStatistics(originator, eventId, threadName, description);
            }
            catch (Exception exception)
            {
                // Any failure, including one raised by the COM call, is replaced by whatever
                // ComUtils.ParseException returns; that value is what the caller finally sees.
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogStatistics", exceptionThrow);
                }
            }
            // Throwing after the finally block means the exit trace, including the exception, is
            // recorded before the exception leaves the method.
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// A test failure is sent through logTestResult with LogTestResult.Failure as the fifth
        /// argument; LogTestSuccess uses the same COM call with Success.
        /// </summary>
        void ILogging.LogTestError(int originator, int eventId, string threadName, String description)
        {

            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogTestError");
                }
                // The enum is cast to int because the COM method takes the result code as a plain
                // integer.
                IPMSLoggingRef.logTestResult(originator, eventId, threadName, description, (int)LogTestResult.Failure);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogTestError", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// Same COM call as LogTestError; only the result constant differs, so both entries arrive
        /// in one COM method and are told apart by that value.
        /// </summary>
        void ILogging.LogTestSuccess(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogTestSuccess");
                }
                IPMSLoggingRef.logTestResult(originator, eventId, threadName, description, (int)LogTestResult.Success);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogTestSuccess", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }
        #endregion

        #region ILog Members
        #region ILogOperation Members

        /// <summary>
        /// Reports a completed operation through logCompleted with LogStatus.Failed;
        /// LogUserRecoverableError sends exactly the same call and status.
        /// </summary>
        void ILogging.LogFailed(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogFailed");
                }
                this.IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, (int)LogStatus.Failed);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogFailed", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// Sends logCompleted with LogStatus.Cancelled, which is also what LogNonRecoverableError
        /// sends.
        /// </summary>
        void ILogging.LogCancelled(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogCancelled");
                }
                IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, (int)LogStatus.Cancelled);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogCancelled", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// Completes the logCompleted group with LogStatus.Success; in this group only the status
        /// argument varies.
        /// </summary>
        void ILogging.LogSuccess(int originator, int eventId, string threadName, String description)
        {

            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogSuccess");
                }
                IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, (int)LogStatus.Success);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogSuccess", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// logError takes the level as its first argument, ahead of originator, unlike the
        /// completion and test calls, which take their constant last.
        /// </summary>
        void ILogging.LogWarning(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogWarning");
                }
                // Uses LogErrorLevel.Warning; LogFatalError calls the same COM method with
                // LogErrorLevel.Fatal.
                IPMSLoggingRef.logError((int)LogErrorLevel.Warning, originator, eventId, threadName, description);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogWarning", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        #endregion

        #region ILogError Members
        /// <summary>
        /// Maps to logCompleted with LogStatus.Failed, so in the COM log a user-recoverable error
        /// cannot be told apart from a LogFailed entry with the same arguments.
        /// </summary>
        void ILogging.LogUserRecoverableError(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogUserRecoverableError");
                }

                this.IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, (int)LogStatus.Failed);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogUserRecoverableError", exceptionThrow);
                }
            }

            if (exceptionThrow != null)
                throw exceptionThrow;

        }

        /// <summary>
        /// Maps to logCompleted with LogStatus.Cancelled, the same call LogCancelled makes, not to
        /// logError.
        /// </summary>
        void ILogging.LogNonRecoverableError(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogNonRecoverableError");
                }

                this.IPMSLoggingRef.logCompleted(originator, eventId, threadName, description, (int)LogStatus.Cancelled);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogNonRecoverableError", exceptionThrow);
                }
            }

            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// Of the error-group methods, this is the only one that goes through logError; the other
        /// two use logCompleted.
        /// </summary>
        void ILogging.LogFatalError(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogFatalError");
                }
                IPMSLoggingRef.logError((int)LogErrorLevel.Fatal, originator, eventId, threadName, description);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogFatalError", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        #endregion

        #region ILogInfo Members

        /// <summary>
        /// Forwards to logInfoAlways; LogInfo below forwards the same arguments to logInfo instead.
        /// </summary>
        void ILogging.LogInfoAlways(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogInfoAlways");
                }
                IPMSLoggingRef.logInfoAlways(originator, eventId, threadName, description);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogInfoAlways", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }

        /// <summary>
        /// The arguments go to logInfo unchanged; whether an entry is written is left to the COM
        /// object.
        /// </summary>
        void ILogging.LogInfo(int originator, int eventId, string threadName, String description)
        {
            Exception exceptionThrow = null;
            bool traceMode = ComUtils.EntryExitLogging("ILogging");
            try
            {
                if (traceMode)
                {
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogInfo");
                }
                IPMSLoggingRef.logInfo(originator, eventId, threadName, description);
            }
            catch (Exception exception)
            {
                exceptionThrow = ComUtils.ParseException(exception);
            }
            finally
            {
                if (traceMode)
                {
                    ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "ILogging.LogInfo", exceptionThrow);
                }
            }
            if (exceptionThrow != null)
                throw exceptionThrow;
        }
        #endregion
        #endregion
        #endregion

        #region C'tor

        //Constructor
        public PureDotnetLoggingRepository()
        {
            // Stays null if reading the configuration throws or returns null, and the error text
            // below depends on that.
            string logClassID = null;
            // Keeps any exception from the configuration read or from SetDecoratedClassIdentifier,
            // so it can be attached to the warning later.
            Exception exception = null;
            //Wrapped COM object is created from the logging class id read from the configuration
            try
            {
                // If this property throws, SetDecoratedClassIdentifier is never called and
                // logClassID stays null.
                logClassID = ConfigRepositoryInitParameters.LoggingCLSID;
                // The check below looks at comExternObject after this call, not at whether the
                // call itself succeeded.
                this.SetDecoratedClassIdentifier(logClassID);                
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // Success is judged only by whether comExternObject is set. A caught exception is
            // therefore reported only when the object is also missing; otherwise it is dropped.
            if (this.comExternObject == null)
            {
                string strError = null;
                // A null identifier gives the "could not find configuration" message; a non-null
                // one gives the "could not start" message with the identifier appended, for
                // example "ERROR: Could not start COM logging repository! : " followed by the
                // configured value.
                if (logClassID == null)
                {
                    strError = "ERROR: Could not find configuration of COM logging repository!";
                }
                else
                {
                    strError = "ERROR: Could not start COM logging repository! : " + logClassID;
                }

                // The message goes to the standard error stream as well as to Log.LogWarning
                // below.
                System.Console.Error.WriteLine(strError);
                // The overload that takes the exception is used only when one was caught, so a
                // plain null result is logged without one.
                if (exception != null)
                {
                    Log.LogWarning(LogEvent.Com, strError, exception);
                }
                else
                {
                    Log.LogWarning(LogEvent.Com, strError);
                }
                // Throwing here means construction fails whenever the COM object is missing, so
                // the ILogging methods never run against an instance built without one.
                throw new FailException(strError);
            }
        }
        #endregion
    }
}
