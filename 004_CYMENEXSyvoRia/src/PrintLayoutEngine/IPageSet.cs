using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageSet : IEnumerable<Page> {
		Page this[int index] { get; }
		int Count { get; }
		int PrintableCount { get; }
		PagePrintInfo Info { get; }
		InternalSheetBase Sheet { get; }
		void AddPage(Page page);
	}
	public class PageSet : IPageSet {
		readonly Office.Utils.ChunkedList<Page> innerList;
		readonly CellRange printRange;
		readonly PagePrintInfo info;
		int printableCount;
		public PageSet(CellRange printRange, PagePrintInfo info) {
			Guard.ArgumentNotNull(printRange, "printRange");
			this.printRange = printRange;
			this.info = info;
			this.printableCount = -1;
			this.innerList = new CYMENEX.Office.Utils.ChunkedList<Page>();
		}
		#region Properties
		public Page this[int index] { get { return innerList[index]; } }
		public int Count { get { return innerList.Count; } }
		public CellRange PrintRange { get { return printRange; } }
		public PagePrintInfo Info { get { return info; } }
		public InternalSheetBase Sheet { get { return (InternalSheetBase)printRange.Worksheet; } }
		public int PrintableCount {
			get {
				if (printableCount >= 0)
					return printableCount;
				printableCount = CalculatePrintablePagesCount();
				return printableCount;
			}
		}
		public int RepeatedAreaPageCount { get; set; }
		#endregion
		public void AddPage(Page page) {
			innerList.Add(page);
		}
		int CalculatePrintablePagesCount() {
			int pagesCount = innerList.Count;
			for (int pageIndex = pagesCount - 1; pageIndex >= 0; pageIndex--) {
				Page page = innerList[pageIndex];
				if (page.IsRepeatedArea)
					continue;
				if (CheckPrintablePage(page))
					return pageIndex - RepeatedAreaPageCount + 1;
			}
			return 0;
		}
		bool CheckPrintablePage(Page page) {
			if (!page.Content.IsEmpty)
				return true;
			if (!info.HasPrintArea)
				return false;
			PageGrid columns = page.GridColumns;
			PageGrid rows = page.GridRows;
			int firstColumnIndex = columns.First.ModelIndex;
			int lastColumnIndex = columns.Last.ModelIndex;
			int firstRowIndex = rows.First.ModelIndex;
			int lastRowIndex = rows.Last.ModelIndex;
			return printRange.ContainsCell(firstColumnIndex, firstRowIndex) ||
				   printRange.ContainsCell(lastColumnIndex, firstRowIndex) ||
				   printRange.ContainsCell(firstColumnIndex, lastRowIndex) ||
				   printRange.ContainsCell(lastColumnIndex, lastRowIndex);
		}
		#region IEnumerable<Page> Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return innerList.GetEnumerator();
		}
		public IEnumerator<Page> GetEnumerator() {
			return innerList.GetEnumerator();
		}
		#endregion
	}
#if DEBUG
	public class SimplePageSet : List<Page>, IPageSet {
		readonly InternalSheetBase sheet;
		readonly PagePrintInfo info;
		public SimplePageSet(InternalSheetBase sheet, PagePrintInfo info) {
			Guard.ArgumentNotNull(sheet, "sheet");
			this.sheet = sheet;
			this.info = info;
		}
		public int PrintableCount { get { return CalculatePrintableCount(); } }
		public PagePrintInfo Info { [System.Diagnostics.DebuggerStepThrough] get { return info; } }
		public InternalSheetBase Sheet { [System.Diagnostics.DebuggerStepThrough] get { return sheet; } }
		public void AddPage(Page page) {
			Add(page);
		}
		int CalculatePrintableCount() {
			int count = 0;
			foreach (Page page in this)
				if (!page.Content.IsEmpty)
					count++;
			return count;
		}
	}
#endif
	public class PrintablePagesEnumeratorFromPageSet : IEnumerator<Page> {
		readonly IPageSet pageSet;
		int currentPageIndex;
		int printablePageIndex;
		public PrintablePagesEnumeratorFromPageSet(IPageSet pageSet) {
			Guard.ArgumentNotNull(pageSet, "pageSet");
			this.pageSet = pageSet;
			Reset();
		}
		#region IEnumerator<Page> Members
		public Page Current { get { return pageSet[currentPageIndex]; } }
		#endregion
		#region IEnumerator Members
		object System.Collections.IEnumerator.Current { get { return Current; } }
		#endregion
		public bool MoveNext() {
			currentPageIndex++;
			if (currentPageIndex >= pageSet.Count)
				return false;
			while (Current.IsRepeatedArea) {
				currentPageIndex++;
				if (currentPageIndex >= pageSet.Count)
					return false;
			}
			printablePageIndex++;
			return printablePageIndex < pageSet.PrintableCount;
		}
		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
		public void Reset() {
			printablePageIndex = -1;
			currentPageIndex = -1;
		}
	}
}
