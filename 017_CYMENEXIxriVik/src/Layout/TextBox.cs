/*
 * A plain visible text box that counts as Text in rows and is neither whitespace, line break nor
 * punctuation. Export and hit testing go through the text-box handlers. Subclasses override
 * CreateBox so that copies keep their type.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Unicode;
	using CYMENEX.IxriVik.Layout.Export;

	public class TextBox : MergeableBox {
		public override Box CreateBox() {
			return new TextBox();
		}
		public override RowBoxType RowBoxType { get { return RowBoxType.Text; } }
		/// <summary>
		/// Virtual so that RTL punctuation boxes can report true.
		/// </summary>
		public virtual bool IsPunctuation { get { return false; } }
		public override bool IsVisible { get { return true; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return false; } }
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportTextBox(this);
		}
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateTextBoxHitTestManager(this);
		}
	}
}
