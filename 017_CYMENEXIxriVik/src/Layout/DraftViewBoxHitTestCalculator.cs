/*
 * Draft-view hit testing: columns get a fast search that assumes they are stacked vertically, and
 * page areas are filtered by piece table.
 */
namespace CYMENEX.IxriVik.Layout {
	public class DraftViewBoxHitTestCalculator : BoxHitTestCalculator {
		public DraftViewBoxHitTestCalculator(RichEditHitTestRequest request, RichEditHitTestResultCore result)
			: base(request, result) {
		}
		public override void ProcessColumnCollection(ColumnCollection collection) {
			bool specifiedColumn = (Request.Accuracy & HitTestAccuracy.ExactColumn) != 0;
			FastHitTestAssumingArrangedVertically<Column>(collection, specifiedColumn);
		}
		public override void ProcessPageAreaCollection(PageAreaCollection collection) {
			// Page areas are searched only for any piece table or for the main one; otherwise a
			// failed hit is registered.
			if (Request.SearchAnyPieceTable || Request.PieceTable == Request.PieceTable.DocumentModel.MainPieceTable)
				base.ProcessPageAreaCollection(collection);
			else
				collection.RegisterFailedItemHitTest(this);
		}
	}
}
