/*
 * Adds a typed Copy for group shapes, shifted by a cell offset.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyGroupShapePart : IRangeCopyBasePart {
		GroupShape Copy(GroupShape source, CellPositionOffset offset);
	}
}
