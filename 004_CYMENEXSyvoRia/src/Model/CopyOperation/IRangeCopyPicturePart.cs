/*
 * Adds a typed Copy for pictures, shifted by a cell offset.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyPicturePart : IRangeCopyBasePart {
		Picture Copy(Picture source, CellPositionOffset offset);
	}
}
