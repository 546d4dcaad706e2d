/*
 * Renames a defined name. Formulas across the document that use the old name within its scope are
 * rewritten first. The name change is then recorded and executed through history, and slicers,
 * timelines, the scoping sheet's query tables, the internal API and schema listeners are told in
 * that order.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office.History;
    using CYMENEX.SyvoRia.Model.History;

	public class DefinedNameRenamedCommand : SpreadsheetModelCommand {
		#region Fields

		private readonly DefinedName definedName;
		private readonly string newName;

		#endregion

		public DefinedNameRenamedCommand(DefinedName definedName, string newName)
			: base(definedName.Workbook) {
			this.definedName = definedName;
			this.newName = newName;
		}

		protected internal override void ExecuteCore() {
			// The old name is read before the history item runs, because every later notification
			// still needs it.
			string oldName = this.definedName.Name;
			DefinedNameRenamedFormulaWalker walker = new DefinedNameRenamedFormulaWalker(oldName, this.newName, this.definedName.ScopedSheetId, this.DocumentModel.DataContext);
			walker.Walk(this.DocumentModel);

			DocumentHistory history = this.DocumentModel.History;
			DefinedNameChangeNameHistoryItem item = new DefinedNameChangeNameHistoryItem(this.definedName, oldName, this.newName);
			history.Add(item);
			item.Execute();
			SlicerNotifications.OnDefinedNameRenamed(this.definedName, oldName);
			TimelineNotifications.OnDefinedNameRenamed(this.definedName, oldName);
			// A workbook-level name (-1) has no sheet whose query tables need telling.
			if (this.definedName.ScopedSheetId != -1)
				this.DocumentModel.Sheets.GetById(this.definedName.ScopedSheetId).QueryTables?.OnDefinedNameRenamed(this.definedName, oldName);
			this.DocumentModel.InternalAPI.OnAfterDefinedNameRenamed(this.definedName.Workbook, this.definedName, oldName, this.newName);
			this.DocumentModel.RaiseSchemaChanged();
		}
		protected internal override void ApplyChanges() {
		}
	}
}
