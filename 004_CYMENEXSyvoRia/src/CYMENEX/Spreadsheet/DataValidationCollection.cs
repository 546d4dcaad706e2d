/*
 * Defines the contract for a sheet's data validation rules: adding a rule over a cell range with a
 * type, an optional operator and one or two criteria values, removing or clearing rules by item,
 * index or range, finding rules by cell, range or rule settings, and checking cells against them.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;
	using CYMENEX.Office;

	public interface DataValidationCollection : ISimpleCollection<DataValidation> {
		/// <summary>
		/// Of the three Add overloads, only this one takes a second criteria value, and the
		/// shortest one omits the operator.
		/// </summary>
		DataValidation Add(CellRange range, DataValidationType validationType, DataValidationOperator validationOperator, ValueObject criteria, ValueObject criteria2);
		DataValidation Add(CellRange range, DataValidationType validationType, DataValidationOperator validationOperator, ValueObject criteria);
		DataValidation Add(CellRange range, DataValidationType validationType, ValueObject criteria);
		bool Remove(DataValidation item);
		void RemoveAt(int index);
		void Clear();
		void Clear(CellRange range);
		bool Contains(DataValidation item);
		int IndexOf(DataValidation item);
		DataValidation GetDataValidation(Cell cell);
		IList<DataValidation> GetDataValidations(CellRange range);
		IList<DataValidation> GetDataValidations(DataValidationType validationType, DataValidationOperator validationOperator, ValueObject criteria, ValueObject criteria2);
		bool Validate(Cell cell);
		bool Validate(Cell cell, CellValue newValue);
		IEnumerable<Cell> GetInvalidCells();
	}
}
