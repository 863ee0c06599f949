/*
 * Declares the COM interfaces for sequential streams and for reading and writing data objects
 * through them, plus the control and settings interfaces that configure those streams. Read and
 * write methods take the stream first, with riid1 naming its interface, then the data object, with
 * riid2. The control interfaces get and set the dictionary and factory in use, and flags travel as
 * int values in both directions.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer
{
    /// <summary>
    /// The COM interface IPMSSequentialStream.
    /// </summary>
    [ComVisible(true)]
    [Guid("659B1F53-5963-495E-8CAA-A75E7EBB003B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSSequentialStream
    {
    }

    /// <summary>
    /// The COM interface IPMSDataObjectInputStream.
    /// </summary>
    [ComVisible(true)]
    [Guid("4414E08D-EB1F-4A40-BE41-EA87A2044560")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectInputStream
    {
        /// <summary>
        /// Reading returns the object as the interface riid2 names. The three methods differ only
        /// in the kind of object read.
        /// </summary>
        void readPersistentDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, out IntPtr ppIPersistentDataObject);
        void readHierarchicalDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, out IntPtr ppIHierarchicalDataObject);
        void readDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, out IntPtr ppIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSDataObjectInputStreamCtl.
    /// </summary>
    [ComVisible(true)]
    [Guid("C16ABD49-814F-491F-A396-15DE1B2D47F4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectInputStreamCtl
    {
        /// <summary>
        /// Each getter pairs with a setter that takes the same riid and pointer kind.
        /// </summary>
        void getDataObjectFactory(ref Guid riid, out IntPtr ppIDataObjectFactory);
        void setDataObjectFactory(ref Guid riid, IntPtr pIDataObjectFactory);
        void getDictionary(ref Guid riid, out IntPtr ppIDataDictionary);
        void setDictionary(ref Guid riid, IntPtr pIDataDictionary);
    }

    /// <summary>
    /// The COM interface IPMSDataObjectOutputStream.
    /// </summary>
    [ComVisible(true)]
    [Guid("D39BC1F9-58D4-4430-A2F6-47436E5243E8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectOutputStream
    {
        /// <summary>
        /// Writing takes both pointers as input, so riid2 here describes the object passed in
        /// rather than one requested.
        /// </summary>
        void writePersistentDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIPersistentDataObject);
        void writeHierarchicalDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIHierarchicalDataObject);
        void writeDataObject(ref Guid riid1, IntPtr pIPMSSequentialStream, ref Guid riid2, IntPtr pIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSDataObjectOutputStreamCtl.
    /// </summary>
    [ComVisible(true)]
    [Guid("A1471411-A4A5-4BF5-81BC-96D22E1F7EE2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectOutputStreamCtl
    {
        /// <summary>
        /// Getters report flags through out int; the matching setters below take plain int values.
        /// </summary>
        void isWritingDICOMRepresentation(out int pIsWritingDICOMRepresentation);
        void isWritingAttributeNames(out int pIsWritingAttributeNames);
        void isUsingHexForBulk(out int pIsUsingHex);
        void getDictionary(ref Guid riid, out IntPtr ppIDataDictionary);
        void writeDICOMRepresentation(int useDICOMRepresentation);
        void writeAttributeNames(int useAttributeNames);
        void useHexForBulk(int useHex);
        void setDictionary(ref Guid riid, IntPtr pIDataDictionary);
    }

    /// <summary>
    /// The COM interface IPMSDataObjectOutputStreamSettings.
    /// </summary>
    [ComVisible(true)]
    [Guid("08B2C637-94B7-4080-B2F5-1B0E6ABCD947")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectOutputStreamSettings
    {
        /// <summary>
        /// Same get/set pattern as IPMSDataObjectOutputStreamCtl, for two further output flags.
        /// </summary>
        void isWritingDORLELIORepresentation(out int pIsWritingDORLELIORepresentation);
        void setWriteDORLELIORepresentation(int writePMSrepresentation);
        void isWritingTagNumber(out int pIsWritingTagNumber);
        void setWriteTagNumber(int writeTagNumber);
    }

    /// <summary>
    /// The COM interface IPMSStreamSettings.
    /// </summary>
    [ComVisible(true)]
    [Guid("4AA570F5-3A9A-4282-95CC-959E51A32168")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSStreamSettings
    {
        /// <summary>
        /// The lowest object type is a string, set and read back through this pair.
        /// </summary>
        void getLowestObjectType(out string pLowestObjectType);
        void setLowestObjectType(string objectType);
        /// <summary>
        /// Bulk-data streaming is an int flag with the same get/set pattern.
        /// </summary>
        void isStreamingIPMSBulkData(out int pIsStreamingIPMSBulkData);
        void setStreamIPMSBulkData(int streamBulk);
    }
}
