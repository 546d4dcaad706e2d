/*
 * Selection painter for the flat style that adds nothing to PageSpreadsheetSelectionPainter and
 * only hands the graphics cache to its constructor.
 */
using CYMENEX.Office.Core;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization.Internal;

namespace CYMENEX.SyvoRia.Drawing {
    public class PageSpreadsheetSelectionFlatPainter : PageSpreadsheetSelectionPainter {
        public PageSpreadsheetSelectionFlatPainter(GraphicsCache cache) : base(cache) {
        }
    }
}
