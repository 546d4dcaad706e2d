/*
 * Check item bound to the ToggleTableCellsMiddleLeftRotate270Alignment command id; constructors
 * forward to RichEditCommandBarCheckItem and add no setup of their own.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsMiddleLeftRotate270AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsMiddleLeftRotate270AlignmentItem() : base() { }
		public ToggleTableCellsMiddleLeftRotate270AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsMiddleLeftRotate270AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsMiddleLeftRotate270AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsMiddleLeftRotate270Alignment; } }
		/// <summary>
		/// SmallWithoutText default, the same as every other toggle alignment item in this
		/// document.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
