/*
 * Gives one worksheet a scoped view over the workbook's shared defined-name collection.
 * DefinedNames keeps only a scope id and a reference to that shared collection, so every add,
 * remove, lookup and enumeration goes through it, and a change made through one view is visible to
 * the workbook and to the other views.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.Office;
	using CYMENEX.Office.Utils;

	#region DefinedNameKey
	/// <summary>
	/// Two keys are equal when their sheet ids match and their names match ignoring case, so
	/// "Total" and "TOTAL" on sheet 1 are the same key; the hash lowercases the name so that such
	/// keys also hash alike.
	/// </summary>
	public struct DefinedNameKey : IEquatable<DefinedNameKey> {
		readonly string name;
		readonly int sheetId;
		public DefinedNameKey(string name, int scopedSheetId) {
			this.name = name;
			this.sheetId = scopedSheetId;
		}
		public string Name { get { return name; } }
		public int SheetId { get { return sheetId; } }
		public override bool Equals(object obj) {
			if (!(obj is DefinedNameKey)) return false;
			DefinedNameKey other = (DefinedNameKey) obj;
			return Equals(other);
		}
		public bool Equals(DefinedNameKey other) {
			return other.sheetId == sheetId && String.Compare(other.name, name, StringComparison.InvariantCultureIgnoreCase) == 0;
		}
		public override int GetHashCode() {
			return HashCodeCalculator.CalcHashCode32(name.ToLower().GetHashCode(), sheetId);
		}
	}
	#endregion
	public class DefinedNames : IDefinedNameCollection {
		readonly int scopeSheetId;
		readonly DefinedNameCollection collection;
		public DefinedNames(int scopeSheetId, DefinedNameCollection collection) {
			this.scopeSheetId = scopeSheetId;
			this.collection = collection;
		}
		#region IDefinedNameCollection Members
		/// <summary>
		/// Counts only names not marked IsInner, while both enumerators return every name for the
		/// sheet, inner ones included.
		/// </summary>
		public int Count { get { return WorksheetDefinedNamesCollection.Count(x => !x.IsInner); } }
		IEnumerable<DefinedName> WorksheetDefinedNamesCollection { get { return collection.GetDefinedNamesForSheet(scopeSheetId); } }
		/// <summary>
		/// Name lookups pass scopeSheetId + 1 to the shared collection, so a view for scope 2 looks
		/// up with 3, whereas Add and the sheet filter use scopeSheetId unchanged.
		/// </summary>
		public DefinedName this[string name] { get { return collection[name, scopeSheetId + 1]; } }
		/// <summary>
		/// Stamps this view's scope onto the name before adding it through the base
		/// SimpleCollection. The returned Count - 1 takes the new name to be the last counted one:
		/// with two names before the add, it returns 2.
		/// </summary>
		public int Add(DefinedName name) {
			name.ScopedSheetId = scopeSheetId;
			((SimpleCollection<DefinedName>) collection).Add(name);
			return Count - 1;
		}
		/// <summary>
		/// A name scoped to another sheet is left in place without any error.
		/// </summary>
		public void Remove(DefinedName name) {
			if (name.ScopedSheetId == scopeSheetId)
				collection.Remove(name.Key);
		}
		public bool TryGetItemByName(string name, out DefinedNameBase result) {
			DefinedName res;
			var b = collection.TryGetItemByScopedName(name, scopeSheetId + 1, out res);
			result = res;
			return b;
		}
		public bool TryGetItemByName(string name, out DefinedName result) {
			return collection.TryGetItemByScopedName(name, scopeSheetId + 1, out result);
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
			// In the Default mode the names are left untouched; every other mode forwards the
			// context to each name.
			if (context.Mode == RemoveCellMode.Default)
				return;
			foreach (DefinedName name in this)
				name.OnRangeRemoving(context);
		}
		public void OnRangeInserting(InsertRangeNotificationContext context) {
			foreach (DefinedName name in this)
				name.OnRangeInserting(context);
		}
		public bool Contains(ScopedName name) {
			return collection.Contains(name);
		}
		public bool Contains(string name) {
			return collection.Contains(name, scopeSheetId + 1);
		}
		public bool Contains(string name, int scope) {
			return collection.Contains(name, scope);
		}
		#endregion
		#region ISimpleCollection<DefinedName> Members
		public bool Contains(DefinedName definedName) {
			return ((SimpleCollection<DefinedName>) collection).Contains(definedName);
		}
		#endregion
		#region IUndoableCollection<DefinedName> Members
		/// <summary>
		/// Unlike Add, this does not set the item's scope, and the cast rejects any item that is
		/// not a DefinedName.
		/// </summary>
		public int AddWithoutHistoryAndNotifications(DefinedNameBase item) {
			return ((UndoableCollection<DefinedName>) collection).AddWithoutHistoryAndNotifications((DefinedName) item);
		}
		#endregion
		#region IEnumerable<DefinedNameBase> Members
		public IEnumerator<DefinedNameBase> GetEnumerator() {
			return WorksheetDefinedNamesCollection.GetEnumerator();
		}
		#endregion
		public void Clear() {
			DefinedNameCollectionClearCommand command = new DefinedNameCollectionClearCommand(collection.Workbook, scopeSheetId);
			command.Execute();
		}
		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return WorksheetDefinedNamesCollection.GetEnumerator();
		}
		#endregion
		#region ISupportsResetState Members
		public void Reset() {
			Clear();
		}
		public bool IsDefaultState() {
			return Count == 0;
		}
		#endregion
	}
}
