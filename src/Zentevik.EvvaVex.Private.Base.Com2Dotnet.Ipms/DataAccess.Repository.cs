/*
 * Declares the COM interfaces for data repositories, sources and sinks, their factories, and two
 * query interfaces. The three factories take an ident string and return the created object in the
 * interface named by riid. Repository, source and sink each have an init that takes a data object
 * and a connect call that returns a connection. Input pointers can be checked against their riid
 * with CheckGUIDAndThrowException, and outputs match the shape of
 * returnPureAsRequestedCOMInterface.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository
{
    /// <summary>
    /// The COM interface IPMSDataRepositoryConnection.
    /// </summary>
    [ComVisible(true)]
    [Guid("C7FB8A46-95CE-43FC-894C-B9E253213BBE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataRepositoryConnection
    {
    }

    /// <summary>
    /// The COM interface IPMSDataRepository.
    /// </summary>
    [ComVisible(true)]
    [Guid("AF6039FF-DAFA-415A-A738-16AE5CD7E15F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataRepository
    {
        /// <summary>
        /// The connection comes back as the interface riid names, and the COM caller owns the
        /// returned reference.
        /// </summary>
        void connectToRepository(ref Guid riid, out IntPtr ppIDataRepositoryConnection);
        /// <summary>
        /// riid names the interface of pIDataObject.
        /// </summary>
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSDataSource.
    /// </summary>
    [ComVisible(true)]
    [Guid("F6143E3C-F1FC-40F0-9336-8BB2A82D7A45")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataSource
    {
        /// <summary>
        /// Same shape as IPMSDataRepository, with the connection returned in
        /// ppIDataSourceConnection.
        /// </summary>
        void connectToSource(ref Guid riid, out IntPtr ppIDataSourceConnection);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSDataSink.
    /// </summary>
    [ComVisible(true)]
    [Guid("0DC75F08-F06D-4CFD-8A0C-ABD67EB45962")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataSink
    {
        /// <summary>
        /// Same shape again, for sinks.
        /// </summary>
        void connectToSink(ref Guid riid, out IntPtr ppIDataSinkConnection);
        void init(ref Guid riid, IntPtr pIDataObject);
    }

    /// <summary>
    /// The COM interface IPMSGetVolumeLabel.
    /// </summary>
    [ComVisible(true)]
    [Guid("01B76098-39C1-4825-8B53-196E1F7F1F9B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSGetVolumeLabel
    {
        /// <summary>
        /// The label is a string out parameter, so no interface id is needed.
        /// </summary>
        void getVolumeLabel(out string bstrVolLabel);
    }

    /// <summary>
    /// The COM interface IPMSVerifyUsability.
    /// </summary>
    [ComVisible(true)]
    [Guid("D0B3062D-BDA0-4D26-AE87-C9266294CFBF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSVerifyUsability
    {
        /// <summary>
        /// Three out values: two ints and a status text.
        /// </summary>
        void verifyUsability(out int pUsableResult, out int pStatusCode, out string pStatusText);
    }

    /// <summary>
    /// The COM interface IPMSDataRepositoryFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("7A274E1A-7DEA-4D20-AAEB-969C8E7C5620")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataRepositoryFactory
    {
        /// <summary>
        /// ident is a plain string, and riid chooses the interface of the created repository.
        /// </summary>
        void createDataRepository(string ident, ref Guid riid, out IntPtr ppIDataRepository);
    }

    /// <summary>
    /// The COM interface IPMSDataSinkFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("C731E6C1-015A-4B38-A7C9-2D05983543C1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataSinkFactory
    {
        void createDataSink(string ident, ref Guid riid, out IntPtr ppIDataSink);
    }

    /// <summary>
    /// The COM interface IPMSDataSourceFactory.
    /// </summary>
    [ComVisible(true)]
    [Guid("BE1A2F4E-F087-4E51-BB51-7553EC6BA6C1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSDataSourceFactory
    {
        void createDataSource(string ident, ref Guid riid, out IntPtr ppIDataSource);
    }
}
