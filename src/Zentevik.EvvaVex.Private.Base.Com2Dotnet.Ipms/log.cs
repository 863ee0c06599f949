/*
 * Declares the IUnknown-based COM logging interface. Every method takes an originator, an event
 * id, a thread name and a description. logTestResult, logCompleted and logError add a result, a
 * result type or a severity, whose values are defined by TestResult, logAsyncResultType and
 * logErrorType.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.log
{
    /// <summary>
    /// The COM interface IPMSLogging.
    /// </summary>
    [ComVisible(true)]
    [Guid("A2CB1400-4318-4809-B8B2-345E07AF92E8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSLogging
    {
        void logStatistics(int originator, int eventId, string threadName, string description);
        void logTestResult(int originator, int eventId, string threadName, string description, int result);
        void logCompleted(int originator, int eventId, string threadName, string description, int resultType);
        /// <summary>
        /// Unlike the other methods, this one takes severity first, ahead of originator.
        /// </summary>
        void logError(int severity, int originator, int eventId, string threadName, string description);
        void logInfoAlways(int originator, int eventId, string threadName, string description);
        void logInfo(int originator, int eventId, string threadName, string description);
    }
}
