/*
 * Cell walker that resets the content version of each formula cell to the given initial value.
 * Cells without formulas, and cells whose version is 16383, are left untouched.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.Model
{
	#region ResetCellContentVersionCellsWalker
	public class ResetCellContentVersionCellsWalker : WorkBookCellsWalker
	{
		short initialContentVersion;
		public ResetCellContentVersionCellsWalker(short initialContentVersion)
		{
			this.initialContentVersion = initialContentVersion;
		}
		public override void Walk(ICell cell)
		{
			if (cell.HasFormula)
				if (cell.FormulaInfo.ContentVersion != 16383)
					cell.FormulaInfo.ContentVersion = this.initialContentVersion;
		}
	}
	#endregion
}
