/*
 * Layout box for a line break that remembers its LineBreakType, is invisible and not whitespace,
 * reports itself as a line break, and sends export and hit testing to line-break-specific
 * handlers.
 */
using System.Drawing;
using SysPoint = System.Drawing.Point;
using SysSize = System.Drawing.Size;
using SysRect = System.Drawing.Rectangle;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region LineBreakBox
	public class LineBreakBox : SingleCharacterMarkBox {
		public LineBreakBox(LineBreakType lineBreakType) {
            this.lineBreakType = lineBreakType;
		}
		/// <summary>
		/// Set only by the constructor; CreateBox passes it on so copies keep the same kind of
		/// break.
		/// </summary>
		private readonly LineBreakType lineBreakType;
		#region CreateBox
		public override Box CreateBox() {
			return new LineBreakBox(lineBreakType);
		}
		#endregion
		#region Properties
		public override RowBoxType RowBoxType { get { return RowBoxType.LineBreak; } }
		/// <summary>
		/// Although the box reports itself invisible, it still exposes an arrow as its mark
		/// character below.
		/// </summary>
		public override bool IsVisible { get { return false; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return true; } }
        protected internal override char MarkCharacter { get { return '←'; } }
		#endregion
		#region ExportTo
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportLineBreakBox(this);
		}
		#endregion
		#region CreateHitTestManager
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateLineBreakBoxHitTestManager(this);
		}
		#endregion
	}
	#endregion
}
