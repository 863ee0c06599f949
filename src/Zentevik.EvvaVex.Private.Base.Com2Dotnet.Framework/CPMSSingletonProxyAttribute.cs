using System;
using System.Collections.Generic;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// Marks a ComSingletonBaseWrapper class of which the framework's COM activation creates one instance only,
    /// and hands that instance to every later activation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CPMSSingletonProxyAttribute : Attribute
    {
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        internal static object GetInstance(Type type, Func<object> create)
        {
            lock (instances)
            {
                object instance;
                if (!instances.TryGetValue(type, out instance))
                {
                    instance = create();
                    instances[type] = instance;
                }
                return instance;
            }
        }
    }
}
