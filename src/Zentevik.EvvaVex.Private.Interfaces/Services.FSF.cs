/*
 * Declares managed field service interfaces with the same methods as the Ipms COM ones, but with
 * IDataObject values in place of riid and raw pointer pairs. IsCommandAllowed returns its answer
 * directly, and proxy status arrives through a .NET event.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Interfaces.Services.FSF
{
    public interface IFSSystemStateMachine
    {
        void ManageFieldServiceCommand(IDataObject fieldServiceCommand);
        IDataObject IsCommandAllowed(IDataObject fieldServiceCommand);
    }

    public interface IParameterFunctionProxy
    {
        void Init(string psiName, string fscName, string psName, string sessionId);
        void LoadFromService(int eRole);
        void StoreToService(int eRole);
        void LoadFromFile(string rsFileName);
        void StoreToFile(string rsFileName);
        void ValidateInService();
        void Continue();
        void Cancel();
        /// <summary>
        /// This is a plain method; the interface does not derive from IDisposable.
        /// </summary>
        void Dispose();
    }

    /// <summary>
    /// Reports the new status of a parameter function proxy, described by a data object.
    /// </summary>
    public delegate void ParameterFunctionProxyEventHandler(IDataObject status);

    public interface IParameterFunctionProxyEvents
    {
        event ParameterFunctionProxyEventHandler ParameterFunctionProxyStatusChangedEvent;
    }
}
