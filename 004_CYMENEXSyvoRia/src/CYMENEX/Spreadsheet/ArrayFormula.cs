/*
 * Declares the public contract for array formulas: each one pairs a range with its formula text.
 * The collection contract adds lookup, removal by index, range or instance, and creation from a
 * range and a formula string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.Spreadsheet {
	#region ArrayFormula
	public interface ArrayFormula {
		CellRange Range { get; }
		string Formula { get; }
	}
	#endregion
	#region ArrayFormulaCollection
	public interface ArrayFormulaCollection : CYMENEX.Office.ISimpleCollection<ArrayFormula>, IEnumerable<ArrayFormula>, ICollection {
		void RemoveAt(int index);
		void Remove(CellRange range);
		void Remove(ArrayFormula arrayFormula);
		int IndexOf(ArrayFormula arrayFormula);
		void Clear();
		/// <summary>
		/// Creates and returns the array formula for the given range and formula text.
		/// </summary>
		ArrayFormula Add(CellRange range, string formula);
		bool Contains(ArrayFormula arrayFormula);
	}
	#endregion
}
