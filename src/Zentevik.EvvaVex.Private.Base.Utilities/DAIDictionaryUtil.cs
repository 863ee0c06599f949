using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Utilities.DataAccess
{
    public static class DAIDictionaryUtil
    {
        /// <summary>
        /// The data dictionary of the PIIM and DICOM attributes: the component that the settings name PIIMDICOMDictionary.
        /// </summary>
        public static IDataDictionary PIIMDICOMDictionary
        {
            get { return (IDataDictionary)Factory.CreateInstance("CLB:PIIMDICOMDictionary"); }
        }
    }
}
