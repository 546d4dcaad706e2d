/*
 * Clears every defined name in one scope, either the workbook (sheet id -1) or a single sheet, as
 * one undoable step. The names are captured when the command is built and checked by Validate.
 * ExecuteCore then runs inside a pushed notification context: a before-formulas history item,
 * per-name notifications, the removal, a calculation-chain update and an after-formulas history
 * item. The context is popped even if a step throws.
 */
namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;
	using System.Linq;
    using CYMENEX.SyvoRia.Model.History;
	using CYMENEX.SyvoRia.Services;
    using CYMENEX.Office.History;
	using CYMENEX.Office.Utils;

    #region DefinedNameCollectionClearCommand
    public class DefinedNameCollectionClearCommand : SpreadsheetModelCommand {
        public DefinedNameCollectionClearCommand(DocumentModel workbook, int scopedSheetId)
            : base(workbook) {
            // A value of -1 selects the workbook-level names, and any other value is a sheet id.
            // ToList copies the names, so this list stays fixed while the model's own collection
            // changes.
            if (scopedSheetId == -1)
                Collection = DocumentModel.DefinedNames.GetDefinedNamesForWorkbook().ToList();
            else
                Collection = DocumentModel.DefinedNames.GetDefinedNamesForSheet(scopedSheetId).ToList();
            ScopedSheetId = scopedSheetId;
        }
        #region Fields
        List<DefinedName> Collection { get; }
        int ScopedSheetId { get; }
        #endregion
        protected override internal bool Validate() {
            // Only sheet-scoped clears are checked, so a workbook-scope clear always passes. A
            // single name that cannot be removed fails the whole command.
            if (ScopedSheetId != -1) {
                foreach (DefinedName item in Collection) {
                    if (!DefinedNameRemoveCommand.CanRemoveDefinedName(DocumentModel, item))
                        return false;
                }
            }
            return true;
        }
        protected internal override void ExecuteCore() {
            // An empty scope does nothing: no context is pushed and no history items are added.
            if (Collection == null || Collection.Count <= 0)
                return;
            DefinedNamesClearedNotificationContext notificationContext = new DefinedNamesClearedNotificationContext(ScopedSheetId, DocumentModel.DataContext);
            DocumentModel.DataContext.PushNotificationContext(notificationContext);
            try {
                // The before item is executed and recorded ahead of any change, and the after item
                // only follows the removal and the calculation-chain update.
                DocumentFormulasChangedBeforeHistoryItem changeNotificationBeforeItem = new DocumentFormulasChangedBeforeHistoryItem(DocumentModel, notificationContext);
                changeNotificationBeforeItem.Execute();
                DocumentModel.History.Add(changeNotificationBeforeItem);
                PushDefinedNames(notificationContext);
                RemoveDefinedName();
                DocumentModel.CalculationChain.OnAfterDefinedNameRemoved(notificationContext);
                DocumentFormulasChangedAfterHistoryItem changeNotificationAfterItem = new DocumentFormulasChangedAfterHistoryItem(DocumentModel, notificationContext);
                changeNotificationAfterItem.Execute();
                DocumentModel.History.Add(changeNotificationAfterItem);
            }
            finally {
                DocumentModel.DataContext.PopNotificationContext();
            }
        }
        void PushDefinedNames(DefinedNamesClearedNotificationContext notificationContext) {
            foreach (DefinedName definedName in Collection) {
                // Each name's key and current expression are stored in the context while both are
                // still readable. Query tables are told only for sheet-scoped clears.
                notificationContext.PushChangedDefinedName(new DefinedNameKey(definedName.Name, definedName.ScopedSheetId), definedName.Expression);
                SlicerNotifications.OnDefinedNameRemoved(definedName);
                TimelineNotifications.OnDefinedNameRemoved(definedName);
                if (this.ScopedSheetId != -1)
                    this.DocumentModel.Sheets.GetById(this.ScopedSheetId).QueryTables.OnDefinedNameRemoved(definedName);
            }
        }
        protected void RemoveDefinedName() {
            for (int i = Collection.Count - 1; i >= 0; i--) {
                DefinedName definedName = Collection[i];
                // A name still used by cells or by other names stays in the collection with its
                // expression set to null. Only unused names have their using cells marked up and
                // are removed.
                if (definedName.CellsUsingThis.Count > 0 || definedName.DefinedNamesUsingThis.Count > 0)
                    definedName.Expression = null;
                else {
                    definedName.MarkupUsingCells();
                    this.DocumentModel.DefinedNames.Remove(definedName);
                }
            }
        }
        protected internal override void ApplyChanges() {
        }
    }
    #endregion
}
