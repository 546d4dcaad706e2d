/*
 * Creates new formatted string parts within a workbook.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IFormattedStringItem {
		IFormattedStringItemPart AddNewFormattedStringItemPart();
		DocumentModel Workbook { get; }
	}
}
