/*
 * Inserts a content control at a log position as a start run and an end run. ComboBox, DropDown,
 * Date and Checkbox controls also get default content between those runs. ExecuteCore finds the
 * paragraph and opens a history transaction, CreateHistoryItem inserts the two runs, and
 * CreateHistoryItemCore adds the default content and moves the end index before building the
 * single history item that is added and executed.
 */
#region Using Directives
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableCreateContentControlCommand : PieceTableInsertObjectAtLogPositionCommand {
		readonly ContentControlBase control;
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
		public PieceTableCreateContentControlCommand(PieceTable pieceTable, ContentControlBase control, DocumentLogPosition logPosition, bool forceVisible) : base(pieceTable, logPosition, forceVisible) {
			this.control = control;
		}
		protected internal override void ExecuteCore() {
			ParagraphIndex paragraphIndex = PieceTable.FindParagraphIndex(LogPosition);
			DocumentModel.History.BeginTransaction();
			try {
				AddContentControlHistoryItemBase item = CreateHistoryItem(LogPosition, paragraphIndex);
				DocumentModel.History.Add(item);
				item.Execute();
			} finally {
				DocumentModel.History.EndTransaction();
			}
		}
		protected AddContentControlHistoryItemBase CreateHistoryItem(DocumentLogPosition startLogPosition, ParagraphIndex paragraphIndex) {
			RunIndex start = PieceTable.InsertContentControlStartRunCore(control, paragraphIndex, startLogPosition, ForceVisible);
			// The end run goes one position after the start run. Both runs are inserted into the
			// paragraph found for the starting position.
			RunIndex end = PieceTable.InsertContentControlEndRunCore(control, paragraphIndex, startLogPosition + 1, ForceVisible);
			return CreateHistoryItemCore(start, end);
		}
		AddContentControlHistoryItemBase CreateHistoryItemCore(RunIndex start, RunIndex end) {
			// The Date placeholder is picked for Date controls and the list placeholder for all
			// other types, but the text is only used by the ComboBox, DropDown and Date cases.
			// Other types get no content.
			string text = control.Type == ContentControlType.Date ? ContentControlDate.DefaultDataPlaceholder : ListContentControl.DefaultListPlaceholder;
			switch (control.Type) {
				case ContentControlType.ComboBox:
				case ContentControlType.DropDown:
				case ContentControlType.Date:
					PieceTable.InsertPlainText(PieceTable.GetRunLogPosition(start) + 1, text);
					// The code treats the inserted text as the run right after the start run and
					// gives it a placeholder style. End grows by one because the end marker's run
					// index moved up.
					PieceTable.Runs[start + 1].CharacterStyleIndex = CreatePlaceHolderStyle(PieceTable.DocumentModel);
					end++;
					break;
				case ContentControlType.Checkbox:
					PieceTable.InsertPlainText(PieceTable.GetRunLogPosition(start) + 1, ContentControlCheckbox.DefaultUncheckedChar.ToString());
					end++;
					break;
			}
			return new AddContentControlHistoryItemBase(PieceTable, control, start, end);
		}
		/// <summary>
		/// Creates a new semi-hidden gray (128, 128, 128) character style named for placeholders
		/// and returns the index that CharacterStyles.Add gives it.
		/// </summary>
		int CreatePlaceHolderStyle(DocumentModel documentModel) {
			CharacterStyle style = new CharacterStyle(documentModel);
			style.StyleName = "Placeholder Text";
			style.SemihiddenCore = true;
			style.CharacterProperties.ForeColor = System.Drawing.Color.FromArgb(128, 128, 128);
			return documentModel.CharacterStyles.Add(style);
		}
	}
}
