using System;
using System.Reflection;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping;
using Zentevik.EvvaVex.Private.Interfaces.Utilities;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Brokering
{
    /// <summary>
    /// Creates components by their locators: "CLB:name" is the .NET component that the settings name so,
    /// any other locator the class id or ProgID of a COM class.
    /// </summary>
    public class Factory : IFactory
    {
        private const string DotnetComponentPrefix = "CLB:";

        public static object CreateInstance(string ucl)
        {
            if (!ucl.StartsWith(DotnetComponentPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return ComUtils.ActivateComClass(ucl);
            }
            string name = ucl.Substring(DotnetComponentPrefix.Length);
            string typeName;
            if (!BootStrap.Init() || !BootStrap.Components.TryGetValue(name, out typeName))
            {
                throw new ArgumentException("The settings name no component " + name);
            }
            Type type = AssemblyUtil.GetType(typeName);
            if (type == null)
            {
                throw new ArgumentException("The type " + typeName + " of component " + name + " is not found");
            }
            // A singleton component hands out its one instance.
            PropertyInfo instanceProperty = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public);
            return instanceProperty != null ? instanceProperty.GetValue(null, null) : Activator.CreateInstance(type);
        }

        object IFactory.CreateInstance(string ucl)
        {
            return CreateInstance(ucl);
        }
    }
}
