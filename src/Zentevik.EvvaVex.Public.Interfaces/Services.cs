/*
 * Declares small service contracts across four namespaces, mostly exchanging IDataObject values:
 * generic get and set data control, component configuration and lifecycle control, an object
 * broker returning an untyped object described by a data object, and an event for field service
 * state changes.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Services
{
    public interface IDataControl
    {
        IDataObject GetData(IDataObject dataTypeInfo);
        void SetData(IDataObject dataTypeInfo, IDataObject dataValue);
    }
}

namespace Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl
{
    public interface IComponentConfig
    {
        string Name { get; }
        ulong Version { get; }
        IDataObject GetDetails(IDataObject details);
    }

    public interface IComponentControl
    {
        /// <summary>
        /// Returns the state as a plain int, while each lifecycle method below takes and returns a
        /// data object.
        /// </summary>
        int GetComponentState();
        IDataObject Activate(IDataObject dataSet);
        IDataObject Deactivate(IDataObject dataSet);
        IDataObject Initialize(IDataObject dataSet);
        IDataObject Shutdown(IDataObject dataSet);
    }
}

namespace Zentevik.EvvaVex.Public.Interfaces.Services.ObjectBroker
{
    public interface IObjectBroker
    {
        object GetObject(IDataObject dataObjectInfo);
    }
}

namespace Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement
{
    /// <summary>
    /// Reports the new field service state, described by a data object.
    /// </summary>
    public delegate void FieldServiceStateChangedEventHandler(IDataObject state);

    public interface IFieldServiceStateChangedEvent
    {
        event FieldServiceStateChangedEventHandler FieldServiceStateChanged;
    }
}
