/*
 * Creates a defined name in the workbook scope or in one sheet's scope and stores it in Result.
 * Lookups key the scope as sheet id plus one, so workbook scope (-1) maps to 0 and sheet 3 maps to
 * 4. An "inner" name with the same text in the target scope takes the new definition and stops
 * being inner. An inner name in the other scope has its dependent cells handed over through a
 * history item before it may be removed.
 */
namespace CYMENEX.SyvoRia.Model {
	using System.Collections.Generic;
	using CYMENEX.Office.History;
	using CYMENEX.SyvoRia.Model.History;
	using CYMENEX.SyvoRia.Utils;

	public class DefinedNameCreateCommand : SpreadsheetModelCommand {
		#region Fields
		private readonly string name;
		private readonly string reference;
		private readonly ParsedExpression expression;
		private readonly int scopedSheetId;
		bool allowNullExpression;
		#endregion

		/// <summary>
		/// Both public constructors go through this one, and each then sets exactly one of
		/// reference and expression. Wherever a definition is applied, expression is used when it
		/// is non-null and the reference text is used otherwise.
		/// </summary>
		DefinedNameCreateCommand(DocumentModel workbook, string name, int scopedSheetId)
			: base(workbook) {
			this.name = name;
			this.scopedSheetId = scopedSheetId;
		}
		public DefinedNameCreateCommand(DocumentModel workbook, string name, string reference, int scopedSheetId)
			: this(workbook, name, scopedSheetId) {
			this.reference = reference;
		}
		public DefinedNameCreateCommand(DocumentModel workbook, string name, ParsedExpression expression, int scopedSheetId)
			: this(workbook, name, scopedSheetId) {
			this.expression = expression;
		}

		/// <summary>
		/// When this is true, AddOrUpdateDefinedName accepts a name whose expression is null
		/// instead of throwing.
		/// </summary>
		public bool AllowNullExpression { get => allowNullExpression; set => allowNullExpression = value; }

		protected internal override void ExecuteCore() {
			DefinedName namedFormula;
			// A name found in the target scope that is not inner is left unchanged here and still
			// becomes the result.
			if (this.DocumentModel.DefinedNames.TryGetItemByScopedName(this.name, this.scopedSheetId + 1, out namedFormula) && namedFormula.IsInner) {
				if (this.expression == null)
					namedFormula.SetReference(this.reference);
				else
					namedFormula.Expression = this.expression;
				namedFormula.IsInner = false;
			}
			// Workbook-scope case: all cells using an inner name with this text on the active
			// sheet move to the target, and that sheet-level name is removed.
			if (this.scopedSheetId == -1) {
				if (this.DocumentModel.ActiveSheet != null) {
					DefinedName activeLevelFormula;
					if (this.DocumentModel.DefinedNames.TryGetItemByScopedName(this.name, this.DocumentModel.ActiveSheet.SheetId + 1, out activeLevelFormula) && activeLevelFormula.IsInner) {
						List<CellKey> reallocate = new List<CellKey>();
						foreach (ICell cell in activeLevelFormula.CellsUsingThis)
							reallocate.Add(cell.Key);
						bool isCreated;
						// isCreated is true when the target came from the first lookup and false
						// when it is built here. A name built here is added to the collection only
						// after the cells have been reallocated.
						if (namedFormula == null) {
							isCreated = false;
							namedFormula = CreateDefinedName();
						}
						else
							isCreated = true;
						ReallocateCellsUsingThis(activeLevelFormula, namedFormula, reallocate);
						if (!isCreated)
							namedFormula = AddOrUpdateDefinedName(namedFormula);
						this.DocumentModel.DefinedNames.Remove(activeLevelFormula);
					}
				}
			}
			else {
				DefinedName workbookLevelDefinedName;
				// Sheet-scope case: only the cells on this sheet move away from an inner
				// workbook-level name. That name is removed once no cells use it.
				if (this.DocumentModel.DefinedNames.TryGetItemByScopedName(this.name, 0, out workbookLevelDefinedName) && workbookLevelDefinedName.IsInner) {
					List<CellKey> reallocate = new List<CellKey>();
					foreach (ICell cell in workbookLevelDefinedName.CellsUsingThis) {
						if (cell.SheetId == this.scopedSheetId)
							reallocate.Add(cell.Key);
					}
					bool isCreated;
					if (namedFormula == null) {
						isCreated = false;
						namedFormula = CreateDefinedName();
					}
					else
						isCreated = true;
					ReallocateCellsUsingThis(workbookLevelDefinedName, namedFormula, reallocate);
					if (!isCreated)
						namedFormula = AddOrUpdateDefinedName(namedFormula);
					if (workbookLevelDefinedName.CellsUsingThis.Count == 0)
						this.DocumentModel.DefinedNames.Remove(workbookLevelDefinedName);
				}
			}
			if (namedFormula == null) {
				namedFormula = CreateDefinedName();
				namedFormula = AddOrUpdateDefinedName(namedFormula);
			}
			else {
				// An existing name that has dependents gets its using cells marked.
				if (namedFormula.CellsUsingThis.Count > 0 || namedFormula.DefinedNamesUsingThis.Count > 0) {
					namedFormula.MarkupUsingCells();
				}
			}
			this.Result = namedFormula;
		}
		protected internal override void ApplyChanges() {
		}
		void ReallocateCellsUsingThis(DefinedName source, DefinedName destination, List<CellKey> reallocate) {
			if (reallocate.Count > 0) {
				// The history item is recorded first and executed after.
				DocumentHistory history = this.DocumentModel.DataContext.Workbook.History;
				DefinedNameReallocateDependentCellsHistoryItem item = new DefinedNameReallocateDependentCellsHistoryItem(this.DocumentModel, source, destination, reallocate);
				history.Add(item);
				item.Execute();
			}
		}
		DefinedName CreateDefinedName() {
			DefinedName definedName;
			if (this.expression == null)
				definedName = new DefinedName(this.DocumentModel, this.name, this.reference, this.scopedSheetId);
			else
				definedName = new DefinedName(this.DocumentModel, this.name, this.expression, this.scopedSheetId);
			return definedName;
		}
		DefinedName AddOrUpdateDefinedName(DefinedName definedName) {
			// This throws unless there is an expression or AllowNullExpression is set. If the
			// scope already holds the name, that instance keeps its identity and only takes the
			// new expression, and it is the one returned.
			if (definedName.Expression == null && !this.allowNullExpression)
				SpreadsheetExceptions.ThrowInvalidExpressionWithinDefinedNameException();
			DefinedName outDefinedName;
			if (this.DocumentModel.DefinedNames.TryGetItemByScopedName(definedName.Name, definedName.ScopedSheetId + 1, out outDefinedName)) {
				outDefinedName.Expression = definedName.Expression;
				return outDefinedName;
			}
			else {
				this.DocumentModel.DefinedNames.Add(definedName);
				return definedName;
			}
		}
	}
}
