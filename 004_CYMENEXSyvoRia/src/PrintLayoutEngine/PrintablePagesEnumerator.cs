/*
 * Enumerates printable pages across an ordered list of page sets, handing each set to a
 * PrintablePagesEnumeratorFromPageSet in turn. The first MoveNext sums every set's PrintableCount.
 * Enumeration stops once that many pages have been returned. Current and the Current* properties
 * are meaningful only after MoveNext has returned true.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	using System;
	using System.Collections.Generic;
	using CYMENEX.Utils;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Printing;
	using CYMENEX.SyvoRia.XtraExport;

	public class PrintablePagesEnumerator : IEnumerator<Page> {
		readonly IList<IPageSet> pageLayout;
		/// <summary>
		/// -1 means the total is not yet computed; Reset sets it, and the next MoveNext fills it
		/// in.
		/// </summary>
		int pagesCount;
		int currentPageIndex;
		int currentPageSetIndex;
		PrintablePagesEnumeratorFromPageSet currentPageSetEnumerator;

		public PrintablePagesEnumerator(IList<IPageSet> pageLayout) {
			Guard.ArgumentNotNull(pageLayout, nameof(pageLayout));
			this.pageLayout = pageLayout;
			Reset();
		}
		public int CurrentPageIndex { get { return currentPageIndex; } }
		public Page Current { get { return currentPageSetEnumerator.Current; } }
		public int PagesCount { get { return pagesCount; } }
		public InternalSheetBase CurrentSheet { get { return CurrentPageSet.Sheet; } }
		public RepeatedArea CurrentRepeatedArea { get { return Current.GetRepeatedArea(CurrentPageSet); } }
		public PagePrintInfo CurrentPagePrintInfo { get { return CurrentPageSet.Info; } }
		IPageSet CurrentPageSet { get { return pageLayout[currentPageSetIndex]; } }
		#region IEnumerator<Page> Members

		#endregion
		#region IEnumerator Members

		object System.Collections.IEnumerator.Current { get { return Current; } }
		public bool MoveNext() {
			if (pagesCount == -1)
				pagesCount = GetPrintablePagesCount();

			currentPageIndex++;
			// Example: with 3 printable pages in total, the fourth call makes the index 3 and
			// returns false, whatever the page sets still hold.
			if (currentPageIndex >= pagesCount)
				return false;
			// First call: no page set enumerator exists yet.
			if (currentPageSetIndex == -1)
				return ChangePageSet();
			if (currentPageSetEnumerator.MoveNext())
				return true;

			return ChangePageSet();
		}
		bool ChangePageSet() {
			// Moves through the page sets until one yields a page. Sets that yield none are
			// skipped, and the method returns false when no sets are left.
			do {
				currentPageSetIndex++;
				if (currentPageSetIndex >= pageLayout.Count)
					return false;
				currentPageSetEnumerator = new PrintablePagesEnumeratorFromPageSet(CurrentPageSet);
			} while (!currentPageSetEnumerator.MoveNext());
			return true;
		}
		int GetPrintablePagesCount() {
			int result = 0;
			int pageSetCount = pageLayout.Count;
			for (int pageSetIndex = 0; pageSetIndex < pageSetCount; pageSetIndex++)
				result += pageLayout[pageSetIndex].PrintableCount;
			return result;
		}
		#endregion
		#region IDisposable Members

		public void Dispose() {
		}
		#endregion
		#region IEnumerator Members

		/// <summary>
		/// Returns to the state before the first page; the total is counted again on the next
		/// MoveNext.
		/// </summary>
		public void Reset() {
			currentPageSetEnumerator = null;
			currentPageSetIndex = -1;
			currentPageIndex = -1;
			pagesCount = -1;
		}
		#endregion
	}
}
