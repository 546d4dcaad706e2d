/*
 * Adds a calculated field to a pivot cache and then to each pivot table that uses that cache.
 * Validate reports a duplicate name through the error handler and stops if the handler declines
 * it. ExecuteCore then settles the final name and appends a non-database cache field that holds
 * the parsed expression. It then gives every pivot table that shares the cache, on any sheet, a
 * matching pivot field inside that table's own transaction.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Model {
	public class PivotAddCalculatedFieldCommand : PivotCalculatedFieldCommandBase {
		PivotCacheField cacheField;
		/// <summary>
		/// Stays null with the formula-only and expression constructors, and ExecuteCore then asks
		/// the naming service for a fresh name.
		/// </summary>
		string name;
		public PivotAddCalculatedFieldCommand(PivotTable pivotTable, string name, string formula, IErrorHandler errorHandler)
			: this(pivotTable, formula, errorHandler) {
			this.name = name;
		}
		public PivotAddCalculatedFieldCommand(PivotTable pivotTable, string formula, IErrorHandler errorHandler)
			: base(pivotTable, formula, errorHandler) {
		}
		public PivotAddCalculatedFieldCommand(PivotTable pivotTable, ParsedExpression expression, IErrorHandler errorHandler)
			: base(pivotTable, expression, errorHandler) {
		}
		protected internal override bool Validate() {
			if (IsNameAlreadyExist(name))
				if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotItemOrFieldWithSameNameExist)))
					return false;
			return base.Validate();
		}
		protected internal override void ExecuteCore() {
			// An empty name can only come from the naming service, so ExecuteCore throws when that
			// service is absent; a name already in use is passed to the same service.
			if (string.IsNullOrEmpty(name)) {
				if (!CreateName())
					throw new InvalidOperationException("Name for the Pivot Calculated Field can not be assigned: service is missing.");
			} else if (IsNameAlreadyExist(name))
				CreateName();
			CreateCalculatedPivotCacheField();
			CreatePivotFieldsAtRelatedPivotTables();
		}
		bool CreateName() {
			IPivotCalculatedFieldNameCreationService service = DocumentModel.GetService<IPivotCalculatedFieldNameCreationService>();
			if (service == null)
				return false;
			// Both service calls receive this table's existing field names, which the resulting
			// name is meant to avoid.
			string[] names = PivotTable.Fields.GetExistingNames();
			if (string.IsNullOrEmpty(name))
				name = service.GetNewName(names);
			else
				name = service.GetUniqueName(name, names);
			return true;
		}
		void CreatePivotFieldsAtRelatedPivotTables() {
			foreach (Worksheet sheet in DocumentModel.Sheets)
				foreach (PivotTable table in sheet.PivotTables)
					if (table.Cache == PivotTable.Cache)
						CreateCalculatedPivotField(table);
		}
		void CreateCalculatedPivotField(PivotTable pivotTable) {
			pivotTable.BeginTransaction(ErrorHandler);
			try {
				PivotField field = pivotTable.CreateCalculatedField();
				pivotTable.Fields.Add(field);
			} finally {
				pivotTable.EndTransaction();
			}
		}
		void CreateCalculatedPivotCacheField() {
			// Runs before CreatePivotFieldsAtRelatedPivotTables in ExecuteCore, so the shared
			// cache already holds the new field when each table adds its own.
			cacheField = new PivotCacheField(DocumentModel, name);
			cacheField.DatabaseField = false;
			cacheField.Expression = Expression;
			this.PivotTable.Cache.CacheFields.Add(cacheField);
		}
		/// <summary>
		/// Uses an exact, case-sensitive comparison against this table's field names; a null name
		/// matches only a null entry.
		/// </summary>
		public bool IsNameAlreadyExist(string name) {
			string[] fieldNames = PivotTable.Fields.GetExistingNames();
			foreach (string str in fieldNames)
				if (str == name)
					return true;
			return false;
		}
	}
}
