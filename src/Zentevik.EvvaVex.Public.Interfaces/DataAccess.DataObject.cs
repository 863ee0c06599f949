namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    /// <summary>
    /// A data object.
    /// </summary>
    public interface IDataObject
    {
    }

    /// <summary>
    /// The read-only view of a data object.
    /// </summary>
    public interface IDataObjectReadAccess
    {
    }

    /// <summary>
    /// A data object that holds other data objects.
    /// </summary>
    public interface IHierarchicalDataObject
    {
    }

    /// <summary>
    /// A data object that is kept in a repository.
    /// </summary>
    public interface IPersistentDataObject
    {
    }

    /// <summary>
    /// An attribute of a data object.
    /// </summary>
    public interface IDataAttribute
    {
    }

    /// <summary>
    /// The value of a data attribute.
    /// </summary>
    public interface IDataAttributeValue
    {
    }

    public interface IDataAttributeFactory
    {
        IDataAttribute CreateDataAttribute(uint tag, int dorlelioRepresentation, int dicomRepresentation, string type);
    }

    public interface IDataAttributeValueFactory
    {
        IDataAttributeValue CreateDataAttributeValue(int dorlelioRepresentation, uint tag, string type);
    }

    public interface IDataObjectFactory
    {
        IDataObject CreateDataObject(string type);
    }
}
