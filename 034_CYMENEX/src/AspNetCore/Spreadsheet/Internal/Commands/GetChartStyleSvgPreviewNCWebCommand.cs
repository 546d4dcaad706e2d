/*
 * Answers the client's chart-style preview request with one SVG sprite that holds a symbol for
 * each preset chart style. GetResult stores the sprite under the "svg" key, and the response goes
 * to the client function named by CustomResultProcessingFunction.
 */
using System.Collections;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.Web.Office.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal.Commands
{
    public class GetChartStyleSvgPreviewNCWebCommand : NCWebCommandBase
    {
        protected override string CustomResultProcessingFunction { get { return "onChartStylesReceived"; } }
        public GetChartStyleSvgPreviewNCWebCommand(WebSpreadsheetCommandContext context) : base(context){}
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper)
        {
            Hashtable result = new Hashtable();
            result["svg"] = GetChartStylesSvgSprite();
            return PrepareResponse(result);
        }

        protected string GetChartStylesSvgSprite()
        {
            string[] styles;
            // The helper is disposed as soon as the gallery strings have been taken; only the
            // strings are used after that.
            using (SpreadsheetChartStylesHelper chartStyleHelper = new SpreadsheetChartStylesHelper(this.InnerControl.DocumentModel))
            {
                styles = chartStyleHelper.GetChartPresetStylesGallery();
            }
            // The symbols are joined inside a single svg root, so the client can reference each
            // one by its id.
            return "<svg xmlns=\"http://www.w3.org/2000/svg\">" + string.Join("", styles) + "</svg>";
        }  
    }

}
