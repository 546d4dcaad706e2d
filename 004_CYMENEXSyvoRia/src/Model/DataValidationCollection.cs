/*
 * Holds data validations as an undoable list and keeps their ranges current when cells are
 * inserted, removed or pasted. Each of these operations walks the items from the end and collects
 * the parts the items split into. Every part is then merged with an existing validation that is
 * equal apart from its range, or added if there is none. Lookups return hash sets of the items
 * that contain a cell or intersect a range. ClearRange trims or drops the items that cover a
 * cleared range.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.DataValidation;
using CYMENEX.Office.History;
using CYMENEX.Office;
using System.Linq;
namespace CYMENEX.SyvoRia.Model {
	public class DataValidationCollection : CYMENEX.Office.UndoableCollection<DataValidation>, ISupportsResetState {
		public DataValidationCollection(IDocumentModel documentModel)
			: base(documentModel.MainPart) {
		}
		#region Serialization
		/// <summary>
		/// Reads an int object identifier and resolves it through the reader; the result is null
		/// when that object is not a DataValidation.
		/// </summary>
		public override DataValidation DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as DataValidation;
		}
		#endregion
		#region RangeChanging
		public void OnRangeInserting(InsertRangeNotificationContext notificationContext) {
			List<DataValidation> splittedParts = new List<DataValidation>();
			// Parts are merged only after the loop, so no merge widens an item's range before that
			// item has had its own turn.
			for (int i = Count - 1; i >= 0; i--)
				splittedParts.AddRange(InnerList[i].OnRangeInserting(notificationContext));
			AddSplittedParts(splittedParts);
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext notificationContext) {
			List<DataValidation> splittedParts = new List<DataValidation>();
			for (int i = Count - 1; i >= 0; i--) {
				List<DataValidation> item = InnerList[i].OnRangeRemoving(notificationContext);
				// An item may return null here, and then it adds no parts.
				if (item != null)
					splittedParts.AddRange(item);
			}
			AddSplittedParts(splittedParts);
		}
		public void ShiftReferences(CYMENEX.SyvoRia.Model.CopyOperation.ShiftReferencesFromSourceRangeToTargetAfterPasteCutRangeWalker walker) {
			List<DataValidation> splittedParts = new List<DataValidation>();
			for (int i = Count - 1; i >= 0; i--)
				splittedParts.AddRange(InnerList[i].ShiftReferences(walker));
			AddSplittedParts(splittedParts);
		}
		void AddSplittedParts(List<DataValidation> splittedParts) {
			foreach (DataValidation item in splittedParts)
				AddOrMergeWithExisting(item);
		}
		#endregion
		#region IntegrityCheck
		public void CheckIntegrity(CheckIntegrityFlags flags) {
			for (int i = 0; i < Count; i++) {
				this[i].CheckIntegrity(flags);
			}
		}
		#endregion
		#region search
		public HashSet<DataValidation> FindAll(Predicate<DataValidation> match) {
			return new HashSet<DataValidation>(InnerList.FindAll(match));
		}
		public HashSet<DataValidation> LookupDataValidations(CellPosition position) { 
			return FindAll(item => item.CellRange.ContainsCell(position.Column, position.Row));
		}
		public HashSet<DataValidation> LookupDataValidations(CellRange range) {
			return FindAll(item => item.CellRange.Intersects(range));
		}
		#endregion
		#region ClearRange
		public void ClearRange(CellRangeBase range) {
			ClearRange(range, new HashSet<DataValidation>());
		}
		public void ClearRange(CellRangeBase range, HashSet<DataValidation> itemsToSkip) {
			// Walks from the end so that RemoveAt does not shift items not yet visited. An
			// intersecting item keeps whatever ExcludeRange leaves, or is removed when nothing
			// remains.
			int i = Count - 1;
			while (i >= 0) {
				DataValidation item = InnerList[i];
				if (itemsToSkip.Contains(item)) {
					i--;
					continue;
				}
				CellRangeBase itemRange = item.CellRange;
				if (itemRange.Intersects(range)) {
					CellRangeBase newRange = itemRange.ExcludeRange(range);
					if (newRange != null)
						item.CellRange = newRange;
					else
						RemoveAt(i);
				}
				i--;
			}
		}
		#endregion
		#region Merge
		DataValidation FindEqual(DataValidation item) {
			foreach (DataValidation actual in this) {
				// Skips the item itself, so an item already in the list does not match itself.
				if (!Object.ReferenceEquals(item, actual) && item.EqualsWithoutRange(actual))
					return actual;
			}
			return null;
		}
		public bool HasEqual(DataValidation item) {
			return FindEqual(item) != null;
		}
		public void AddOrMergeWithExisting(DataValidation newItem) {
			DataValidation equalItem = FindEqual(newItem);
			if (equalItem != null)
				equalItem.CellRange = equalItem.CellRange.MergeWithRange(newItem.CellRange);
			else
				Add(newItem);
		}
		#endregion
		#region ISupportsResetState implementation
		bool ISupportsResetState.IsDefaultState() {
			return this.Count == 0;
		}
		void ISupportsResetState.Reset() {
			ClearCore();
		}
		#endregion
	}
}
