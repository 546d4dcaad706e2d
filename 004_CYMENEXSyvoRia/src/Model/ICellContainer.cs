/*
 * Declares a cell owner that exposes its worksheet, its cells and an index-to-position lookup.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface ICellContainer {
		CellPosition GetCellPosition(int index);
		Worksheet Sheet { get; }
		ICellCollection Cells { get; }
	}
}
