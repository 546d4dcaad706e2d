/*
 * Shared base for content-control boundary boxes. These boxes are hidden and count as neither
 * whitespace nor a line break. For hit testing, they ask the calculator for a
 * content-control-specific manager.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	public abstract class ContentControlLayoutItemBase : SinglePositionBox {
		public ContentControlBase ContentControl { get; set; }
		public override bool IsVisible { get { return false; } }
		public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return false; } }
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateContentControlBoxHitTestManager(this);
		}
	}
}
