using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;

namespace Zentevik.EvvaVex.DynamicWrapper.HybridWrapper.Generic.Log
{
    /// <summary>
    /// The result types that IPMSLogging.logCompleted takes.
    /// </summary>
    public enum LogStatus
    {
        Success = logAsyncResultType.SUCCESS,
        Cancelled = logAsyncResultType.CANCELLED,
        Failed = logAsyncResultType.FAILED
    }

    /// <summary>
    /// The severities that IPMSLogging.logError takes.
    /// </summary>
    public enum LogErrorLevel
    {
        Fatal = logErrorType.FATAL_ERROR,
        Warning = logErrorType.WARNING
    }

    /// <summary>
    /// The results that IPMSLogging.logTestResult takes.
    /// </summary>
    public enum LogTestResult
    {
        Success = TestResult.SUCCESS,
        Failure
    }
}
