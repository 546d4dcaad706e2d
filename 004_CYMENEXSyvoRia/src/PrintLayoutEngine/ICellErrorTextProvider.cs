/*
 * Produces display text for a cell from a given input text.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region ICellErrorTextProvider
	public interface ICellErrorTextProvider {
		string GetCellText(ICell cell, string text);
	}
	#endregion
}
