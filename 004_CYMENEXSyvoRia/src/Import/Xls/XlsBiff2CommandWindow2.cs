/*
 * Reads a BIFF2 window record holding display flags, the top-left visible cell and a gridline
 * colour, and applies them to the current worksheet's active view.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing Window2 (BIFF2) command.</para>
	/// </summary>
	public class XlsBiff2CommandWindow2 : XlsBiff2CommandBase {
		public bool ShowFormulas { get; set; }
		public bool ShowGridlines { get; set; }
		public bool ShowRowColumnHeadings { get; set; }
		public bool Frozen { get; set; }
		public bool ShowZeroValues { get; set; }
		public int TopRowIndex { get; set; }
		public int LeftColumnIndex { get; set; }
		public bool GridlinesInDefaultColor { get; set; }
		public System.Drawing.Color GridLinesColor { get; set; }
		/// <summary>
		/// Layout: five boolean bytes, the 16-bit top row and left column, a default-colour flag,
		/// then red, green and blue bytes and one skipped byte.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			ShowFormulas = reader.ReadBoolean();
			ShowGridlines = reader.ReadBoolean();
			ShowRowColumnHeadings = reader.ReadBoolean();
			Frozen = reader.ReadBoolean();
			ShowZeroValues = reader.ReadBoolean();
			TopRowIndex = reader.ReadUInt16();
			LeftColumnIndex = reader.ReadUInt16();
			GridlinesInDefaultColor = reader.ReadBoolean();
			byte red = reader.ReadByte();
			byte green = reader.ReadByte();
			byte blue = reader.ReadByte();
			reader.ReadByte();
			GridLinesColor = System.Drawing.Color.FromArgb(red, green, blue);
		}
		/// <summary>
		/// The finally block makes EndUpdate run even if a setter throws. Right-to-left and outline
		/// symbols are always turned off, and the sheet is marked tab-selected.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			ModelWorksheetView view = contentBuilder.CurrentWorksheet.ActiveView;
			view.BeginUpdate();
			try {
				view.ShowFormulas = ShowFormulas;
				view.ShowGridlines = ShowGridlines;
				view.ShowRowColumnHeaders = ShowRowColumnHeadings;
				view.ShowZeroValues = ShowZeroValues;
				view.RightToLeft = false;
				view.ShowOutlineSymbols = false;
				// The split state is set only when the record says frozen; otherwise the view
				// keeps its current state.
				if(Frozen)
					view.SplitState = Frozen ? ViewSplitState.Frozen : ViewSplitState.NotSplit;
				view.TabSelected = true;
				view.ViewType = SheetViewType.Normal;
				view.TopLeftCell = new CYMENEX.SyvoRia.Model.CellPosition(LeftColumnIndex, TopRowIndex);
				// The stored colour is applied only when the record says the gridlines are not in
				// the default colour.
				if(!GridlinesInDefaultColor)
					view.GridlinesColor = GridLinesColor;
			}
			finally {
				view.EndUpdate();
			}
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
