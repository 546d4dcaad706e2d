/*
 * An invisible whitespace mark box for separators that uses a vertical bar as its mark character.
 * It counts as Other in rows and is not a line break. Export and hit testing go to
 * separator-specific handlers.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Layout.Export;

	public class SeparatorBox : SingleCharacterMarkBox {
		public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
		public override bool IsVisible { get { return false; } }
		public override bool IsWhiteSpaceBox { get { return true; } }
		public override bool IsLineBreak { get { return false; } }
		protected internal override char MarkCharacter { get { return '|'; } }
		public override Box CreateBox() {
			return new SeparatorBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportSeparatorBox(this);
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateSeparatorMarkBoxHitTestManager(this);
		}
	}
}
