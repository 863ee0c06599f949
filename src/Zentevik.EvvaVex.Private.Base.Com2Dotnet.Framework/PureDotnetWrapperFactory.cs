using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// Turns the COM pointers that COM clients pass in into the .NET objects behind them.
    /// </summary>
    public static class PureDotnetWrapperFactory
    {
        /// <summary>
        /// The pure object of one of our wrappers, any other COM object as it is; null for a null pointer.
        /// </summary>
        public static object GetPureDotnetWrapperFor(IntPtr comObject, string comClassName)
        {
            if (comObject == IntPtr.Zero)
            {
                return null;
            }
            object managedObject = Marshal.GetObjectForIUnknown(comObject);
            var wrapper = managedObject as ComBaseWrapper;
            return wrapper != null ? wrapper.PureDotnetObject : managedObject;
        }

        public static void GetPureDotnetWrappersFor(IntPtr comObject1, string comClassName1, ref object pureObject1, IntPtr comObject2, string comClassName2, ref object pureObject2)
        {
            pureObject1 = GetPureDotnetWrapperFor(comObject1, comClassName1);
            pureObject2 = GetPureDotnetWrapperFor(comObject2, comClassName2);
        }
    }
}
