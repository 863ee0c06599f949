/*
 * Declares the COM interfaces for getting and creating data dictionaries. Out pointers come back
 * in the interface named by the preceding riid, the shape that returnPureAsRequestedCOMInterface
 * fills.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels
{
    /// <summary>
    /// The COM interface IPMSDataDictionary.
    /// </summary>
    [ComVisible(true)]
    [Guid("2BB8C801-0B97-46E7-9BD7-7599625A8F4D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataDictionary
    {
    }

    /// <summary>
    /// The COM interface IPMSGetDataDictionary.
    /// </summary>
    [ComVisible(true)]
    [Guid("B47D3BEB-AC48-4E0B-9897-3F14136A85E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSGetDataDictionary
    {
        void getDictionary(ref Guid riid, out IntPtr ppIDataDictionary);
        /// <summary>
        /// Returns three strings and takes no interface id.
        /// </summary>
        void getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality);
    }

    /// <summary>
    /// The COM interface IPMSDataDictionaryFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("19565700-6BCB-48AE-A4BC-84A563EFAD3B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataDictionaryFactory
    {
        void createDataDictionary(string directoryName, string fileName, ref Guid riid, out IntPtr ppIDataObjectDictionary);
        /// <summary>
        /// riid1 names the interface of the dictionary passed in to be extended. riid2 names the
        /// interface requested for the new dictionary.
        /// </summary>
        void createExtendedDataDictionary(string directoryName, string fileName, ref Guid riid1, IntPtr pIDataObjectDictionary, ref Guid riid2, out IntPtr ppIDataObjectDictionary);
    }
}
