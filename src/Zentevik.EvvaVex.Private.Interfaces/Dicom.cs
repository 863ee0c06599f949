/*
 * Declares contracts for DICOM handling. A converter is set up with a data dictionary and writes a
 * data object into a byte sink. An extractor builds a data object from a stream and a list of
 * tags. A transform returns a list.
 */
using System.Collections;
using System.IO;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom
{
    public enum PIIM2DICOMProcessingMode
    {
    }

    public interface IDICOMConverter
    {
        void Init(IDataDictionary dictionary);
        void Convert(IDataObject dataObject, IByteOutputStream outputStream);
    }

    public interface IDICOMTagExtractor
    {
        IDataObject ExtractFromDICOM(Stream dicomStream, uint[] tags);
    }

    public interface IPIIMToDICOMTransform
    {
        IList Transform(IDataObject dataObject, IDataObject presentationStateToApply, PIIM2DICOMProcessingMode processingMode);
    }
}
