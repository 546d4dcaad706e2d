/*
 * Toolbar or ribbon button bound to the ChangeTableCellsRotateAll270TextDirection command id; its
 * constructors only pass their manager and caption arguments on to RichEditCommandBarButtonItem.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;

namespace CYMENEX.IxriVik.UI {
	public class ChangeTableCellsRotateAll270TextDirectionItem : RichEditCommandBarButtonItem {
		public ChangeTableCellsRotateAll270TextDirectionItem() : base() { }
		public ChangeTableCellsRotateAll270TextDirectionItem(BarManager manager) : base(manager) { }
		public ChangeTableCellsRotateAll270TextDirectionItem(string caption) : base(caption) { }
		public ChangeTableCellsRotateAll270TextDirectionItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ChangeTableCellsRotateAll270TextDirection; } }
		/// <summary>
		/// Fixed at false, matching the other text direction buttons rather than the table options
		/// button.
		/// </summary>
		protected override bool ShouldUpdateItemStateAfterInvokeCommand { get { return false; } }
	}
}
