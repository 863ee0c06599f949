/*
 * Exposes a .NET print preview processor to COM clients. initialize hands the processor the
 * available width and height plus a data object, getNumberOfPages reports the page count, and
 * renderPage returns one page as the COM interface the caller names. Each method forwards to
 * IPrintPreviewProcessor on the wrapped inner object. Each one logs entry and exit when logging is
 * enabled, converts exceptions with ComUtils.ParseException and rethrows them only after the exit
 * log. The constructor looks up the processor type by name and instantiates it only under external
 * COM activation.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Viewing.Print.Document.Renderer
{
    /// <summary>
    /// Wrapper to expose the PreviewProcessor object to COM clients
    /// </summary>
    [
    ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    Guid("727BF83A-08CE-4cf8-9E5D-4D32E8EB2D4B"),
    ProgId("CPMSPrintPreviewProcessor.EVM")
    ]
    public class CPMSPrintPreviewProcessor : ComBaseWrapper, IPMSPrintPreviewProcessor
    {
        // convenience references
        private IPrintPreviewProcessor IPrintPreviewProcessorRef { get { return (pureInnerObject as IPrintPreviewProcessor); } }

        #region Implementation of Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process.IPMSPrintPreviewProcessor

        /// <summary>
        /// Renders page pageNumber on the inner processor and returns the result through
        /// ppDataObject as the interface named by riid. If the inner object lacks
        /// IPrintPreviewProcessor, a FailException is raised and reported like any other error.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process.IPMSPrintPreviewProcessor.renderPage(int pageNumber, ref Guid riid, out IntPtr ppDataObject)
        {
            // Stays null until the rendered page has been converted, so any failure leaves the
            // caller with a null pointer.
            ppDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool eMLogging = ComUtils.EntryExitLogging("IPMSPrintPreviewProcessor");			// Using optimized EntryExit logging
            try
            {
                if (eMLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPrintPreviewProcessor.renderPage");

                object renderPageRet = null;
                // pageNumber is passed on unchanged, with no check in this wrapper.
                if (IPrintPreviewProcessorRef != null)
                    renderPageRet = IPrintPreviewProcessorRef.RenderPage(pageNumber);
                else
                    throw new FailException(String.Concat(pureInnerObject.GetType().FullName, " does not support interfaces IPrintPreviewProcessorRef or IPMSPrintPreviewProcessorRef"));

                // Writes the rendered page into the out parameter as the interface requested by
                // riid.
                ComUtils.returnPureAsRequestedCOMInterface(renderPageRet, riid, ref ppDataObject);

            }
            catch (Exception ex)
            {
                // The caught exception becomes the one the COM caller receives.
                parsedException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (eMLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.renderPage", parsedException);
            }
            if (parsedException != null)
                throw parsedException;
        }

        /// <summary>
        /// Reads NumberOfPages from the inner processor into the out parameter.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process.IPMSPrintPreviewProcessor.getNumberOfPages(out int pNumberOfPages)
        {
            // Zero is what the caller sees if reading the property fails.
            pNumberOfPages = 0;
            Exception parsedException = null;
            bool eMLogging = ComUtils.EntryExitLogging("IPMSPrintPreviewProcessor");		// Using optimized EntryExit logging
            try
            {
                if (eMLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPrintPreviewProcessor.getNumberOfPages");
                if (IPrintPreviewProcessorRef != null)
                    pNumberOfPages = IPrintPreviewProcessorRef.NumberOfPages;
                else
                    throw new FailException(string.Concat(pureInnerObject.GetType().FullName, " does not support interfaces IPrintPreviewProcessorRef or IPMSPrintPreviewProcessorRef"));
            }
            catch (Exception ex)
            {
                parsedException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (eMLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.getNumberOfPages", parsedException);
            }
            // Rethrown only after the exit log has recorded it.
            if (parsedException != null)
                throw parsedException;
        }

        /// <summary>
        /// Unlike the other methods, this one takes a COM data object in and returns nothing, and
        /// riid describes that incoming pointer.
        /// </summary>
        void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process.IPMSPrintPreviewProcessor.initialize(int availableWidth, int availableHeight, ref Guid riid, IntPtr dataObject)
        {
            Exception parsedException = null;
            bool eMLogging = ComUtils.EntryExitLogging("IPMSPrintPreviewProcessor");			// Using optimized EntryExit logging
            try
            {
                if (eMLogging)
                    ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPrintPreviewProcessor.initialize");

                // Compares riid with the IPMSDataObject GUID before the pointer is unwrapped. Any
                // exception from the check is logged and rethrown like the others.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);

                // Turns the raw COM pointer into its .NET wrapper object, using the wrapper class
                // name CPMSDataObject.
                object pureDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(dataObject, "CPMSDataObject");

                // If the wrapper does not implement IDataObject, the as cast hands Initialize a
                // null data object instead of throwing.
                if (IPrintPreviewProcessorRef != null)
                    IPrintPreviewProcessorRef.Initialize(availableWidth, availableHeight, pureDataObject as IDataObject);
                else
                    throw new FailException(string.Concat(pureInnerObject.GetType().FullName, " does not support interfaces IPrintPreviewProcessorRef or IPMSPrintPreviewProcessorRef"));
            }
            catch (Exception ex)
            {
                parsedException = ComUtils.ParseException(ex);
            }
            finally 
            {
                if (eMLogging)
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPrintPreviewProcessor.initialize", parsedException);
            }
            if (parsedException != null)
                throw parsedException;
        }

        #endregion

        /// <summary>
        /// Has a parameterless constructor so COM can create the class from its ProgId or Guid.
        /// </summary>
        public CPMSPrintPreviewProcessor() : base()
        {
            try
            {
                Type previewProcessorType = null;
                // The type is looked up by full name before the activation check, so any exception
                // from the lookup fails construction in both cases.
                previewProcessorType = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Viewing.Print.Document.Renderer.PreviewProcessor");
                // Activator.CreateInstance uses the public parameterless constructor. It throws
                // ArgumentNullException if the lookup returned null, and the catch below reports
                // that exception.
                if (ComUtils.callContextIsExternalCOMActivation())
                    this.PureDotnetObject = Activator.CreateInstance(previewProcessorType);
            }
            catch (Exception e)
            {
                // Logged and rethrown, so COM activation fails instead of producing a wrapper
                // without a processor.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }
        
        #region Registration functions

        /// <summary>
        /// Registers the class with its own GUID, a second GUID and a description.
        /// </summary>
        [ComRegisterFunction]
        public static void COMRegisterFunction(Type type)
        {
            CustomRegistration.ComRegisterFunction(true, "{727BF83A-08CE-4cf8-9E5D-4D32E8EB2D4B}", "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}", "Print application");
        }

        [ComUnregisterFunction]
        public static void COMUnregisterFunction(Type type)
        {
            // Passing false undoes the registration made by COMRegisterFunction.
            CustomRegistration.ComRegisterFunction(false, "{727BF83A-08CE-4cf8-9E5D-4D32E8EB2D4B}", "{4C6E9CA4-B3A5-11d3-8CCF-00C04F9DE824}", "Print application");
        }
        #endregion
    }
}
