/*
 * Checks that ComUtils.ParseException takes the exception wrapped in a TargetInvocationException
 * and returns a COMException. The error code of that COMException depends on the inner exception's
 * type, and its message is the inner message.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    public class ComUtilsTests
    {
        [Theory]
        [InlineData(typeof(FailException), unchecked((int)0x80004005))]
        [InlineData(typeof(ArgumentException), unchecked((int)0x80070057))]
        [InlineData(typeof(InvalidCastException), unchecked((int)0x80004002))]
        [InlineData(typeof(NotImplementedException), unchecked((int)0x80004001))]
        [InlineData(typeof(InvalidOperationException), unchecked((int)0x80004005))]
        public void ParseException_GivesTheCOMErrorOfTheExceptionsKind(Type kind, int hresult)
        {
            // Each listed type has a public constructor taking one string, so CreateInstance can
            // build it with the message. InvalidOperationException is expected to get the same
            // code as FailException.
            var exception = (Exception)Activator.CreateInstance(kind, "the message");
            var parsed = Assert.IsType<COMException>(ComUtils.ParseException(new System.Reflection.TargetInvocationException(exception)));
            Assert.Equal(hresult, parsed.ErrorCode);
            Assert.Equal("the message", parsed.Message);
        }
    }
}
