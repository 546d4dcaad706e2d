/*
 * Lists the possible owners of a border; None comes first and is the default value.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	public enum BorderOwner {
		None,
		Table,
		Cell,
		ConditionalFormatting,
		CustomTable
	}
}
