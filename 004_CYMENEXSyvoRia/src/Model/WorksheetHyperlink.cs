/*
 * Commands that delete one or all hyperlinks of a worksheet, optionally resetting the formatting
 * of the cells they covered.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region DeleteWorksheetHyperlinkCommand
	public class DeleteWorksheetHyperlinkCommand : SpreadsheetModelCommand {
		private readonly int index;
		public DeleteWorksheetHyperlinkCommand(Worksheet worksheet, int index) : base(worksheet) {
			Guard.ArgumentNonNegative(index, "index");
			this.index = index;
		}
		public bool ClearFormats { get; set; }
		protected internal override void ExecuteCore() {
			// The hyperlink is read before RemoveAt so its range is still there for restyling.
			ModelHyperlink existingHyperlink = Worksheet.Hyperlinks[index];
			Worksheet.Hyperlinks.RemoveAt(index);
			if (ClearFormats)
				SetNormalStyleToHyperlinkRange(existingHyperlink);
		}
		public void SetNormalStyleToHyperlinkRange(ModelHyperlink existingHyperlink) {
			// The restyling runs inside one BeginUpdate/EndUpdate pair, and the finally block
			// closes it even if an assignment throws.
			DocumentModel.BeginUpdate();
			try {
				// CellStyles[0] serves as the normal style; cells that are not ICell are skipped.
				CellStyleBase normalStyle = DocumentModel.StyleSheet.CellStyles[0];
				CellRange range = existingHyperlink.Range;
				foreach (CellBase cell in range.GetAllCellsEnumerable()) {
					ICell modelCell = cell as ICell;
					if (modelCell != null)
						modelCell.Style = normalStyle;
				}
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}

		protected internal override void ApplyChanges() {
		}
	}
	#endregion
	#region DeleteAllWorksheetHyperlinkCommand
	public class DeleteAllWorksheetHyperlinkCommand : ErrorHandledWorksheetCommand {
		private readonly ModelHyperlinkCollection hyperlinks;
		public DeleteAllWorksheetHyperlinkCommand(Worksheet worksheet, ModelHyperlinkCollection comments, IErrorHandler errorHandler) : base(worksheet, errorHandler) {
			Guard.ArgumentNotNull(comments, "comments");
			this.hyperlinks = comments;
		}
		protected internal override void ExecuteCore() {
			// Formats of every hyperlink range in the passed collection are cleared, with errors
			// reported to ErrorHandler, before the worksheet's own hyperlinks are removed.
			foreach (ModelHyperlink modelHyperlink in this.hyperlinks)
				this.Worksheet.ClearFormats(modelHyperlink.Range, ErrorHandler);
			this.Worksheet.Hyperlinks.Clear();
		}
		protected internal override void ApplyChanges() {
		}
	}
	#endregion
}
