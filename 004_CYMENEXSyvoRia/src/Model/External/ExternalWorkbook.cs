/*
 * Holds the worksheet and defined-name collections of an external workbook and copies them from
 * another external workbook. Worksheet copying rebuilds each source sheet by name under this
 * workbook and then copies its contents. Defined-name copying clears the target first and then
 * adds a clone of each source name. Names raise a name-changed event only when handlers are
 * attached.
 */
namespace CYMENEX.SyvoRia.Model.External {
	using System;
	using System.Collections.Generic;
	using CYMENEX.Office;
	using CYMENEX.SyvoRia.Utils;

#region ExternalWorksheetCollection
	public class ExternalWorksheetCollection : WorksheetCollectionBase<ExternalWorksheet>, IExternalWorksheetCollection, ISupportsCopyFrom<IExternalWorksheetCollection> {
		public ExternalWorksheetCollection(ExternalWorkbook workbook)
			: base(workbook) {
			// Sheet names are compared with the ordinal comparer, which is case-sensitive and
			// culture-independent.
			SetNameComparer(StringComparer.Ordinal);
		}
		#region ISupportsCopyFrom<IExternalWorksheetCollection> Members
		/// <summary>
		/// Existing sheets are kept, and the source sheets are appended in the order GetRange
		/// returns them.
		/// </summary>
		public void CopyFrom(IExternalWorksheetCollection source) {
			List<ExternalWorksheet> sourceWorksheets = source.GetRange();
			foreach (ExternalWorksheet worksheet in sourceWorksheets) {
				ExternalWorksheet newWorksheet = new ExternalWorksheet(Workbook, worksheet.Name);
				// The new sheet is added before its contents are copied, so it already belongs to
				// this collection while its CopyFrom runs.
				Add(newWorksheet);
				newWorksheet.CopyFrom(worksheet);
			}
		}
		#endregion
		#region IExternalWorksheetCollection Members
		void IExternalWorksheetCollection.ForEach(Action<ExternalWorksheet> action) {
			base.ForEach(action);
		}
		#endregion
	}
#endregion

#region ExternalDefinedName
	public class ExternalDefinedName : DefinedNameBase, ISpreadsheetNamedObject {
		NameChangedEventHandler onNameChanged;
		public ExternalDefinedName(string name, ExternalWorkbook workbook, string reference, int scopedSheetId)
			: base(name, workbook, reference, scopedSheetId) {
		}
		public ExternalDefinedName(string name, ExternalWorkbook workbook, ParsedExpression expression, int scopedSheetId)
			: base(name, workbook, expression, scopedSheetId) {
		}
		protected internal new ExternalWorkbook Workbook { get { return (ExternalWorkbook)base.Workbook; } }
		#region ISpreadsheetNamedObject Members
		public event NameChangedEventHandler NameChanged { add { onNameChanged += value; } remove { onNameChanged -= value; } }
		/// <summary>
		/// Raises NameChanged with the new and old names; when there are no subscribers, no event
		/// args are created.
		/// </summary>
		protected internal void RaiseNameChanged(string name, string oldName) {
			if (onNameChanged != null) {
				NameChangedEventArgs args = new NameChangedEventArgs(name, oldName);
				onNameChanged(this, args);
			}
		}
		#endregion
		/// <summary>
		/// Builds a copy bound to the same workbook, name and scope; a null expression stays null,
		/// and any other expression is cloned.
		/// </summary>
		protected internal override DefinedNameBase Clone() {
			ParsedExpression expression = null;
			if (Expression != null)
				expression = Expression.Clone();
			return new ExternalDefinedName(Name, Workbook, expression, ScopedSheetId);
		}
	}
#endregion

#region ExternalDefinedNameCollection
	public class ExternalDefinedNameCollection : NamedItemCollection<ExternalDefinedName>, IDefinedNameCollection {
		/// <summary>
		/// Replaces all current names: the collection is cleared first, then each source name is
		/// cloned and added in enumeration order.
		/// </summary>
		public void CopyFrom(ExternalDefinedNameCollection definedNames) {
			Clear();
			foreach (ExternalDefinedName name in definedNames)
				Add((ExternalDefinedName)name.Clone());
		}
		public int AddWithoutHistoryAndNotifications(DefinedNameBase item) {
			return Add((ExternalDefinedName)item);
		}
		/// <summary>
		/// Adapts the typed lookup to the DefinedNameBase out parameter; result receives whatever
		/// the typed lookup produced.
		/// </summary>
		public new bool TryGetItemByName(string name, out DefinedNameBase result) {
			ExternalDefinedName value = null;
			bool success = base.TryGetItemByName(name, out value);
			result = value;
			return success;
		}
		#region IEnumerable<DefinedNameBase> Members
		IEnumerator<DefinedNameBase> IEnumerable<DefinedNameBase>.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
		public bool Contains(ScopedName name) {
			return Contains(name.Name);
		}
		/// <summary>
		/// The scope argument is not consulted; matching is by name alone, as in the other Contains
		/// overloads.
		/// </summary>
		public bool Contains(string name, int scope) {
			return Contains(name);
		}
		public bool Contains(DefinedName definedName) {
			return Contains(definedName.Name);
		}
	}
#endregion
}
