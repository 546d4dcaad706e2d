/*
 * Carries the index of the page whose document layout was invalidated to event handlers.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using System;
	public class DocumentLayoutInvalidatedEventArgs : EventArgs {
		readonly int pageIndex;
		public DocumentLayoutInvalidatedEventArgs(int pageIndex) {
			this.pageIndex = pageIndex;
		}
		public int PageIndex { get { return pageIndex; } }
	}
}
