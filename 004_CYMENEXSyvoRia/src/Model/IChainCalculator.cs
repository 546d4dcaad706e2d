/*
 * Declares a chain calculator. Calculate takes a calculation mode and a CellsChain and returns a
 * CellsChain. Two lookups follow the Try pattern with a bool result and an out value, and one of
 * them is limited to a cell range. Calculating is a read-only flag.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office.Internal;
	using CYMENEX.SyvoRia.Diagnostics;
	using CYMENEX.SyvoRia.Model.DataValidation;
	using CYMENEX.SyvoRia.Model.History;
	using CYMENEX.SyvoRia.Model.Internal;
	using CYMENEX.SyvoRia.Options;
	using CYMENEX.SyvoRia.Scripting.Server;
	public interface IChainCalculator {
		bool Calculating { get; }
		bool CalculateAlwaysCellAffected { get; set; }
		bool MarkupCalculateAlwaysCells(CellsChain chain);
		CellsChain Calculate(ModelCalculationMode calculationMode, CellsChain chain);
		bool TryGetCalculatedValue(ICell cell, out VariantValue calculatedValue);
		bool TryGetCalculatedValueInRange(ICell cell, CellRangeBase range, out VariantValue calculatedValue);
	}
}
