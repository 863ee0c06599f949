using Microsoft.Win32;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Config
{
    /// <summary>
    /// The product's settings, under HKEY_LOCAL_MACHINE\SOFTWARE\DORLELIO\MIP.
    /// </summary>
    public static class ConfigRepositoryInitParameters
    {
        /// <summary>
        /// The class id or ProgID of the COM logging repository: value LoggingCLSID of the key ConfigRepository; null where it is missing.
        /// </summary>
        public static string LoggingCLSID
        {
            get
            {
                using (RegistryKey settings = OpenSettings("ConfigRepository"))
                {
                    return settings == null ? null : settings.GetValue("LoggingCLSID") as string;
                }
            }
        }

        /// <summary>
        /// The settings key of that name, null where it is missing.
        /// </summary>
        internal static RegistryKey OpenSettings(string name)
        {
            return Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DORLELIO\MIP\" + name);
        }
    }
}
