/*
 * Supports undoable property changes. The helper compares the old and new values, stores both with
 * a setter in a history item, adds the item to the document history and executes it. Undo and redo
 * simply call the setter with the old or the new value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.IxriVik.Model.History {
	#region PropertyChangeHistoryItem<T>
	public class PropertyChangeHistoryItem<T> : RichEditHistoryItem {
		public PropertyChangeHistoryItem(PieceTable pieceTable) : base(pieceTable) {
		}
		public T NewValue { get; set; }
		public T OldValue { get; set; }
		public Action<T> Setter { get; set; }
		protected override void RedoCore() {
			// Setter must be assigned, otherwise this call throws.
			Setter(NewValue);
		}
		protected override void UndoCore() {
			Setter(OldValue);
		}
	}
	#endregion
	#region HistoryHelper
	public static class HistoryHelper {
		public static bool SetProperty<T>(PieceTable pieceTable, Action<T> setter, T oldValue, T newValue) {
			// If the values are equal by the default comparer, nothing is recorded or set and the
			// method returns false; for example, 5 to 5 gives false.
			if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
				return false;
			SetPropertyCore(pieceTable, setter, oldValue, newValue);
			return true;
		}
		internal static void SetPropertyCore<T>(PieceTable pieceTable, Action<T> setter, T oldValue, T newValue) {
			PropertyChangeHistoryItem<T> item = new PropertyChangeHistoryItem<T>(pieceTable);
			item.OldValue = oldValue;
			item.NewValue = newValue;
			item.Setter = setter;
			// The item is added to history before it is executed.
			pieceTable.DocumentModel.History.Add(item);
			item.Execute();
		}
	}
	#endregion
}
