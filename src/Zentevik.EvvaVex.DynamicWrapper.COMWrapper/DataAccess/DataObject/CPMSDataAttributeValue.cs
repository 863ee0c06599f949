using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.DataObject
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSDataAttributeValue: a data attribute value handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("E9232251-89AB-40D4-8247-DF729EDC8B0A")]
    public class CPMSDataAttributeValue : ComBaseWrapper, IPMSDataAttributeValue
    {
    }
}
