/*
 * Supplies a document server whose internal server wraps the model returned by
 * XtraRichTextEditHelper.CreateDocumentModel(true).
 */
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraPrinting.Native.RichText {
    class IxriVikDocumentServer : RichEditDocumentServer {
        protected override InternalRichEditDocumentServer CreateInternalDocumentServer() {
            return new InternalRichEditDocumentServer(XtraRichTextEditHelper.CreateDocumentModel(true));
        }
    }
}
