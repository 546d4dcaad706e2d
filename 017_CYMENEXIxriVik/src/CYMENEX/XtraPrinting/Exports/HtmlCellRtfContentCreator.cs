/*
 * Turns a rich-text document model into HTML inside a given container control. CreateContent
 * builds a div, runs an HtmlContentExporter over the model into it, and appends the div to the
 * cell held since construction. Images go to the export context's image repository through
 * RichEditImageRepositoryWrapper. CSS is written inline or as a style block, depending on the
 * context's InlineCss flag.
 */
using CYMENEX.Utils;
using CYMENEX.XtraPrinting.HtmlExport;
using CYMENEX.XtraPrinting.HtmlExport.Controls;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraPrinting.Exports {
    public class HtmlCellRtfContentCreator {
        readonly DXHtmlContainerControl cell;

        public HtmlCellRtfContentCreator(DXHtmlContainerControl cell) {
            Guard.ArgumentNotNull(cell, "cell");
            this.cell = cell;
        }

        public void CreateContent(DocumentModel documentModel, HtmlExportContext context) {
            cell.Controls.Add(CreatePlainHtmlTextControl(documentModel, context));
        }

        /// <summary>
        /// Font sizes are always written in pixels, and font substitution follows the global
        /// PrintingSettings value at the moment of export.
        /// </summary>
        DXWebControlBase CreatePlainHtmlTextControl(DocumentModel documentModel, HtmlExportContext context) {
            DXWebControlBase result = new DXHtmlGenericControl(DXHtmlTextWriterTag.Div);
            RichEditImageRepositoryWrapper repositoryWrapper = new RichEditImageRepositoryWrapper(context.ImageRepository);

            HtmlDocumentExporterOptions optionsController = new HtmlDocumentExporterOptions();
            optionsController.CssPropertiesExportType = context.InlineCss ? CssPropertiesExportType.Inline : CssPropertiesExportType.Style;
            optionsController.FontUnit = HtmlFontUnit.Pixel;
            optionsController.UseFontSubstitution = PrintingSettings.UseRichTextFontSubstitution;
            HtmlContentExporter exporter = new HtmlContentExporter(documentModel, context.ScriptContainer, repositoryWrapper, optionsController);
            exporter.Export(result);
            return result;
        }
    }
}
