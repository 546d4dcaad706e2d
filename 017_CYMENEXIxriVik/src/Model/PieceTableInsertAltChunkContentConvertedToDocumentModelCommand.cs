/*
 * Copies a converted source document in as an alternative-format chunk, always using destination
 * styles and flagging the copy manager before the shared copy runs.
 */
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.Model
{
	public class PieceTableInsertAltChunkContentConvertedToDocumentModelCommand : PieceTableInsertContentConvertedToDocumentModelCommand
    {
		public PieceTableInsertAltChunkContentConvertedToDocumentModelCommand(PieceTable targetPieceTable, DocumentModel sourceModel, DocumentLogPosition logPosition, bool forceVisible)
			: base(targetPieceTable, sourceModel, logPosition, InsertOptions.UseDestinationStyles, forceVisible)
		{
		}
		protected override void CopyDocumentModelContent(DocumentModelCopyManager copyManager, int length)
		{
			copyManager.IsAltChunk = true;
            base.CopyDocumentModelContent(copyManager, length);
		}
	}
}
