using System;
using System.IO;
using Microsoft.Win32;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declared here so the compiler accepts ModuleInitializer on frameworks that lack it; the
    /// compiler matches it by full name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Zentevik.EvvaVex.Com2Dotnet.Tests
{
    internal static class TestRegistry
    {
        // Mono keeps its registry in files: the tests point it at a fresh folder of their own before any registry access.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseOwnRegistry()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
            if (Directory.Exists(folder))
            {
                // Wiping the folder keeps keys written by an earlier run from leaking into this
                // one.
                Directory.Delete(folder, true);
            }
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
            // The components that "CLB:" locators name (BootStrap reads them once).
            using (RegistryKey components = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DORLELIO\MIP\Components"))
            {
                components.SetValue("PIIMDICOMDictionary", typeof(DataDictionary).FullName);
            }
        }
    }
}
