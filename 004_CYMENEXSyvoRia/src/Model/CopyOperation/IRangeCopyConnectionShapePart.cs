/*
 * Adds a typed Copy for connection shapes, shifted by a cell offset.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyConnectionShapePart : IRangeCopyBasePart {
		ConnectionShape Copy(ConnectionShape source, CellPositionOffset offset);
	}
}
