using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Queue
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSJob: a job handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("7C7D62E7-973A-4268-ABDF-00E8CDEDE220")]
    public class CPMSJob : ComBaseWrapper, IPMSJob
    {
    }
}
