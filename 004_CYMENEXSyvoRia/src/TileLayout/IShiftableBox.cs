/*
 * Declares a z-ordered box that wraps an object and can produce a box shifted by x and y offsets.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	public interface IShiftableBox<T> {
		T InnerObject { get; }
		IShiftableBox<T> CreateShifted(int offsetX, int offsetY);
		int ZOrder { get; }
	}
}
