using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    /// <summary>
    /// What the tests do in place of a COM client: hold COM pointers, call the COM interfaces behind them.
    /// </summary>
    internal static class ComClient
    {
        /// <summary>
        /// The wrapper class created as .NET code creates it, with the component handed in.
        /// </summary>
        internal static T Wrap<T>(object component) where T : ComBaseWrapper, new()
        {
            return new T { PureDotnetObject = component };
        }

        /// <summary>
        /// The pointer to the COM interface T of an object (a wrapper, or a pure object the framework wraps).
        /// </summary>
        internal static IntPtr PointerTo<T>(object comOrPureObject)
        {
            IntPtr pointer = IntPtr.Zero;
            ComUtils.returnPureAsRequestedCOMInterface(comOrPureObject, typeof(T).GUID, ref pointer);
            return pointer;
        }

        /// <summary>
        /// The COM interface T behind a pointer, as a COM client calls it.
        /// </summary>
        internal static T Use<T>(IntPtr pointer)
        {
            return (T)Marshal.GetObjectForIUnknown(pointer);
        }

        /// <summary>
        /// The .NET object behind a pointer, as the framework hands it to a component.
        /// </summary>
        internal static object PureBehind(IntPtr pointer)
        {
            return PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pointer, "unknown");
        }

        internal static Guid Iid<T>()
        {
            return typeof(T).GUID;
        }
    }
}
