namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>
    /// Base of the COM wrappers: keeps the pure .NET object whose interfaces a wrapper exposes to COM.
    /// </summary>
    public class ComBaseWrapper
    {
        protected object pureInnerObject;

        /// <summary>
        /// The pure .NET object, handed in by .NET code or created by the wrapper under COM activation.
        /// </summary>
        public object PureDotnetObject
        {
            get { return pureInnerObject; }
            set { pureInnerObject = value; }
        }

        public object PureInnerObject
        {
            get { return pureInnerObject; }
        }
    }
}
