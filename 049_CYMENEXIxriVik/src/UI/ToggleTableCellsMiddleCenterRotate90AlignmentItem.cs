/*
 * Check item bound to the ToggleTableCellsMiddleCenterRotate90Alignment command id; it derives
 * from RichEditCommandBarCheckItem, and each constructor calls the base overload with the same
 * arguments.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsMiddleCenterRotate90AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsMiddleCenterRotate90AlignmentItem() : base() { }
		public ToggleTableCellsMiddleCenterRotate90AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsMiddleCenterRotate90AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsMiddleCenterRotate90AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsMiddleCenterRotate90Alignment; } }
		/// <summary>
		/// Returns SmallWithoutText, the one ribbon style shared by every toggle alignment item
		/// here.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
