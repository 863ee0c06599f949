/*
 * Declares the contracts for information-model dictionaries: an empty dictionary type, a read-only
 * view exposing a dictionary with three string identifiers, and a factory that builds dictionaries
 * from a directory and file name.
 */
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels
{
    /// <summary>
    /// The dictionary of the attributes of an information model.
    /// </summary>
    public interface IDataDictionary
    {
    }

    public interface IGetDataDictionary
    {
        string DataDictionaryIdVersion { get; }
        string DataDictionaryIdIssuer { get; }
        string DataDictionaryIdModality { get; }
        IDataDictionary Dictionary { get; }
    }

    public interface IDataDictionaryFactory
    {
        IDataDictionary CreateDataDictionary(string directoryName, string fileName);
        /// <summary>
        /// Unlike CreateDataDictionary, also takes an existing dictionary, so its result can depend
        /// on one obtained earlier.
        /// </summary>
        IDataDictionary CreateExtendedDataDictionary(IDataDictionary dataDictionary, string directoryName, string fileName);
    }
}
