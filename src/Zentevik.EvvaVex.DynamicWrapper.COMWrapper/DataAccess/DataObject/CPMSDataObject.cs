using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.DataObject
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSDataObject: a data object and its read-only view handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("26A0B117-296E-455C-842A-A408B42A128F")]
    public class CPMSDataObject : ComBaseWrapper, IPMSDataObject, IPMSDataObjectReadAccess
    {
    }
}
