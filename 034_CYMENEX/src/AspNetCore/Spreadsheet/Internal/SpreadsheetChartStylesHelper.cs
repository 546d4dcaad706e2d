/*
 * Chart style helper for the web spreadsheet: it gives the base class its document model and
 * creates ChartSvgImageCreator instances, so chart style previews are produced as SVG sprite
 * symbols.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Web.ASPxSpreadsheet.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal
{
    public class SpreadsheetChartStylesHelper : SpreadsheetChartStylesHelperBase
    {
        private DocumentModel documentModel;

        protected override DocumentModel DocumentModel { get { return documentModel; } }

        public SpreadsheetChartStylesHelper(DocumentModel documentModel)
        {
            this.documentModel = documentModel;
        }

        public override IChartImageCreator CreateChartImageCreator()
        {
            return new ChartSvgImageCreator(this.DocumentModel);
        }
    }
}
