/*
 * Declares a visitor over parsed metafile records, with one Visit overload for each record class
 * it handles, covering both classic EMF and EMF+ records. C# picks the overload at compile time
 * from the argument's static type, so code that holds a record through a base type needs a step
 * that knows its concrete class to reach the right method. Adding a record class means adding an
 * overload here and implementing it in every implementer.
 */
namespace CYMENEX.Emf {

    public interface IEmfMetafileVisitor {
        /// <summary>
        /// There are two header overloads because the classic EMF header and the EMF+ header are
        /// separate record classes.
        /// </summary>
        void Visit(EmfMetafileHeaderRecord headerRecord);
        void Visit(EmfPlusHeaderRecord headerRecord);
        void Visit(EmfPlusClearRecord clearRecord);
        void Visit(EmfPlusObjectRecord record);
        void Visit(EmfPlusDrawArcRecord record);
        void Visit(EmfPlusDrawBeziersRecord record);
        void Visit(EmfPlusDrawDriverStringRecord record);
        void Visit(EmfPlusDrawEllipseRecord record);
        void Visit(EmfPlusDrawImagePointsRecord record);
        void Visit(EmfPlusDrawImageRecord record);
        void Visit(EmfPlusDrawLinesRecord record);
        void Visit(EmfPlusDrawPathRecord record);
        void Visit(EmfPlusDrawPieRecord record);
        void Visit(EmfPlusDrawRectsRecord record);
        void Visit(EmfPlusDrawStringRecord record);
        void Visit(EmfPlusFillEllipseRecord record);
        void Visit(EmfPlusFillPathRecord record);
        void Visit(EmfPlusFillRegionRecord record);
        void Visit(EmfPlusFillPieRecord record);
        void Visit(EmfPlusFillPolygonRecord record);
        void Visit(EmfPlusFillRectsRecord record);
        /// <summary>
        /// These are the EMF+ transform, clip and save/restore overloads. In the EMF+ format a
        /// restore names an earlier save, so an implementer keeps state between those calls.
        /// </summary>
        void Visit(EmfPlusModifyWorldTransform record);
        void Visit(EmfPlusRotateWorldTransformRecord record);
        void Visit(EmfPlusResetClipRecord record);
        void Visit(EmfPlusResetWorldTransformRecord record);
        void Visit(EmfPlusRestoreRecord record);
        void Visit(EmfPlusSaveRecord record);
        void Visit(EmfPlusSetClipPathRecord record);
        void Visit(EmfPlusSetClipRectRecord record);
        void Visit(EmfPlusSetClipRegionRecord record);
        void Visit(EmfPlusSetPageTransformRecord record);
        void Visit(EmfPlusSetWorldTransformRecord record);
        /// <summary>
        /// After the EMF+ end-of-file record come the classic EMF overloads, with a few EMF+ ones
        /// placed among them and at the end.
        /// </summary>
        void Visit(EmfPlusEofRecord record);
        void Visit(EmfSetMetaRegionRecord record);
        /// <summary>
        /// In the EMF format a restore uses a relative index back to an earlier save, so
        /// implementers keep a stack of saved states across calls.
        /// </summary>
        void Visit(EmfSaveDCRecord record);
        void Visit(EmfRestoreDCRecord record);
        /// <summary>
        /// Viewport and window extent and origin records are spread over several overloads,
        /// including the scale records below. Together with the mapping mode they set the page
        /// mapping.
        /// </summary>
        void Visit(EmfSetViewportExtentRecord record);
        /// <summary>
        /// Object creation, selection and deletion overloads are scattered through the list. In the
        /// EMF format a select names either an object made by an earlier record or a stock object
        /// like those in EmfStockObject.
        /// </summary>
        void Visit(EmfExCreateFontIndirectRecord record);
        void Visit(EmfSelectObjectRecord record);
        void Visit(EmfDeleteObjectRecord record);
        void Visit(EmfSetViewportOriginRecord record);
        void Visit(EmfSetWindowExtentRecord record);
        void Visit(EmfSetWindowOriginRecord record);
        void Visit(EmfSetTextAlignmentRecord record);
        void Visit(EmfSetBackgroundModeRecord record);
        void Visit(EmfSetTextColorRecord record);
        void Visit(EmfModifyWorldTransformRecord record);
        void Visit(EmfSelectClipRegionRecord record);
        void Visit(EmfExtTextOutRecord record);
        void Visit(EmfFillRegionRecord record);
        void Visit(EmfCreateBrushIndirectRecord record);
        void Visit(EmfSetMappingModeRecord record);
        /// <summary>
        /// These are the path bracket records. Between begin and end, drawing records build a path
        /// instead of painting, and abort discards that path.
        /// </summary>
        void Visit(EmfAbortPathRecord record);
        void Visit(EmfBeginPathRecord record);
        void Visit(EmfCloseFigureRecord record);
        void Visit(EmfFlattenPathRecord record);
        void Visit(EmfEndPathRecord record);
        void Visit(EmfWidenPathRecord record);
        void Visit(EmfLineToRecord record);
        void Visit(EmfFillPathRecord record);
        void Visit(EmfMoveToEx record);
        void Visit(EmfSetBackgroundColorRecord record);
        void Visit(EmfIntersectClipRectRecord record);
        void Visit(EmfCreatePenIndirectRecord record);
        void Visit(EmfDrawRectangleRecord record);
        void Visit(EmfBitBltRecord record);
        void Visit(EmfPolygonRecord record);
        void Visit(EmfSetPolygonFillModeRecord record);
        void Visit(EmfSetArcDirectionRecord record);
        void Visit(EmfSetStretchBitmapRecord record);
        void Visit(EmfCreatePaletteRecord record);
        void Visit(EmfSelectPaletteRecord record);
        void Visit(EmfRealizePaletteRecord record);
        void Visit(EmfStretchDIBBitsRecord record);
        void Visit(EmfPolyBezierRecord record);
        void Visit(EmfPolyBezierToRecord record);
        void Visit(EmfPolylineRecord record);
        void Visit(EmfPolylineToRecord record);
        void Visit(EmfArcRecord record);
        void Visit(EmfAngleArcRecord record);
        void Visit(EmfPieRecord record);
        void Visit(EmfChordRecord record);
        void Visit(EmfEllipseRecord record);
        void Visit(EmfRoundRectRecord record);
        void Visit(EmfPolyDrawRecord record);
        void Visit(EmfStrokeAndFillPathRecord record);
        void Visit(EmfStrokePathRecord record);
        void Visit(EmfExtCreatePenRecord record);
        void Visit(EmfCreateMonoBrushRecord record);
        void Visit(EmfCreateDIBPatternBrushRecord record);
        void Visit(EmfSetMiterLimitRecord record);
        void Visit(EmfExcludeClipRectRecord record);
        void Visit(EmfOffsetClipRegionRecord record);
        void Visit(EmfSelectClipPathRecord record);
        void Visit(EmfScaleViewportExtExRecord record);
        void Visit(EmfScaleWindowExtExRecord record);
        void Visit(EmfSetWorldTransformRecord record);
        /// <summary>
        /// This EMF+ record sits among the classic ones. In the EMF+ format it signals that the
        /// classic records that follow are to be played.
        /// </summary>
        void Visit(EmfPlusGetDCRecord record);
        void Visit(EmfSetBrushOriginRecord record);
        void Visit(EmfSetROP2Record record);
        void Visit(EmfSetLayoutRecord record);
        void Visit(EmfAlphaBlendRecord record);
        /// <summary>
        /// These EMF+ rendering-quality settings change how later records are drawn rather than
        /// drawing anything themselves.
        /// </summary>
        void Visit(EmfPlusSetAntiAliasModeRecord record);
        void Visit(EmfPlusSetComposingModeRecord record);
        void Visit(EmfPlusSetComposingQualityRecord record);
        void Visit(EmfPlusSetInterpolationModeRecord record);
        void Visit(EmfPlusSetPixelOffsetModeRecord record);
        void Visit(EmfPlusSetTextRenderingHintRecord record);
        /// <summary>
        /// These are the container overloads. In the EMF+ format an end container names its
        /// matching begin, so implementers pair them across calls.
        /// </summary>
        void Visit(EmfPlusBeginContainerRecord record);
        void Visit(EmfPlusBeginContainerNoParamsRecord record);
        void Visit(EmfPlusEndContainerRecord record);
    }
}
