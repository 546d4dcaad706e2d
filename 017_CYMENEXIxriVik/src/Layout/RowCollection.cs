/*
 * Records the outcome of hit tests against rows into the calculator's result.
 */
namespace CYMENEX.IxriVik.Layout {
	public class RowCollection : BoxCollectionBase<Row> {
		/// <summary>
		/// On a hit, stores the row and raises the result's detail level to Row.
		/// </summary>
		protected internal override void RegisterSuccessfullItemHitTest(BoxHitTestCalculator calculator, Row item) {
			calculator.Result.Row = item;
			calculator.Result.IncreaseDetailsLevel(DocumentLayoutDetailsLevel.Row);
		}
		protected internal override void RegisterFailedItemHitTest(BoxHitTestCalculator calculator) {
			// A miss clears the row so a row from an earlier test does not remain in the result.
			calculator.Result.Row = null;
		}
	}
}
