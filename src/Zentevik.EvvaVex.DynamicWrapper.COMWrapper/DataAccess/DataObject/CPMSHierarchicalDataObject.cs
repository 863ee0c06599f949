using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.DataObject
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSHierarchicalDataObject: a hierarchical data object handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("294558ED-1351-47BA-8B7F-FC17E3B0626F")]
    public class CPMSHierarchicalDataObject : ComBaseWrapper, IPMSHierarchicalDataObject
    {
    }
}
