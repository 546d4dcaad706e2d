/*
 * Inserts an embedded object as a run one character long at a single position. The base inserter
 * does the placement and calls CreateHistoryItem to get the item that records the run.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Model
{
	#region EmbeddedObjectRunInserter
	public class EmbeddedObjectRunInserter : SinglePositionObjectInserter
	{
        public EmbeddedObjectRunInserter(PieceTable pieceTable)
            : base(pieceTable)
        {
            TextLength = 1;
        }
        protected override RunInsertedHistoryItem CreateHistoryItem()
        {
            return new EmbeddedObjectRunInsertedHistoryItem(PieceTable);
        }
	}
	#endregion
}
