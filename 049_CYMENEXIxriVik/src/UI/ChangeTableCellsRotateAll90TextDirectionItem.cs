/*
 * Toolbar or ribbon button bound to the ChangeTableCellsRotateAll90TextDirection command id; each
 * constructor forwards unchanged to the same overload of RichEditCommandBarButtonItem.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;

namespace CYMENEX.IxriVik.UI {
	public class ChangeTableCellsRotateAll90TextDirectionItem : RichEditCommandBarButtonItem {
		public ChangeTableCellsRotateAll90TextDirectionItem() : base() { }
		public ChangeTableCellsRotateAll90TextDirectionItem(BarManager manager) : base(manager) { }
		public ChangeTableCellsRotateAll90TextDirectionItem(string caption) : base(caption) { }
		public ChangeTableCellsRotateAll90TextDirectionItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ChangeTableCellsRotateAll90TextDirection; } }
		/// <summary>
		/// False here, the same value the sibling text direction buttons return, so all of them
		/// behave alike after a command runs.
		/// </summary>
		protected override bool ShouldUpdateItemStateAfterInvokeCommand { get { return false; } }
	}
}
