/*
 * Declares contracts for reading data objects from, and writing them to, a System.IO.Stream. The
 * input and output interfaces each offer one method per object kind: persistent, hierarchical and
 * plain. The separate Ctl interfaces hold only settable configuration, such as the object factory
 * and dictionary for reading and the dictionary and formatting flags for writing. Two further
 * settings interfaces carry extra writing and streaming options.
 */
using System.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer
{
    public interface IDataObjectInputStream
    {
        IPersistentDataObject ReadPersistentDataObject(Stream stream);
        IHierarchicalDataObject ReadHierarchicalDataObject(Stream stream);
        IDataObject ReadDataObject(Stream stream);
    }

    public interface IDataObjectInputStreamCtl
    {
        IDataObjectFactory DataObjectFactory { get; set; }
        IDataDictionary Dictionary { get; set; }
    }

    public interface IDataObjectOutputStream
    {
        void WritePersistentDataObject(Stream stream, IPersistentDataObject dataObject);
        void WriteHierarchicalDataObject(Stream stream, IHierarchicalDataObject dataObject);
        void WriteDataObject(Stream stream, IDataObject dataObject);
    }

    public interface IDataObjectOutputStreamCtl
    {
        bool IsWritingDICOMRepresentation { get; set; }
        bool IsWritingAttributeNames { get; set; }
        bool IsUsingHexForBulk { get; set; }
        IDataDictionary Dictionary { get; set; }
    }

    public interface IDataObjectOutputStreamSettings
    {
        bool IsWritingRepresentation { get; set; }
        bool IsWritingTagNumber { get; set; }
    }

    public interface IStreamSettings
    {
        string LowestObjectType { get; set; }
        bool IsStreamingIBulkData { get; set; }
    }
}
