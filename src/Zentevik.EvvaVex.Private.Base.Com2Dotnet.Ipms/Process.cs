/*
 * Declares an IUnknown-based COM print preview processor, which takes an available width, an
 * available height and a data object, reports a page count, and renders a page by number into a
 * data object.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Process
{
    /// <summary>
    /// The COM interface IPMSPrintPreviewProcessor.
    /// </summary>
    [ComVisible(true)]
    [Guid("D0C36565-F143-4AE2-9A8A-0C5FC84753C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPMSPrintPreviewProcessor
    {
        void renderPage(int pageNumber, ref Guid riid, out IntPtr ppDataObject);
        void getNumberOfPages(out int pNumberOfPages);
        void initialize(int availableWidth, int availableHeight, ref Guid riid, IntPtr dataObject);
    }
}
