using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Streamer
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSSequentialStream: a stream (a Stream, IByteInputStream or IByteOutputStream) handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("3EA3F4CC-6333-4201-B09E-8B1000470B56")]
    public class CPMSSequentialStream : ComBaseWrapper, IPMSSequentialStream
    {
    }
}
