/*
 * Shared base for pivot commands that attach a formula to a calculated object, plus its subclass
 * for calculated items identified by field/item references. The object command accepts either a
 * formula string, parsed lazily during Validate, or a ready expression. It then runs the
 * expression through a filter, a subclass validation and a circular-reference check. The item
 * command supplies those hooks, checks its references against the cache, and on execution
 * invalidates the calculated cache of pivot tables sharing the cache. Each reported error goes
 * through HandleError, and a check stops validation only when the handler declines it.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region PivotCalculatedObjectCommandBase
	public abstract class PivotCalculatedObjectCommandBase : PivotTableErrorHandledCommand {
		/// <summary>
		/// Null until given to the constructor or parsed from formula in Validate; each constructor
		/// sets only one of expression and formula.
		/// </summary>
		ParsedExpression expression;
		readonly string formula;

		protected PivotCalculatedObjectCommandBase(PivotTable pivotTable, string formula, IErrorHandler errorHandler) : base(pivotTable, errorHandler) {
			this.formula = formula;
		}
		protected PivotCalculatedObjectCommandBase(PivotTable pivotTable, ParsedExpression expression, IErrorHandler errorHandler) : base(pivotTable, errorHandler) {
			this.expression = expression;
		}

		public ParsedExpression Expression { get { return expression; } }
		protected internal override bool Validate() {
			// An empty formula with no expression returns the handler's verdict at once and skips
			// the remaining checks.
			if (expression == null) {
				if (string.IsNullOrEmpty(formula))
					return HandleError(new ModelErrorInfo(ModelErrorType.InvalidFormula));
				expression = ParseExpression(formula);
				if (expression == null && !HandleError(new ModelErrorInfo(ModelErrorType.InvalidFormula)))
					return false;
			}
			ModelErrorType result = GetExpressionFilter().CheckExpression(expression);
			if (result != ModelErrorType.None && !HandleError(new ModelErrorInfo(result)))
				return false;
			result = ValidateExpression();
			if (result != ModelErrorType.None && !HandleError(new ModelErrorInfo(result)))
				return false;
			if (ExpressionHasCircularReferences() && !HandleError(new ModelErrorInfo(ModelErrorType.PivotCircularReference)))
				return false;
			return true;
		}
		protected virtual ParsedExpression ParseExpression(string formula) {
			WorkbookDataContext context = DocumentModel.DataContext;
			// Parsing happens against cell (0, 0) with this pivot table as current. The finally
			// block restores both, so a parse that throws leaves the shared data context as it
			// was.
			context.PushCurrentCell(0, 0);
			PivotTable previousPT = context.CurrentPivotTable;
			context.CurrentPivotTable = PivotTable;
			try {
				return context.ParseExpression(formula, OperandDataType.None, false);
			}
			finally {
				context.PopCurrentCell();
				context.CurrentPivotTable = previousPT;
			}
		}
		protected abstract bool ExpressionHasCircularReferences();
		protected abstract IExpressionFilter GetExpressionFilter();
		protected abstract ModelErrorType ValidateExpression();
	}
	#endregion

	#region PivotCalculatedItemCommandBase
	public abstract class PivotCalculatedItemCommandBase : PivotCalculatedObjectCommandBase {
		/// <summary>
		/// Each reference pairs a cache field index with an item index. FieldIndex reads the first
		/// one, so the list must not be empty.
		/// </summary>
		readonly List<PivotItemReference> references = new List<PivotItemReference>();

		protected PivotCalculatedItemCommandBase(PivotTable pivotTable, int fieldIndex, int sharedItemIndex, string formula, IErrorHandler errorHandler) : base(pivotTable, formula, errorHandler) {
			references.Add(new PivotItemReference(fieldIndex, sharedItemIndex));
		}
		protected PivotCalculatedItemCommandBase(PivotTable pivotTable, int fieldIndex, int sharedItemIndex, ParsedExpression expression, IErrorHandler errorHandler) : base(pivotTable, expression, errorHandler) {
			references.Add(new PivotItemReference(fieldIndex, sharedItemIndex));
		}
		protected PivotCalculatedItemCommandBase(PivotTable table, IEnumerable<PivotItemReference> references, string formula, IErrorHandler errorHandler) : base(table, formula, errorHandler) {
			this.references = new List<PivotItemReference>(references);
		}
		protected PivotCalculatedItemCommandBase(PivotTable table, IEnumerable<PivotItemReference> references, ParsedExpression expression, IErrorHandler errorHandler) : base(table, expression, errorHandler) {
			this.references = new List<PivotItemReference>(references);
		}

		protected List<PivotItemReference> References { get { return references; } }

		public int FieldIndex { get { return references[0].FieldIndex; } }
		protected abstract bool ValidateCalculatedField();
		protected abstract bool ValidateGroupedField();
		protected override IExpressionFilter GetExpressionFilter() {
			return PivotCacheFieldFormulaExpressionFilter.Instance;
		}
		protected override bool ExpressionHasCircularReferences() {
			return false;
		}
		/// <summary>
		/// Sets FieldIndex as the data context's current field before the base parse runs.
		/// </summary>
		protected override ParsedExpression ParseExpression(string formula) {
			DataContext.CurrentFieldIndex = FieldIndex;
			return base.ParseExpression(formula);
		}
		/// <summary>
		/// Each referenced field must be in range and used only once. With one reference, a grouped
		/// field goes to the subclass hook, and Int32.MinValue counts as calculated. With several
		/// references, only those pointing at calculated shared items count. At least one must
		/// count: references (1, 3) and (2, 0), where only field 2's item 0 is calculated, give a
		/// count of 1.
		/// </summary>
		protected internal override bool Validate() {
			if (!base.Validate())
				return false;
			List<int> fields = new List<int>();
			int calcItemCount = 0;
			foreach (PivotItemReference reference in References) {
				int fIndex = reference.FieldIndex;
				ValueChecker.CheckValue(fIndex, 0, PivotTable.Cache.CacheFields.Count - 1);
				if (fields.Contains(fIndex))
					Exceptions.ThrowInvalidOperationException("Item refrences cannot be from one field.");
				fields.Add(fIndex);
				IPivotCacheField cacheField = PivotTable.Cache.CacheFields[fIndex];
				if (cacheField.IsCalculated && !ValidateCalculatedField())
					return false;
				if (references.Count == 1) {
					if (cacheField.FieldGroup.Initialized && !ValidateGroupedField())
						return false;
					if (reference.ItemIndex!=Int32.MinValue && !IsCalculatedItem(cacheField, reference.ItemIndex))
						continue;
				}
				else if (!IsCalculatedItem(cacheField, reference.ItemIndex))
					continue;
				++calcItemCount;
			}
			if (calcItemCount == 0)
				Exceptions.ThrowInvalidOperationException("The specified item is not a Calculated Item.");
			return true;
		}
		bool IsCalculatedItem(IPivotCacheField field, int sharedItemIndex) {
			ValueChecker.CheckValue(sharedItemIndex, 0, field.SharedItems.Count - 1);
			return field.SharedItems[sharedItemIndex].IsCalculatedItem;
		}
		/// <summary>
		/// The expression may refer only to the referenced fields: the single reference's field,
		/// or, with several references, just those whose item is calculated. Visitor flags are
		/// checked in order, and positional references are rejected only when the table sorts by a
		/// data field.
		/// </summary>
		protected override ModelErrorType ValidateExpression() {
			List<PivotItemReference> tmp = References.Count == 1 ? References : References.FindAll((x) => PivotTable.Cache.CacheFields[x.FieldIndex].SharedItems[x.ItemIndex].IsCalculatedItem);
			List<int> fields = tmp.ConvertAll<int>((x) => x.FieldIndex);
			PivotCalculatedItemValidationVisitor visitor = new PivotCalculatedItemValidationVisitor(fields);
			visitor.Process(Expression);
			if (visitor.HasReferencesToMultipleItemNames)
				return ModelErrorType.PivotReferencesToMultipleItemNames;
			if (visitor.HasReferencesToOtherField)
				return ModelErrorType.PivotReferenceToAnotherField;
			if (visitor.HasPositionalReferences && PivotTable.HasSortingByDataField())
				return ModelErrorType.PivotPositionalReferences;
			return ModelErrorType.None;
		}
		protected internal override void ExecuteCore() {
			NotifyPivotTables();
		}
		protected void NotifyPivotTables() {
			foreach (Worksheet sheet in DocumentModel.Sheets)
				foreach (PivotTable table in sheet.PivotTables)
					if (table.Cache == PivotTable.Cache) {
						table.BeginTransaction(ErrorHandler);
						bool transactionSucceeded;
						try {
							// Invalidates the calculated cache only when every referenced field is
							// placed on an axis of this table.
							bool hasIndirectlyUsedCalculatedItem = true;
							foreach (PivotItemReference pivotItemReference in references)
								if (table.Fields[pivotItemReference.FieldIndex].Axis == PivotTableAxis.None) {
									hasIndirectlyUsedCalculatedItem = false;
									break;
								}
							if (hasIndirectlyUsedCalculatedItem)
								table.CalculationInfo.InvalidateCalculatedCache();
						}
						finally {
							// EndTransaction runs even if the body throws. A failed transaction
							// stops the loop, so later tables are not notified.
							transactionSucceeded = table.EndTransaction();
						}
						if (!transactionSucceeded)
							return;
					}
		}
	}
	#endregion
}
