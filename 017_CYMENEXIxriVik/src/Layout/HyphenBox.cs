/*
 * Layout box for a hyphen that always shows a single '-' and sends export and hit testing to the
 * hyphen-specific methods of the exporter and calculator.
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
	public class HyphenBox : TextBox {
		public static readonly string HyphenString = new string('-', 1);
		/// <summary>
		/// Returning false keeps this box separate from neighboring text boxes.
		/// </summary>
		public override bool CanBeMerged { get { return false; } }
		#region CreateBox
		public override Box CreateBox() {
			return new HyphenBox();
		}
		#endregion
		#region GetText
		/// <summary>
		/// The piece table is ignored; the text is the same one-character string whatever the
		/// document holds.
		/// </summary>
		public override string GetText(PieceTable table) {
            return HyphenString;
		}
		#endregion
		#region ExportTo
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportHyphenBox(this);
		}
		#endregion
		#region CreateHitTestManager
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateHyphenBoxHitTestManager(this);
		}
		#endregion
	}
}
