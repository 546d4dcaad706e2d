/*
 * Records table style previews as data instead of pixels. The base painter's Draw calls the
 * overrides: each solid fill adds an HTML color to RectColors. Each cell's border pass collects
 * line-name to color pairs into one dictionary, which is then appended to Lines. Results build up
 * in SvgInfo, so one painter serves one table.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using System.Collections;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal
{
    public class TableStyleViewInfoPainter : TableStyleViewInfoPainterBase
    {

        public class TableSvgInfo
        {
            public string Id { get; set; }
            public List<string> RectColors { get; set; } = new List<string>(); 
            public List<IDictionary<string,string>> Lines { get; set; } = new List<IDictionary<string, string>>();
        }


        private IDictionary<string, string> rectLines;

        public string SvgResult { get; set; }


        public TableSvgInfo SvgInfo { get; set; } = new TableSvgInfo();

        public TableSvgInfo Draw(Rectangle tableRectangle, string id)
        {
            this.SvgInfo.Id = id;
            base.Draw(tableRectangle);
            return SvgInfo;
        }

        /// <summary>
        /// Gradient fills are skipped, so they add no entry to RectColors.
        /// </summary>
        protected override void DrawBackgroundFromBrush(Rectangle fillBounds, DisplayGradientFill gradientFill)
        {
        }

        protected override void DrawBackgroundFromColorCore(Rectangle fillBounds, Color backColor)
        {
            this.SvgInfo.RectColors.Add(ColorTranslator.ToHtml(backColor));
        }

        protected override void DrawLines(Rectangle borderBounds, CellPosition absolutePosition)
        {
            // A new dictionary is created for each border pass, and DrawLine writes into the one
            // created by the enclosing DrawLines call.
            rectLines = new Dictionary<string, string>();
            base.DrawLines(borderBounds, absolutePosition);
            this.SvgInfo.Lines.Add(rectLines);
        }

        protected override void DrawLine(Color color, float beginX, float beginY, float endX, float endY, string name)
        {
            // Dictionary.Add throws on a repeated name, so each line name can appear only once per
            // cell.
            rectLines.Add(name,ColorTranslator.ToHtml(color));
        }

        public class RectLine
        {
            public string Name { get; set; }
            public string Color { get; set; }
        }
    }
}
