/*
 * Declares an audit-trail contract that audits read-only data objects with a settable context, and
 * a print-preview contract initialised with an available width, height and data object that
 * renders pages by number.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Public.Interfaces.Miscellaneous
{
    public interface IAuditTrail
    {
        bool IsAuditEnabled { get; }
        void Audit(IDataObjectReadAccess dataObject);
        IDataObjectReadAccess Context { get; set; }
    }

    public interface IPrintPreviewProcessor
    {
        IDataObject RenderPage(int pageNumber);
        int NumberOfPages { get; }
        void Initialize(int availableWidth, int availableHeight, IDataObject dataObject);
    }
}
