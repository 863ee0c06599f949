using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.DataObject
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSDataAttribute: a data attribute handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("F0B7627F-8AE8-4CD9-9B43-E6CB15FB91E0")]
    public class CPMSDataAttribute : ComBaseWrapper, IPMSDataAttribute
    {
    }
}
