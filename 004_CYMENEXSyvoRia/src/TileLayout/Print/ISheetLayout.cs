/*
 * Declares a printed sheet's layout: its sheet, page info, scale factor, pages, header and footer
 * layout, and unit converter.
 */
namespace CYMENEX.SyvoRia.TileLayout.Print {
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;

	public interface ISheetLayout {
		InternalSheetBase Sheet { get; }
		PageInfo PageInfo { get; }
		float ScaleFactor { get; }
		IEnumerable<Page> Pages { get; }
		HeaderFooterLayout HeaderFooter { get; }
		IConverter Converter { get; }
	}
}
