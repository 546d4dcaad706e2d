/*
 * Collection of line number boxes whose hit-test callbacks are empty, so hit testing over it
 * records neither success nor failure with the calculator.
 */
namespace CYMENEX.IxriVik.Layout {
	#region LineNumberBoxCollection
	public class LineNumberBoxCollection : BoxCollectionBase<LineNumberBox> {
		#region Overrides of BoxCollectionBase<LineNumberBox>

		protected internal override void RegisterSuccessfullItemHitTest(BoxHitTestCalculator calculator, LineNumberBox item) {
		}
		protected internal override void RegisterFailedItemHitTest(BoxHitTestCalculator calculator) {
		}
		#endregion
	}
	#endregion
}
