using Microsoft.Win32;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// Writes the registry keys of a COM class beyond those of regasm: the component category it implements.
    /// </summary>
    public static class CustomRegistration
    {
        public static void ComRegisterFunction(bool register, string clsid, string catid, string description)
        {
            string implementedCategory = @"CLSID\" + clsid + @"\Implemented Categories\" + catid;
            if (register)
            {
                using (RegistryKey category = Registry.ClassesRoot.CreateSubKey(@"Component Categories\" + catid))
                {
                    category.SetValue("409", description);
                }
                Registry.ClassesRoot.CreateSubKey(implementedCategory).Close();
            }
            else
            {
                Registry.ClassesRoot.DeleteSubKeyTree(implementedCategory, false);
            }
        }
    }
}
