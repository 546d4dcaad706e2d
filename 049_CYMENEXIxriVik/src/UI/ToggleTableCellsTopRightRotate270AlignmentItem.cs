/*
 * Check item bound to the ToggleTableCellsTopRightRotate270Alignment command id; it derives from
 * RichEditCommandBarCheckItem and its constructors only forward their arguments.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsTopRightRotate270AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsTopRightRotate270AlignmentItem() : base() { }
		public ToggleTableCellsTopRightRotate270AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsTopRightRotate270AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsTopRightRotate270AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsTopRightRotate270Alignment; } }
		/// <summary>
		/// SmallWithoutText default, matching every sibling toggle alignment item.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
