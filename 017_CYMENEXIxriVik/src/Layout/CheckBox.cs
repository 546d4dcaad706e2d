/*
 * Lays out a check box form field as a single-position box that is always visible, is never
 * whitespace or a line break, and does not take its ascent and descent from font info. Its checked
 * state is read on demand from the model run at the box's start position.
 */
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	public class CheckBox : SinglePositionBox {
		#region Properties
		public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
		public override bool IsVisible { get { return true; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return false; } }
		public override bool UseAscentAndDescentFromFontInfo { get { return false; } }
		#endregion
		public override Box CreateBox() {
			return new CheckBox();
		}
		CheckBoxRun GetCheckBoxRun(PieceTable pieceTable) {
			return pieceTable.Runs[StartPos.RunIndex] as CheckBoxRun;
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateCheckBoxFormFieldBoxHitTestManager(this);
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportCheckBox(this);
		}
		/// <summary>
		/// Asks the run every time, so the box keeps no copy of the state.
		/// </summary>
		public bool IsChecked(PieceTable pieceTable) {
			CheckBoxRun checkBoxRun = GetCheckBoxRun(pieceTable);
			return checkBoxRun.IsChecked(pieceTable);
		}
	}
}
