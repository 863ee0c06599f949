using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject
{
    /// <summary>
    /// The COM interface IPMSDataObject.
    /// </summary>
    [ComVisible(true)]
    [Guid("27380D78-85CA-429D-BC27-DEEB3CEC0B30")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObject
    {
    }

    /// <summary>
    /// The COM interface IPMSDataObjectReadAccess.
    /// </summary>
    [ComVisible(true)]
    [Guid("42C709DF-BE95-4AF0-B225-A25AD5A8690A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectReadAccess
    {
    }

    /// <summary>
    /// The COM interface IPMSHierarchicalDataObject.
    /// </summary>
    [ComVisible(true)]
    [Guid("7F768090-CD4A-4D49-A1AA-339E0A3922EA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSHierarchicalDataObject
    {
    }

    /// <summary>
    /// The COM interface IPMSPersistentDataObject.
    /// </summary>
    [ComVisible(true)]
    [Guid("0108CADF-084B-4D6F-95A3-59BD2BBBA4A6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPersistentDataObject
    {
    }

    /// <summary>
    /// The COM interface IPMSDataAttribute.
    /// </summary>
    [ComVisible(true)]
    [Guid("390E23FF-C27C-40A5-891D-FCA51F70C6E3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataAttribute
    {
    }

    /// <summary>
    /// The COM interface IPMSDataAttributeValue.
    /// </summary>
    [ComVisible(true)]
    [Guid("7B68E89C-DC7E-420C-81A5-6AD52AB91EFD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataAttributeValue
    {
    }

    /// <summary>
    /// The COM interface IPMSDataAttributeFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("DA081828-B2A2-4DBA-8362-8B241BD6E69C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataAttributeFactory
    {
        void createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute);
    }

    /// <summary>
    /// The COM interface IPMSDataAttributeValueFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("73866737-CC78-492F-A727-D108339BDF16")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataAttributeValueFactory
    {
        void createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue);
    }

    /// <summary>
    /// The COM interface IPMSDataObjectFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("FCEDEB41-94F0-413B-A737-E7D2A1173B61")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataObjectFactory
    {
        void createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject);
    }
}
