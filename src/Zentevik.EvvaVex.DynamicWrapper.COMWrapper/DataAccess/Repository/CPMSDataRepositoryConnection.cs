using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Repository
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSDataRepositoryConnection: a connection to a repository, source or sink handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("394CF2F9-D226-4EAD-BF5F-F1A95BC88D91")]
    public class CPMSDataRepositoryConnection : ComBaseWrapper, IPMSDataRepositoryConnection
    {
    }
}
