/*
 * Declares IUnknown-based COM utility interfaces: a factory that creates an instance from a
 * locator string, an extractor that reads a sequential stream into a data object using a buffer of
 * unsigned ints, and an ordered collection that adds no methods beyond IUnknown.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities
{
    /// <summary>
    /// The COM interface IPMSComponentFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("9BDBF46C-AAAB-4A72-890A-DD139382537C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSComponentFactory
    {
        void CreateInstance(string ucl, ref Guid riid, out IntPtr ppICompFactory);
    }

    /// <summary>
    /// The COM interface IPMSDICOMTagExtractor.
    /// </summary>
    [ComVisible(true)]
    [Guid("DBBB327E-0549-4F1A-9A3B-295E0944E635")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDICOMTagExtractor
    {
        /// <summary>
        /// pBuffer takes its length from nrOfElements, which is parameter index 2.
        /// </summary>
        void extractFromDICOM(ref Guid riid1, IntPtr pIPMSSequentialStream, int nrOfElements, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] uint[] pBuffer, ref Guid riid2, out IntPtr ppIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSOrderedCollection.
    /// </summary>
    [ComVisible(true)]
    [Guid("05240CAD-F57C-4B7B-97C6-70BF15C82AF7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSOrderedCollection
    {
    }
}
