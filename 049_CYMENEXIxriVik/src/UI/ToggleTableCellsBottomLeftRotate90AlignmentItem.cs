/*
 * Check item bound to the ToggleTableCellsBottomLeftRotate90Alignment command id; the four
 * constructors call the matching RichEditCommandBarCheckItem overloads and add nothing else.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsBottomLeftRotate90AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsBottomLeftRotate90AlignmentItem() : base() { }
		public ToggleTableCellsBottomLeftRotate90AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsBottomLeftRotate90AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsBottomLeftRotate90AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsBottomLeftRotate90Alignment; } }
		/// <summary>
		/// Returns SmallWithoutText, matching every other toggle alignment item rather than the
		/// base default.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
