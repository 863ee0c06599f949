/*
 * Declares two COM conversion interfaces and the processing-mode enum that one of them takes.
 * Every pointer argument is preceded by a Guid naming its interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Convert
{
    [ComVisible(true)]
    public enum PMSPIIM2DICOMProcessingMode
    {
    }

    /// <summary>
    /// The COM interface IPMSDICOMConverter.
    /// </summary>
    [ComVisible(true)]
    [Guid("90035C4B-DAE2-4278-827F-4625F9438476")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDICOMConverter
    {
        void convert(ref Guid riid1, IntPtr pIDataObject, ref Guid riid2, IntPtr pIPMSSequentialStream);
    }

    /// <summary>
    /// The COM interface IPMSPIIMToDICOMTransform.
    /// </summary>
    [ComVisible(true)]
    [Guid("2FDC1B1A-5FF3-4FB4-B8C2-4078E2770148")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPIIMToDICOMTransform
    {
        /// <summary>
        /// riid1 and riid2 describe the two input pointers. riid3 names the interface requested for
        /// the returned ordered collection.
        /// </summary>
        void transform(ref Guid riid1, IntPtr pDataObject, ref Guid riid2, IntPtr pPresentationStateToApply, PMSPIIM2DICOMProcessingMode processingMode, ref Guid riid3, out IntPtr ppIOrderedCollection);
    }
}
