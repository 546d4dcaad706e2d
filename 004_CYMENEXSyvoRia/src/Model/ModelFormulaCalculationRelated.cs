/*
 * Contracts and enums for formula calculation. ICalculationWaiter places itself into a CellsChain,
 * either at a FormulaInfo position through TryInsertInto, which reports success, or at the end,
 * and it exposes AllowsMerging beside MergeWith. IAdditivelyCalculateResult accepts pre-calculated
 * Aggregations.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public interface ICalculationWaiter {
		bool TryInsertInto(CellsChain where, FormulaInfo position);
		void AddToTheEndAndMarkUp(CellsChain where);
		bool AllowsMerging { get; }
		void MergeWith(ICalculationWaiter waiter);
	}
    public interface IAdditivelyCalculateResult {
		bool AddPreCalculation(Aggregations info);
    }
	public enum FakeParameterType {
		Number,
		Any,
		Reference,
		Array,
		Logical,
		Text
	}
	public enum FormulaDataState {
		ExpressionReady,
		Binary,
		String,
		XlsBinary
	}
	/// <summary>
	/// The values are distinct powers of two, so several can be combined with bitwise OR, for
	/// example 1 | 8 = 9, though no Flags attribute is present; FormulaState below follows the same
	/// scheme.
	/// </summary>
	public enum FormulaProperties {
		None = 0,
		HasVolatileFunction = 1,
		HasCustomFunction = 2,
		HasInternalFunction = 4,
		HasFunctionRTD = 8
	}
	public enum FormulaState {
		Default = 0,
		Dirty = 1,
		CalculateAlways = 2,
		StartNewDependencyLevel = 4,
		ChildChain = 8,
		SingleThread = 16,
		ArrayFormula = 32,
		Registered = 64
	}
	public enum FormulaType {
		Normal = 0,
		Array = 1,
		ArrayPart = 2,
		Shared = 3,
		None = 5
	}
}
