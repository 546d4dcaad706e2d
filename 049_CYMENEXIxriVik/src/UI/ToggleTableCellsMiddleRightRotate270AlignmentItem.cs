/*
 * Check item bound to the ToggleTableCellsMiddleRightRotate270Alignment command id; the four
 * constructors only forward, so the command id and ribbon style are all it adds.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsMiddleRightRotate270AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsMiddleRightRotate270AlignmentItem() : base() { }
		public ToggleTableCellsMiddleRightRotate270AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsMiddleRightRotate270AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsMiddleRightRotate270AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsMiddleRightRotate270Alignment; } }
		/// <summary>
		/// SmallWithoutText here, identical to every other toggle alignment item rather than the
		/// base default.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
