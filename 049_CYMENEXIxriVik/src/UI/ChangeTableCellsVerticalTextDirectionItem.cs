/*
 * Toolbar or ribbon button bound to the ChangeTableCellsVerticalTextDirection command id; the
 * constructors forward to RichEditCommandBarButtonItem, and only the two overrides below differ
 * from the base.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;

namespace CYMENEX.IxriVik.UI {
	public class ChangeTableCellsVerticalTextDirectionItem : RichEditCommandBarButtonItem {
		public ChangeTableCellsVerticalTextDirectionItem() : base() { }
		public ChangeTableCellsVerticalTextDirectionItem(BarManager manager) : base(manager) { }
		public ChangeTableCellsVerticalTextDirectionItem(string caption) : base(caption) { }
		public ChangeTableCellsVerticalTextDirectionItem(BarManager manager, string caption) : base(manager, caption) { }
		/// <summary>
		/// Written with the fully qualified enum name, which resolves to the same RichEditCommandId
		/// type the using directive imports.
		/// </summary>
		protected override RichEditCommandId CommandId { get { return CYMENEX.IxriVik.Commands.RichEditCommandId.ChangeTableCellsVerticalTextDirection; } }
		protected override bool ShouldUpdateItemStateAfterInvokeCommand { get { return false; } }
	}
}
