namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms
{
    /// <summary>
    /// The result types of IPMSLogging.logCompleted.
    /// </summary>
    public static class logAsyncResultType
    {
        public const int SUCCESS = 0;
        public const int CANCELLED = 1;
        public const int FAILED = 2;
    }

    /// <summary>
    /// The severities of IPMSLogging.logError.
    /// </summary>
    public static class logErrorType
    {
        public const int FATAL_ERROR = 0;
        public const int HARD_ERROR = 1;
        public const int RECOVERABLE_ERROR = 2;
        public const int WARNING = 3;
    }

    /// <summary>
    /// The results of IPMSLogging.logTestResult.
    /// </summary>
    public static class TestResult
    {
        public const int SUCCESS = 0;
    }
}
