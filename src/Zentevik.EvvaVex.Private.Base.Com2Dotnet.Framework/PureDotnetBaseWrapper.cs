namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// Base of the wrappers the other way round: a COM object, activated from its class identifier,
    /// that .NET code sees through pure interfaces.
    /// </summary>
    public class PureDotnetBaseWrapper
    {
        protected object comExternObject;

        /// <summary>
        /// Activates the COM class with this class id or ProgID and keeps it as the decorated COM object.
        /// </summary>
        protected void SetDecoratedClassIdentifier(string classIdentifier)
        {
            comExternObject = ComUtils.ActivateComClass(classIdentifier);
        }
    }
}
