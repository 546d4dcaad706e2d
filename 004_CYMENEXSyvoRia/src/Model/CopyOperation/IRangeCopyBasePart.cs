/*
 * Drawing-object steps: remove a drawing, or move it by a cell offset.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyBasePart {
		void Remove(IDrawingObject drawing);
		void Move(IDrawingObject drawing, CellPositionOffset offset);
	}
}
