/*
 * Check item bound to the ToggleTableCellsTopRightRotate90Alignment command id; constructors
 * forward to RichEditCommandBarCheckItem without further setup.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;

namespace CYMENEX.IxriVik.UI {
	public class ToggleTableCellsTopRightRotate90AlignmentItem : RichEditCommandBarCheckItem {
		public ToggleTableCellsTopRightRotate90AlignmentItem() : base() { }
		public ToggleTableCellsTopRightRotate90AlignmentItem(BarManager manager) : base(manager) { }
		public ToggleTableCellsTopRightRotate90AlignmentItem(string caption) : base(caption) { }
		public ToggleTableCellsTopRightRotate90AlignmentItem(BarManager manager, string caption) : base(manager, caption) { }
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ToggleTableCellsTopRightRotate90Alignment; } }
		/// <summary>
		/// Returns SmallWithoutText, like all the other toggle alignment items in this document.
		/// </summary>
		protected override RibbonItemStyles DefaultRibbonStyle { get { return RibbonItemStyles.SmallWithoutText; } }
	}
}
