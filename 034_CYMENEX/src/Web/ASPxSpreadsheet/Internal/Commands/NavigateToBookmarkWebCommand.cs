/*
 * Selects and scrolls to a range chosen in one of two ways: by a defined name when a bookmark name
 * is given, or else by four numeric bounds in the request. A sheet name parameter chooses the
 * sheet, or the name's scope, instead of the active sheet. If the target is on another sheet, that
 * sheet becomes active and the render helper is told to resend sheet info. The render helper is
 * also told that the selection changed.
 */
using System.Linq;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class NavigateToBookmarkWebCommand : CustomCommandExecuteImplementationBase {
		protected const string BookmarkNameParamName = "Name";
		protected const string SheetNameParamName = "SheetName";
		public NavigateToBookmarkWebCommand(WebSpreadsheetCommandContext context)
			: base(context) { }
		protected override bool CommandExecuteAllowed() {
			return this.IsDocumentEnabled();
		}
		protected Worksheet CurrentSheet {
			get {
				if (!string.IsNullOrEmpty(SheetName))
					return GetWorksheetByName(SheetName);
				return this.ActiveSheet;
			}
		}
		protected bool IsBookmarkMode { get { return !string.IsNullOrEmpty(BookmarkName); } }
		protected string BookmarkName { get { return RequestParams[BookmarkNameParamName]; } }
		protected string SheetName { get { return RequestParams[SheetNameParamName]; } }
		private CellRange bookmarkRange = null;
		/// <summary>
		/// The range is built once per command and cached; in bookmark mode it is always null.
		/// </summary>
		protected CellRange TargetRange {
			get {
				if (!IsBookmarkMode) {
					if (bookmarkRange == null) {
						// All four parameters "lc", "rc", "tr" and "br" are required; int.Parse
						// throws if any is missing.
						int leftColumn = int.Parse(RequestParams["lc"]);
						int rightColumn = int.Parse(RequestParams["rc"]);
						int topRow = int.Parse(RequestParams["tr"]);
						int bottomRow = int.Parse(RequestParams["br"]);
						bookmarkRange = new CellRange(CurrentSheet, new CellPosition(leftColumn, topRow), new CellPosition(rightColumn, bottomRow));
					}
					return bookmarkRange;
				}
				return null;
			}
		}
		protected override void CustomExecuteImplementation() {
			CellRangeBase targetRange = null;
			Worksheet targetWorksheet = null;
			if (IsBookmarkMode) {
				// With no sheet name the workbook-level names are searched; otherwise the names
				// scoped to that sheet are searched.
				DefinedNameBase bookmark = string.IsNullOrEmpty(SheetName) ? this.Model.DefinedNames[BookmarkName] : CurrentSheet.DefinedNames[BookmarkName];
				// The name is evaluated with the current cell set to (0, 0), and the cell is
				// popped in finally so the context stack stays balanced even when evaluation
				// throws.
				this.Model.DataContext.PushCurrentCell(0, 0);
				try {
					VariantValue value = bookmark.Evaluate(this.Model.DataContext);
					if (value.IsCellRange) {
						targetRange = value.CellRangeValue;
						targetWorksheet = GetWorksheetById(targetRange.Worksheet.SheetId);
					}
				}
				finally {
					this.Model.DataContext.PopCurrentCell();
				}
			}
			else {
				targetRange = TargetRange;
				targetWorksheet = CurrentSheet;
			}
			// A name that does not evaluate to a range, or a range on a sheet not found among the
			// visible worksheets, ends the command without changing anything.
			if (targetRange == null || targetWorksheet == null)
				return;
			if (this.ActiveSheet.SheetId != targetWorksheet.SheetId) {
				this.Model.ActiveSheet = targetWorksheet;
				this.RenderHelper.SheetInfoUpdateRequired = true;
			}
			targetWorksheet.ScrollTo(targetRange.TopLeft.Row, targetRange.TopLeft.Column);
			targetWorksheet.Selection.SetSelection(targetRange);
			this.RenderHelper.SelectionChangedOnCallback = true;
		}
		/// <summary>
		/// Only visible worksheets are searched. When there is no match, First throws, the catch
		/// swallows the exception, and null is returned.
		/// </summary>
		protected Worksheet GetWorksheetByName(string sheetName) {
			Worksheet worksheet = null;
			try {
				worksheet = Model.GetVisibleWorksheets().Where(i => i.Name == sheetName).First();
			} catch { }
			return worksheet;
		}
		protected Worksheet GetWorksheetById(int sheetId) {
			Worksheet worksheet = null;
			try {
				worksheet = Model.GetVisibleWorksheets().Where(i => i.SheetId == sheetId).First();
			}
			catch { }
			return worksheet;
		}
	}
}
