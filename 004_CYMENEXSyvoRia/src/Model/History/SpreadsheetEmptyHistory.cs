/*
 * A spreadsheet history that keeps its own Modified flag, which every Add sets to true. It raises
 * the operation-completed notification after an Add outside any transaction, or after committing a
 * transaction that holds items, unless that notification is suppressed.
 */
using CYMENEX.Office.History;
namespace CYMENEX.SyvoRia.Model.History {
	public class SpreadsheetEmptyHistory : EmptyHistory {
		bool modified = false;
		public SpreadsheetEmptyHistory(DocumentModel documentModel)
			: base(documentModel) {
		}
		public override bool Modified { get { return modified; } set { modified = value; } }
		public override HistoryItem CommitTransaction() {
			HistoryItem result = base.CommitTransaction();
			if (ShouldRaiseOperationComplete)
				RaiseOperationCompleted();
			return result;
		}
		public override void Add(HistoryItem item) {
			base.Add(item);
			if (TransactionLevel == 0 && !SuppressRaiseOperationComplete)
				RaiseOperationCompleted();
			modified = true;
		}
		bool ShouldRaiseOperationComplete { get { return SuppressRaiseOperationComplete ? false : TransactionItemCount > 0; } }
	}
}
