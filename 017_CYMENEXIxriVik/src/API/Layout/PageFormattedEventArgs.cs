/*
 * Carries the index of a page that has finished formatting to event handlers.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using System;
	public class PageFormattedEventArgs : EventArgs {
		readonly int pageIndex;
		public PageFormattedEventArgs(int pageIndex) {
			this.pageIndex = pageIndex;
		}
		public int PageIndex { get { return pageIndex; } }
	}
}
