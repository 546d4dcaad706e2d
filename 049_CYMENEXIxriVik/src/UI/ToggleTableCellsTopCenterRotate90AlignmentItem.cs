/*
 * Check item bound to the ToggleTableCellsTopCenterRotate90Alignment command id; constructors add
 * nothing beyond calling RichEditCommandBarCheckItem.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsTopCenterRotate90AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsTopCenterRotate90AlignmentItem() : base() { }
		public ToggleTableCellsTopCenterRotate90AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsTopCenterRotate90AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsTopCenterRotate90AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsTopCenterRotate90Alignment; } }
		/// <summary>
		/// SmallWithoutText default, identical to the other toggle alignment items, whatever
		/// caption a constructor received.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
