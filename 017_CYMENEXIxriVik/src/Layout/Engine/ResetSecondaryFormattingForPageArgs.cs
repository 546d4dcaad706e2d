/*
 * Event data that pairs a page with its index when secondary formatting for that page is reset;
 * both are set only by the constructor.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;

	#region ResetSecondaryFormattingForPageArgs
	public class ResetSecondaryFormattingForPageArgs : EventArgs {
		readonly Page page;
		readonly int pageIndex;
		public ResetSecondaryFormattingForPageArgs(Page page, int pageIndex) {
			this.page = page;
			this.pageIndex = pageIndex;
		}
		public Page Page { get { return page; } }
		public int PageIndex { get { return pageIndex; } }
	}
	#endregion
}
