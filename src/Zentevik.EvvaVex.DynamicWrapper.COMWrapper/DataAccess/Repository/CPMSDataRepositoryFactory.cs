/*
 * Exposes a .NET data repository factory to COM clients through three COM factory interfaces, each
 * of which forwards an identifier to the matching .NET factory interface on the wrapped inner
 * object. Every call takes the same path: optional entry logging, a cast of the inner object, the
 * .NET create call, then handing the result back as the interface pointer the caller asked for by
 * riid. Exceptions are converted by ComUtils.ParseException, logged on exit and rethrown only
 * after the finally block. The constructor creates the inner factory only under external COM
 * activation, and two static hooks register or unregister the class.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;


namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.Repository
{
    /// <summary>
    /// Wrapper to expose the DataRepositoryFactory object to COM clients
    /// </summary>
    [
    ProgId("CPMSDataRepositoryFactory.EVM"),
    ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    Guid("0BC52604-8225-11D3-8CAC-00C04F9DE824")
    ]
    public class CPMSDataRepositoryFactory : ComBaseWrapper, IPMSDataRepositoryFactory, IPMSDataSinkFactory, IPMSDataSourceFactory
    {

        // convenience references
        private IDataRepositoryFactory IDataRepositoryFactoryRef { get { return (pureInnerObject as IDataRepositoryFactory); } }

        #region Implementation of Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataRepositoryFactory

        /// <summary>
        /// Creates a repository for ident and returns it through ppIDataRepository as the COM
        /// interface named by riid. Failures reach the caller as the exception produced by
        /// ComUtils.ParseException.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataRepositoryFactory.createDataRepository(string ident, ref Guid riid, out IntPtr ppIDataRepository)
        {
            // Set first so the caller gets a null pointer whenever the method ends in an
            // exception.
            ppIDataRepository = IntPtr.Zero;
            // Holds a caught failure so the finally block can log it before it is rethrown below.
            Exception parsedException = null;
            // Read once per call under the interface name, so the entry and exit logs are either
            // both written or both skipped.
            bool eMLogging = ComUtils.EntryExitLogging("IPMSDataRepositoryFactory");
            try
            {
                if (eMLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataRepositoryFactory.createDataRepository");

                object ret = null;
                // The property recasts the inner object on each access. If the object does not
                // implement IDataRepositoryFactory, the FailException below is caught and handled
                // like any other error.
                if (IDataRepositoryFactoryRef != null)
                    ret = IDataRepositoryFactoryRef.CreateDataRepository(ident);
                else
                    throw new FailException(String.Concat(pureInnerObject.GetType().FullName, " does not support interfaces IDataRepositoryFactoryRef or IPMSDataRepositoryFactoryRef"));

                // Converts the .NET result into the pointer for riid and writes it into the out
                // parameter.
                ComUtils.returnPureAsRequestedCOMInterface(ret, riid, ref ppIDataRepository);

            }
            catch (Exception ex)
            {
                // Every exception, including the FailException above, is turned into the form the
                // COM caller receives.
                parsedException = ComUtils.ParseException(ex);
            }
            finally
            {
                // Runs on success and failure alike, passing either the parsed exception or null
                // to the exit log.
                if (eMLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataRepositoryFactory.createDataRepository", parsedException);
            }
            // Rethrown after the finally block, so the exit log always runs first and a successful
            // call throws nothing.
            if (parsedException != null)
                throw parsedException;
        }

        #endregion

        // convenience references
        private IDataSinkFactory IDataSinkFactoryRef { get { return (pureInnerObject as IDataSinkFactory); } }

        #region Implementation of Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSinkFactory

        /// <summary>
        /// Follows the same flow as createDataRepository, but goes through IDataSinkFactory on the
        /// inner object and returns the sink through ppIDataSink.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSinkFactory.createDataSink(string ident, ref Guid riid, out IntPtr ppIDataSink)
        {
            ppIDataSink = IntPtr.Zero;
            Exception parsedException = null;
            bool eMLogging = ComUtils.EntryExitLogging("IPMSDataSinkFactory");
            try
            {
                if (eMLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSinkFactory.createDataSink");

                object ret = null;
                if (IDataSinkFactoryRef != null)
                    ret = IDataSinkFactoryRef.CreateDataSink(ident);
                else
                    throw new FailException(String.Concat(pureInnerObject.GetType().FullName, " does not support interfaces IDataSinkFactoryRef or IPMSDataSinkFactoryRef"));

                ComUtils.returnPureAsRequestedCOMInterface(ret, riid, ref ppIDataSink);

            }
            catch (Exception ex)
            {
                parsedException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (eMLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSinkFactory.createDataSink", parsedException);
            }
            if (parsedException != null)
                throw parsedException;
        }

        #endregion

        // convenience references
        private IDataSourceFactory IDataSourceFactoryRef { get { return (pureInnerObject as IDataSourceFactory); } }

        #region Implementation of Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSourceFactory

        /// <summary>
        /// Forwards ident to IDataSourceFactory on the inner object and returns the source through
        /// ppIDataSource, with the same logging and exception handling as the other factory
        /// methods.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository.IPMSDataSourceFactory.createDataSource(string ident, ref Guid riid, out IntPtr ppIDataSource)
        {
            ppIDataSource = IntPtr.Zero;
            Exception parsedException = null;
            bool eMLogging = ComUtils.EntryExitLogging("IPMSDataSourceFactory");
            try
            {
                if (eMLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataSourceFactory.createDataSource");

                object ret = null;
                if (IDataSourceFactoryRef != null)
                    ret = IDataSourceFactoryRef.CreateDataSource(ident);
                ComUtils.returnPureAsRequestedCOMInterface(ret, riid, ref ppIDataSource);

            }
            catch (Exception ex)
            {
                parsedException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (eMLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataSourceFactory.createDataSource", parsedException);
            }
            if (parsedException != null)
                throw parsedException;
        }

        #endregion

        /// <summary>
        /// Has a public parameterless constructor so COM can create the class from its ProgId or
        /// Guid.
        /// </summary>
        public CPMSDataRepositoryFactory()
            : base()
        {
            try
            {
                // The broker creates the inner factory only when COM itself activated this object.
                // Otherwise the inner object stays as the base constructor left it.
                if (ComUtils.callContextIsExternalCOMActivation())
                    this.PureDotnetObject = (IDataRepositoryFactory)Factory.CreateInstance("CLB:DataRepositoryFactory");
            }
            catch (Exception e)
            {
                // Logs any construction failure and rethrows the exception that LogUnexpectedError
                // returns, so activation fails rather than yielding a wrapper without an inner
                // factory.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }

        #region Registration functions

        /// <summary>
        /// Runs at COM registration. The first GUID matches this class's Guid attribute, and it is
        /// passed together with a second GUID and a description.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(true, "{0BC52604-8225-11D3-8CAC-00C04F9DE824}", "{4C6E9CA2-B3A5-11d3-8CCF-00C04F9DE824}", "ACP utilities application");
        }

        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            // Makes the same call with false, which removes the registration made by
            // COMRegisterFunction.
            CustomRegistration.ComRegisterFunction(false, "{0BC52604-8225-11D3-8CAC-00C04F9DE824}", "{4C6E9CA2-B3A5-11d3-8CCF-00C04F9DE824}", "ACP utilities application");
        }
        #endregion
    }
}
