/*
 * Check item bound to the ToggleTableCellsTopLeftRotate90Alignment command id; the constructors
 * pass their arguments straight to RichEditCommandBarCheckItem.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsTopLeftRotate90AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsTopLeftRotate90AlignmentItem() : base() { }
		public ToggleTableCellsTopLeftRotate90AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsTopLeftRotate90AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsTopLeftRotate90AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsTopLeftRotate90Alignment; } }
		/// <summary>
		/// Default ribbon style SmallWithoutText, shared by all the toggle alignment items in this
		/// document.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
