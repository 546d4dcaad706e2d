/*
 * Adds Copy for charts by an offset, updating references unless told not to.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyChartPart : IRangeCopyBasePart {
		IChartBase Copy(IChartBase source, CellPositionOffset offset, bool updateReferences = true);
	}
}
