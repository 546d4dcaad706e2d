/*
 * A multi-position box marks a page break inside a row. It is invisible, not white space, and
 * counts as a line break. It sends export and hit testing to the exporter's and calculator's
 * page-break-specific methods.
 */
using CYMENEX.IxriVik.Layout.HitTesting;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Layout {
	#region PageBreakBox
	public class PageBreakBox : MultiPositionBox {
        /// <summary>
        /// Yields a fresh instance of the same type with no state copied.
        /// </summary>
        public override Box CreateBox() {
			return new PageBreakBox();
		}
		public override RowBoxType RowBoxType { get { return RowBoxType.PageBreak; } }
		public override bool IsVisible { get { return false; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return true; } }
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportPageBreakBox(this);
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreatePageBreakBoxHitTestManager(this);
		}
	}
	#endregion
}
