/*
 * Declares the logging contract: twelve methods that share one signature of an originator, an
 * event id, a thread name and a description. No method takes a severity. The method that is called
 * carries it, so a caller that routes by level must choose the method. An implementation can tell
 * calls apart only by which method is reached.
 */
namespace Zentevik.EvvaVex.Public.Interfaces.Log
{
    public interface ILogging
    {
        void LogStatistics(int originator, int eventId, string threadName, string description);
        void LogTestSuccess(int originator, int eventId, string threadName, string description);
        void LogTestError(int originator, int eventId, string threadName, string description);
        void LogSuccess(int originator, int eventId, string threadName, string description);
        void LogCancelled(int originator, int eventId, string threadName, string description);
        void LogFailed(int originator, int eventId, string threadName, string description);
        void LogWarning(int originator, int eventId, string threadName, string description);
        void LogUserRecoverableError(int originator, int eventId, string threadName, string description);
        void LogNonRecoverableError(int originator, int eventId, string threadName, string description);
        void LogFatalError(int originator, int eventId, string threadName, string description);
        void LogInfoAlways(int originator, int eventId, string threadName, string description);
        void LogInfo(int originator, int eventId, string threadName, string description);
    }
}
