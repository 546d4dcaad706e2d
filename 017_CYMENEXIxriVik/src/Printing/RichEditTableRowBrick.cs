/*
 * A table-row brick that keeps the row's bounds and a list of clip rectangles alongside the layout
 * unit converter its base class needs. RichEditTableRowBrickExporter draws it.
 */
#region Using Directives

using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Export;
using CYMENEX.Office.Graphics;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Printing;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraPrinting.DataNodes;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

#endregion

namespace CYMENEX.IxriVik.Printing {
    [BrickExporter(typeof(RichEditTableRowBrickExporter))]
    public class RichEditTableRowBrick : OfficeTextBrickWithOffset {
        Rectangle rowRect;
        readonly List<Rectangle> clipRectsList;
        public RichEditTableRowBrick(DocumentLayoutUnitConverter unitConverter, Rectangle rowRect, List<Rectangle> clipRectsList)
            : base(unitConverter) {
            this.rowRect = rowRect;
            // The list is kept by reference, so later changes made by the caller show through
            // ClipRectsList.
            this.clipRectsList = clipRectsList;
        }

        public Rectangle RowRect {
            get { return rowRect; }
        }
        public List<Rectangle> ClipRectsList {
            get { return clipRectsList; }
        }
    }
}
