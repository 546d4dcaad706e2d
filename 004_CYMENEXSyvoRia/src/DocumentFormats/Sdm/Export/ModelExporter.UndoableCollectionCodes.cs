/*
 * Assigns numeric codes to the generic undoable-collection history item types of one element type,
 * so the exporter can look up each history item's runtime type in its historyTypeCodes table.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
    public partial class ModelExporter : CYMENEX.SyvoRia.Model.IChartTextVisitor, CYMENEX.SyvoRia.Model.IAxisVisitor, CYMENEX.SyvoRia.Model.IChartViewVisitor, CYMENEX.SyvoRia.Model.ISeriesVisitor, CYMENEX.SyvoRia.Model.IDataReferenceVisitor, CYMENEX.Office.Drawing.IDrawingEffectVisitor, CYMENEX.Office.Drawing.IColorTransformVisitor, CYMENEX.Office.Drawing.IDrawingFillVisitor, CYMENEX.Office.Drawing.IDrawingText3DVisitor, CYMENEX.Office.DrawingML.IDrawingTextAutoFitVisitor, CYMENEX.Office.Drawing.IDrawingBulletVisitor, CYMENEX.Office.Drawing.IDrawingTextRunVisitor, CYMENEX.Office.Drawing.IPathInstructionWalker, CYMENEX.SyvoRia.Model.IDrawingObjectVisitor, CYMENEX.SyvoRia.Model.IChainPrecedentVisitor, CYMENEX.Office.History.IHistoryWriter, CYMENEX.SyvoRia.Model.IPivotCacheRecordValueVisitor, CYMENEX.SyvoRia.Model.IPivotCellDataFieldCalculationInfoVisitor {
        /// <summary>
        /// Uses six consecutive codes starting at baseTypeCode, so with a base of 100 set-item gets
        /// 100 and move gets 105; codes for different element types stay distinct only when their
        /// bases are at least six apart.
        /// </summary>
        void RegisterUndoableCollectionHistoryItems<T>(int baseTypeCode) {
            historyTypeCodes.Add(typeof(CYMENEX.Office.UndoableCollectionSetItemHistoryItem<T>), baseTypeCode);
            historyTypeCodes.Add(typeof(CYMENEX.Office.UndoableCollectionAddHistoryItem<T>), baseTypeCode + 1);
            historyTypeCodes.Add(typeof(CYMENEX.Office.UndoableCollectionInsertHistoryItem<T>), baseTypeCode + 2);
            historyTypeCodes.Add(typeof(CYMENEX.Office.UndoableCollectionRemoveAtHistoryItem<T>), baseTypeCode + 3);
            historyTypeCodes.Add(typeof(CYMENEX.Office.UndoableCollectionClearHistoryItem<T>), baseTypeCode + 4);
            // The offsets fix which code each operation kind gets, so changing them changes the
            // exported codes for those operations.
            historyTypeCodes.Add(typeof(CYMENEX.Office.UndoableCollectionMoveHistoryItem<T>), baseTypeCode + 5);
        }
    }
}
