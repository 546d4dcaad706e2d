/*
 * Check item bound to the ToggleTableCellsBottomCenterRotate270Alignment command id, deriving from
 * RichEditCommandBarCheckItem rather than the button base; its four constructors only forward
 * their arguments.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsBottomCenterRotate270AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsBottomCenterRotate270AlignmentItem() : base() { }
		public ToggleTableCellsBottomCenterRotate270AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsBottomCenterRotate270AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsBottomCenterRotate270AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsBottomCenterRotate270Alignment; } }
		/// <summary>
		/// Requests SmallWithoutText as the default ribbon style, the same value every toggle
		/// alignment item here returns.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
