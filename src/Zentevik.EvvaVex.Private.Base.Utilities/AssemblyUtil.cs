using System;
using System.IO;
using System.Reflection;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Brokering
{
    public static class AssemblyUtil
    {
        /// <summary>
        /// The type of this full name from the loaded assemblies, else from the assembly beside the application
        /// named after the longest namespace prefix of the name; null where there is none.
        /// </summary>
        public static Type GetType(string fullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            for (string name = fullName; name.LastIndexOf('.') > 0; )
            {
                name = name.Substring(0, name.LastIndexOf('.'));
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll");
                if (File.Exists(path))
                {
                    return Assembly.LoadFrom(path).GetType(fullName);
                }
            }
            return null;
        }
    }
}
