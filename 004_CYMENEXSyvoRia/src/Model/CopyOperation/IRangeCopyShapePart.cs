/*
 * Adds a typed Copy for model shapes, shifted by a cell offset.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyShapePart : IRangeCopyBasePart {
		ModelShape Copy(ModelShape source, CellPositionOffset offset);
	}
}
