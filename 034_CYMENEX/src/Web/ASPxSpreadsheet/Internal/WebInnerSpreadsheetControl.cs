/*
 * Inner spreadsheet control for the web. It disallows forms, registers no services, reports errors
 * through WebUIErrorHandler and stops chartsheets in its document model from becoming active.
 * Setting DisableRaisingEvents suppresses the before-export event.
 */
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebInnerSpreadsheetControl : InnerSpreadsheetControl {
        public WebInnerSpreadsheetControl(IInnerSpreadsheetControlOwner owner) : base(owner) {
            DisableRaisingEvents = false;
        }
        public override bool AllowShowingForms { get { return false; } }
        public bool DisableRaisingEvents { get; set; }
        public override IDocumentLayout DesignDocumentLayout { get { return base.DesignDocumentLayout; } }

        public override void CalculateDocumentLayout(DocumentLayoutAnchor anchor) {
            base.CalculateDocumentLayout(anchor);
        }
        protected internal override void AddServices() {
        }
        protected override IErrorHandler GetErrorHandler(ISpreadsheetControl control) {
            return new WebUIErrorHandler(control);
        }
        protected internal override DocumentModel GetDocumentModel() {
            DocumentModel documentModel = base.GetDocumentModel();
            // The setting is applied to the model returned by the base, so every caller of this
            // override gets a model whose chartsheets cannot become active.
            documentModel.Chartsheets.AllowChartsheetsBeActive = false;
            return documentModel;
        }
        protected internal override void OnBeforeExport(object sender, CYMENEX.Spreadsheet.SpreadsheetBeforeExportEventArgs e) {
            // When DisableRaisingEvents is true, the base OnBeforeExport is not called at all.
            if (!DisableRaisingEvents)
                base.OnBeforeExport(sender, e);
        }
    }
    public class WebUIErrorHandler : UIErrorHandler {
        public WebUIErrorHandler(CYMENEX.SyvoRia.ISpreadsheetControl control) : base(control) { }

        public override CYMENEX.SyvoRia.Model.ErrorHandlingResult Visit(CYMENEX.SyvoRia.Model.ClarificationErrorInfo info) {
            // Every clarification error is answered with Retry instead of the base handler's
            // result.
            return ErrorHandlingResult.Retry;
        }
    }
}
