using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.DataObject
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSPersistentDataObject: a persistent data object handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("4DC3E6FB-1E9C-49C9-88A1-01D480A6D3F0")]
    public class CPMSPersistentDataObject : ComBaseWrapper, IPMSPersistentDataObject
    {
    }
}
