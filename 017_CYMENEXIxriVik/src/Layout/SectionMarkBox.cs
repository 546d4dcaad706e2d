/*
 * Marks a section break within a row. It is never drawn and not treated as white space, but it
 * does end the line. Export and hit testing are handed to the exporter's and calculator's
 * section-mark methods.
 */
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region SectionMarkBox
	public class SectionMarkBox : MultiPositionBox {
		#region Properties
		public override RowBoxType RowBoxType { get { return RowBoxType.SectionBreak; } }
		public override bool IsVisible { get { return false; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return true; } }
		/// <summary>
		/// Which kind of section start this mark ends with.
		/// </summary>
		public SectionStartType SectionBreakType { get; set; }
		#endregion
		#region Impementation of BoxBase members
		public override Box CreateBox() {
			// Returns a new, empty mark: SectionBreakType is not carried over to the new box.
			return new SectionMarkBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportSectionMarkBox(this);
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateSectionMarkBoxHitTestManager(this);
		}
		#endregion
	}
	#endregion
}
