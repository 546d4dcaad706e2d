/*
 * Declares an enumerable, indexable set of pages for one sheet, with page addition, print info,
 * and separate total and printable page counts.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageSet : IEnumerable<Page> {
		Page this[int index] { get; }
		void AddPage(Page page);
		int PrintableCount { get; }
		int Count { get; }
		PagePrintInfo Info { get; }
		InternalSheetBase Sheet { get; }
	}
}
