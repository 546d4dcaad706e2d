/*
 * Check item bound to the ToggleTableCellsMiddleCenterRotate270Alignment command id; its four
 * constructors mirror those of RichEditCommandBarCheckItem and only forward their arguments.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsMiddleCenterRotate270AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsMiddleCenterRotate270AlignmentItem() : base() { }
		public ToggleTableCellsMiddleCenterRotate270AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsMiddleCenterRotate270AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsMiddleCenterRotate270AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsMiddleCenterRotate270Alignment; } }
		/// <summary>
		/// Default ribbon style SmallWithoutText, kept identical across all the toggle alignment
		/// items in this document.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
