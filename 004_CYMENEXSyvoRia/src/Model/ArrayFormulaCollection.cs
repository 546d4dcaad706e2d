/*
 * Event payloads for changes to a worksheet's array formulas: an add carries the formula itself, a
 * remove carries its index, and a clear carries only the worksheet. Every one of them rests on the
 * worksheet-bound base, so a null worksheet is rejected first.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Utils;

	#region ArrayFormulaAddEventArgs
	public class ArrayFormulaAddEventArgs : WorksheetsObjectChangedEventArgsBase {
		public ArrayFormulaAddEventArgs(Worksheet worksheet, ArrayFormula arrayFormula)
			: base(worksheet) {
            Guard.ArgumentNotNull(arrayFormula, nameof(arrayFormula));
			this.ArrayFormula = arrayFormula;
		}
		public ArrayFormula ArrayFormula { get; }
	}
	#endregion
	#region ArrayFormulaRemoveEventArgs
	/// <summary>
	/// The index check comes from the base, so a negative index is rejected at construction.
	/// </summary>
	public class ArrayFormulaRemoveEventArgs : WorksheetsObjectChangedEventArgs {
		public ArrayFormulaRemoveEventArgs(Worksheet worksheet, int index)
			: base(worksheet, index) {
		}
	}
	#endregion
	#region ArrayFormulaCollectionClearEventArgs
	public class ArrayFormulaCollectionClearEventArgs : WorksheetsObjectChangedEventArgsBase {
		public ArrayFormulaCollectionClearEventArgs(Worksheet worksheet)
			: base(worksheet) {
		}
	}
	#endregion
}
