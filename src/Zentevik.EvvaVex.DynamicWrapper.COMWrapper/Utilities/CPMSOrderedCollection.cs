using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Utilities
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSOrderedCollection: an ordered collection (an IList) handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("CA131AAD-8528-42CB-B851-49D5A13689B3")]
    public class CPMSOrderedCollection : ComBaseWrapper, IPMSOrderedCollection
    {
    }
}
