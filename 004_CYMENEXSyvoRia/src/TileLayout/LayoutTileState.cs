/*
 * Lists tile layout states, in which partial and full calculation each have an in-progress value
 * and a finished value.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	public enum LayoutTileState {
		None,
		CalculatingPartially,
		Partially,
		CalculatingFully,
		Fully
	}
}
