/*
 * Builds the pages bar and declares two page break buttons that differ only in the command id they
 * return. PopulateItems appends a new InsertPageBreakItem2, so the bar gets the button bound to
 * InsertPageBreak2.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditPagesItemBuilder
	public class RichEditPagesItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new InsertPageBreakItem2());
		}
	}
	#endregion
	#region InsertPageBreakItem
	public class InsertPageBreakItem : RichEditCommandBarButtonItem {
		public InsertPageBreakItem()
			: base() {
		}
		public InsertPageBreakItem(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertPageBreakItem(string caption)
			: base(caption) {
		}
		public InsertPageBreakItem(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Returns InsertPageBreak. Changing this rebinds every InsertPageBreakItem, whichever
		/// constructor created it.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.InsertPageBreak; } }
	}
	#endregion
	#region InsertPageBreakItem2
	public class InsertPageBreakItem2 : RichEditCommandBarButtonItem {
		public InsertPageBreakItem2()
			: base() {
		}
		public InsertPageBreakItem2(XtraBars.BarManager manager)
			: base(manager) {
		}
		public InsertPageBreakItem2(string caption)
			: base(caption) {
		}
		public InsertPageBreakItem2(XtraBars.BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Returns InsertPageBreak2, a command id distinct from InsertPageBreak. This is the button
		/// the pages builder adds.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId { get { return IxriVik.Commands.RichEditCommandId.InsertPageBreak2; } }
	}
	#endregion
}
