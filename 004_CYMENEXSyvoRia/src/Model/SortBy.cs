/*
 * Sort keys: cell value, cell color, font color or icon.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SortBy
	public enum SortBy {
		Value,
		CellColor,
		FontColor,
		Icon,
	}
	#endregion
}
