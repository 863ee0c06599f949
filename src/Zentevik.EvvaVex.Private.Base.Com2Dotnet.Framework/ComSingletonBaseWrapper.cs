namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// Base of the COM wrappers marked [CPMSSingletonProxy]: every COM activation of such a class yields its one instance.
    /// </summary>
    public class ComSingletonBaseWrapper : ComBaseWrapper
    {
    }
}
