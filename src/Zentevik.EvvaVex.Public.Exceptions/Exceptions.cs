using System;

namespace Zentevik.EvvaVex.Public.Exceptions
{
    /// <summary>
    /// A call failed; COM clients receive it as E_FAIL.
    /// </summary>
    public class FailException : Exception
    {
        public FailException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A job could not be handled.
    /// </summary>
    public class JobException : Exception
    {
    }
}
