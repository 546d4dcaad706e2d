/*
 * Maps a cell and a text to the text returned for that cell.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
	public interface ICellErrorTextProvider {
		string GetCellText(ICell cell, string text);
	}
}
