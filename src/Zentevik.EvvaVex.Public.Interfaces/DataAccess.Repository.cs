/*
 * Declares connection, initialisation and factory contracts for three kinds of data endpoint:
 * repositories, sources and sinks. Each endpoint type pairs an Init taking a data object with a
 * connect method returning the shared, empty connection type, and each has a factory keyed by a
 * string ident. Two small interfaces expose a volume label and a usability check.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository
{
    /// <summary>
    /// A connection to a repository, a source or a sink.
    /// </summary>
    public interface IDataRepositoryConnection
    {
    }

    public interface IDataRepository
    {
        IDataRepositoryConnection ConnectToRepository();
        void Init(IDataObject initializationData);
    }

    public interface IDataSource
    {
        IDataRepositoryConnection ConnectToSource();
        void Init(IDataObject initializationData);
    }

    public interface IDataSink
    {
        IDataRepositoryConnection ConnectToSink();
        void Init(IDataObject initializationData);
    }

    public interface IGetVolumeLabel
    {
        string VolumeLabel { get; }
    }

    public interface IVerifyUsability
    {
        /// <summary>
        /// Reports its result three ways: the boolean return, plus a numeric status code and text
        /// through out parameters, which a caller must supply even if it only needs the boolean.
        /// </summary>
        bool VerifyUsability(out uint statusCode, out string statusText);
    }

    public interface IDataRepositoryFactory
    {
        IDataRepository CreateDataRepository(string ident);
    }

    public interface IDataSinkFactory
    {
        IDataSink CreateDataSink(string ident);
    }

    public interface IDataSourceFactory
    {
        IDataSource CreateDataSource(string ident);
    }
}
