/*
 * Creates preview handlers: one for images, one for PDF files through ActiveX.
 */
using CYMENEX.Dialogs.Core.Preview;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public interface IPreviewHandlerFactory
    {
        IShellPreviewHandler CreateImagePreviewHandler();

        IShellPreviewHandler CreateActiveXPdfPreviewHandler();
    }
}
