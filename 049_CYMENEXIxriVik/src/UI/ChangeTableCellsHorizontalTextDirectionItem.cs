/*
 * Toolbar or ribbon button bound to the ChangeTableCellsHorizontalTextDirection command id; its
 * four constructors only forward to RichEditCommandBarButtonItem, which supplies all other
 * behavior.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;

namespace CYMENEX.IxriVik.UI {
	public class ChangeTableCellsHorizontalTextDirectionItem : RichEditCommandBarButtonItem {
		public ChangeTableCellsHorizontalTextDirectionItem() : base() { }
		public ChangeTableCellsHorizontalTextDirectionItem(BarManager manager) : base(manager) { }
		public ChangeTableCellsHorizontalTextDirectionItem(string caption) : base(caption) { }
		public ChangeTableCellsHorizontalTextDirectionItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ChangeTableCellsHorizontalTextDirection; } }
		/// <summary>
		/// Returns false here, as all five text direction buttons do, while
		/// ShowTableOptionsFormItem keeps the base value.
		/// </summary>
		protected override bool ShouldUpdateItemStateAfterInvokeCommand { get { return false; } }
	}
}
