/*
 * Defines three comment painter variants. Each one only passes the spreadsheet control to the
 * SpreadsheetCommentPainter base constructor and declares no members of its own, so every variant
 * draws comments exactly as the base class does. Which variant gets created has no effect on
 * output unless the base class checks the runtime type.
 */
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.HitTest;
using CYMENEX.SyvoRia.TileLayout.ViewInfo;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Layout;
using CYMENEX.Drawing.Shapes;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Drawing {
	public class SpreadsheetCommentFlatPainter : SpreadsheetCommentPainter {
		public SpreadsheetCommentFlatPainter(SpreadsheetControl control) : base(control) { }
	}
	public class SpreadsheetCommentUltraFlatPainter : SpreadsheetCommentPainter {
		public SpreadsheetCommentUltraFlatPainter(SpreadsheetControl control) : base(control) { }
	}
	public class SpreadsheetCommentStyle3DPainter : SpreadsheetCommentPainter {
		public SpreadsheetCommentStyle3DPainter(SpreadsheetControl control) : base(control) { }
	}
}
