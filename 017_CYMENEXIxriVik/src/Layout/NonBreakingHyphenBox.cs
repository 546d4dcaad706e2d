/*
 * Text box for a non-breaking hyphen that is never merged with neighbors and sends export and hit
 * testing to non-breaking-hyphen handlers; unlike HyphenBox and SoftHyphenBox it keeps the
 * inherited GetText.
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
	public class NonBreakingHyphenBox : TextBox {
		/// <summary>
		/// Returning false keeps the hyphen as its own box.
		/// </summary>
		public override bool CanBeMerged { get { return false; } }
		public override Box CreateBox() {
			return new NonBreakingHyphenBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportNonBreakingHyphenBox (this);
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateNonBreakingHyphenBoxHitTestManager(this);
		}
	}
}
