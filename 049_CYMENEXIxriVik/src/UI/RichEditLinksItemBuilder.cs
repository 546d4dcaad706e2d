/*
 * Builds the links bar. PopulateItems appends a bookmark item and then a hyperlink item. Each item
 * class maps itself to an editor command through CommandId, and its constructors pass their
 * arguments straight to the base.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditLinksItemBuilder
	public class RichEditLinksItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new InsertBookmarkItem());
			items.Add(new InsertHyperlinkItem());
		}
	}
	#endregion
	#region InsertBookmarkItem
	public class InsertBookmarkItem : RichEditCommandBarButtonItem {
		public InsertBookmarkItem()
			: base() {
		}
		public InsertBookmarkItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertBookmarkItem(string caption)
			: base(caption) {
		}
		public InsertBookmarkItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Although the class is named for inserting, it returns ShowBookmarkForm, so it is bound
		/// to the command id for the bookmark form.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.ShowBookmarkForm; } }
	}
	#endregion
	#region InsertHyperlinkItem
	public class InsertHyperlinkItem : RichEditCommandBarButtonItem {
		public InsertHyperlinkItem()
			: base() {
		}
		public InsertHyperlinkItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertHyperlinkItem(string caption)
			: base(caption) {
		}
		public InsertHyperlinkItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Likewise returns ShowHyperlinkForm, the command id for the hyperlink form.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.ShowHyperlinkForm; } }
	}
	#endregion
}
