/*
 * Toolbar or ribbon button bound to the ChangeTableCellsRotateAsian270TextDirection command id;
 * its four constructors add nothing beyond calling the matching RichEditCommandBarButtonItem
 * constructor.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;

namespace CYMENEX.IxriVik.UI {
	public class ChangeTableCellsRotateAsian270TextDirectionItem : RichEditCommandBarButtonItem {
		public ChangeTableCellsRotateAsian270TextDirectionItem() : base() { }
		public ChangeTableCellsRotateAsian270TextDirectionItem(BarManager manager) : base(manager) { }
		public ChangeTableCellsRotateAsian270TextDirectionItem(string caption) : base(caption) { }
		public ChangeTableCellsRotateAsian270TextDirectionItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ChangeTableCellsRotateAsian270TextDirection; } }
		/// <summary>
		/// Kept false like the other four text direction buttons; ShowTableOptionsFormItem does not
		/// override this property.
		/// </summary>
		protected override bool ShouldUpdateItemStateAfterInvokeCommand { get { return false; } }
	}
}
