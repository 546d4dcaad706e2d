/*
 * A range involved in a formula, with a visitor that tells plain formula ranges from array formula
 * ranges.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
	public interface IFormulaInvolvedRange {
		CellRangeBase Range { get; }
		void Visit(IFormulaInvolvedRangeVisitor visitor);
	}
	public interface IFormulaInvolvedRangeVisitor {
		void Visit(FormulaInvolvedRange referencedRange);
		void Visit(ArrayFormulaInvolvedRange referencedRange);
	}
}
