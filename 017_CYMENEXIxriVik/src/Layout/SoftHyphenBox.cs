/*
 * Text box for a soft hyphen whose text depends on IsLastInRow: a real '-' when it ends a row, the
 * '¬' mark otherwise. It is flagged as a soft hyphen, never merged, and sends export and hit
 * testing to soft-hyphen handlers.
 */
using System.Drawing;
using SysPoint = System.Drawing.Point;
using SysSize = System.Drawing.Size;
using SysRect = System.Drawing.Rectangle;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.Export;
using Office2010RectangleUtils = CYMENEX.IxriVik.Layout.Engine.Office2010RectangleUtils;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	public class SoftHyphenBox : TextBox {
		public static readonly string HyphenString = new string('-', 1);
		public static readonly string SoftHyphenString = new string('¬', 1);
		/// <summary>
		/// Nothing in this class sets it, and CreateBox does not copy it, so a new box starts false
		/// and shows the mark.
		/// </summary>
		public bool IsLastInRow { get; set; }
		public override bool CanBeMerged { get { return false; } }
		public override bool IsSoftHyphen { get { return true; } }
		public override Box CreateBox() {
			return new SoftHyphenBox();
		}
		public override string GetText(PieceTable table) {
			return IsLastInRow ? HyphenString : SoftHyphenString;
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportSoftHyphenBox(this);
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateSoftHyphenBoxHitTestManager(this);
		}
	}
}
