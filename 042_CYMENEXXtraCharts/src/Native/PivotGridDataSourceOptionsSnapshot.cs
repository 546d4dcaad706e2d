/*
 * Holds a read-only copy of thirteen pivot grid data-source options (ten flags and three integers)
 * so they can be written back later. Create captures them from a grid, and RestoreOptions
 * reapplies them in one locked batch.
 */
using CYMENEX.Data.ChartDataSources;

namespace CYMENEX.XtraCharts.Native
{
public class PivotGridDataSourceOptionsSnapshot
	{
	private readonly bool retrieveDataByColumns;
	private readonly bool retrieveEmptyCells;
	private readonly bool selectionOnly;
	private readonly bool singlePageOnly;
	private readonly bool retrieveColumnTotals;
	private readonly bool retrieveColumnGrandTotals;
	private readonly bool retrieveColumnCustomTotals;
	private readonly bool retrieveRowTotals;
	private readonly bool retrieveRowGrandTotals;
	private readonly bool retrieveRowCustomTotals;
	private readonly int maxAllowedSeriesCount;
	private readonly int maxAllowedPointCountInSeries;
	private readonly int updateDelay;

	/// <summary>
	/// Returns null for a null grid, so callers must check the snapshot before calling
	/// RestoreOptions on it.
	/// </summary>
	public static PivotGridDataSourceOptionsSnapshot Create(IPivotGrid pivotGrid)
		{
		if(pivotGrid != null)
			return new PivotGridDataSourceOptionsSnapshot(pivotGrid);
		return null;
		}

	private PivotGridDataSourceOptionsSnapshot(IPivotGrid pivotGrid)
		{
		this.retrieveDataByColumns = pivotGrid.RetrieveDataByColumns;
		this.retrieveEmptyCells = pivotGrid.RetrieveEmptyCells;
		this.selectionOnly = pivotGrid.SelectionOnly;
		this.singlePageOnly = pivotGrid.SinglePageOnly;
		this.retrieveColumnTotals = pivotGrid.RetrieveColumnTotals;
		this.retrieveColumnGrandTotals = pivotGrid.RetrieveColumnGrandTotals;
		this.retrieveColumnCustomTotals = pivotGrid.RetrieveColumnCustomTotals;
		this.retrieveRowTotals = pivotGrid.RetrieveRowTotals;
		this.retrieveRowGrandTotals = pivotGrid.RetrieveRowGrandTotals;
		this.retrieveRowCustomTotals = pivotGrid.RetrieveRowCustomTotals;
		this.maxAllowedSeriesCount = pivotGrid.MaxAllowedSeriesCount;
		this.maxAllowedPointCountInSeries = pivotGrid.MaxAllowedPointCountInSeries;
		this.updateDelay = pivotGrid.UpdateDelay;
		}

	public void RestoreOptions(IPivotGrid pivotGrid)
		{
		if(pivotGrid == null)
			return;
		// List-change notifications are locked while the thirteen setters run, and the finally
		// block unlocks them even if a setter throws, so the grid is never left locked.
		pivotGrid.LockListChanged();
		try {
			pivotGrid.RetrieveDataByColumns = this.retrieveDataByColumns;
			pivotGrid.RetrieveEmptyCells = this.retrieveEmptyCells;
			pivotGrid.SelectionOnly = this.selectionOnly;
			pivotGrid.SinglePageOnly = this.singlePageOnly;
			pivotGrid.RetrieveColumnTotals = this.retrieveColumnTotals;
			pivotGrid.RetrieveColumnGrandTotals = this.retrieveColumnGrandTotals;
			pivotGrid.RetrieveColumnCustomTotals = this.retrieveColumnCustomTotals;
			pivotGrid.RetrieveRowTotals = this.retrieveRowTotals;
			pivotGrid.RetrieveRowGrandTotals = this.retrieveRowGrandTotals;
			pivotGrid.RetrieveRowCustomTotals = this.retrieveRowCustomTotals;
			pivotGrid.MaxAllowedSeriesCount = this.maxAllowedSeriesCount;
			pivotGrid.MaxAllowedPointCountInSeries = this.maxAllowedPointCountInSeries;
			pivotGrid.UpdateDelay = this.updateDelay;
			}
		finally {
			pivotGrid.UnlockListChanged();
			}
		}
	}
}
