using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Zentevik.EvvaVex.Private.Base.Utilities.Config;

namespace Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping
{
    public static class BootStrap
    {
        private static Dictionary<string, string> components;

        /// <summary>
        /// The type names of the .NET components by the names that "CLB:" locators give them.
        /// </summary>
        internal static IDictionary<string, string> Components
        {
            get { return components; }
        }

        /// <summary>
        /// Reads, once, the components that Factory creates from "CLB:" locators: the values of the settings
        /// key Components, a type's full name under each component name. False where the settings hold no such key.
        /// </summary>
        public static bool Init()
        {
            lock (typeof(BootStrap))
            {
                if (components == null)
                {
                    using (RegistryKey settings = ConfigRepositoryInitParameters.OpenSettings("Components"))
                    {
                        if (settings == null)
                        {
                            return false;
                        }
                        components = settings.GetValueNames().ToDictionary(name => name, name => (string)settings.GetValue(name), StringComparer.OrdinalIgnoreCase);
                    }
                }
                return true;
            }
        }
    }
}
