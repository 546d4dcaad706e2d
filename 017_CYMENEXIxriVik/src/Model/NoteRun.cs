/*
 * Defines the base for note runs: copying one inserts a new note run at the copy manager's target,
 * and row processing for it is flagged as containing bounding boxes.
 */
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Model {
  public abstract class NoteRun : LayoutDependentTextRun {
    protected NoteRun(Paragraph paragraph, int startIndex, int length)
      : base(paragraph, startIndex, length) {
    }
    protected override void CopyContentCore(DocumentModelCopyManager copyManager) {
      DocumentLogPosition position = copyManager.TargetPosition.LogPosition;
      ParagraphIndex paragraphIndex = copyManager.TargetPosition.ParagraphIndex;
      // The target paragraph and log position come from the copy manager, and the concrete
      // subclass decides what it inserts there.
      InsertNoteRun(copyManager.TargetPieceTable, paragraphIndex, position);
    }
    protected abstract void InsertNoteRun(PieceTable targetPieceTable, ParagraphIndex paragraphIndex, DocumentLogPosition logPosition);
    protected internal override RowProcessingFlags CalculateRowProcessingFlags() {
      // The bitwise OR keeps every base flag and adds ContainsBoundingBoxes.
      return base.CalculateRowProcessingFlags() | RowProcessingFlags.ContainsBoundingBoxes;
    }
  }
}
