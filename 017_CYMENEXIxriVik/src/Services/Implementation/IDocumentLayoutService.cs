/*
 * Declares calculating and resetting a document layout, and creating or removing a layout service
 * bound to a given DocumentModel.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Services.Implementation
{
    public interface IDocumentLayoutService
    {
        DocumentLayout CalculateDocumentLayout();
        void ResetLayout();
        IDocumentLayoutService CreateService(DocumentModel documentModel);
        void RemoveServise(DocumentModel documentModel);
    }
}
