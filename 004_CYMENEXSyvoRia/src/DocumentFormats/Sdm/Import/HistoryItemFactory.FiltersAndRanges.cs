/*
 * Rebuilds undo-history items from a binary stream for the Sdm import path, one Produce method per
 * item kind: hyperlinks, sort and auto-filter settings, merged cells, reference collections, rows
 * and columns, data validation, range and formula notifications, and sparklines. Each Produce
 * method gets a document-part id and a target-object id, reads its own payload from the shared
 * reader, resolves model objects with reader.GetObject, and returns a new HistoryItem. The reader
 * and model fields are shared with the rest of the class. Each method must read its fields in
 * exactly the order they were written, because every read moves the stream forward and the next
 * record starts where this one stops.
 */
#nullable disable
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
    partial class HistoryItemFactory {
        /// <summary>
        /// The old range is read before the new range, and both are passed to the item in that
        /// order. The hyperlink comes from the target id through an `as` cast, so an object of
        /// another type becomes null rather than throwing.
        /// </summary>
        HistoryItem ProduceHyperlinkChangeReferenceHistoryItem(int documentPartId, int targetObjectId) {
            CellRange oldValue = reader.ReadCellRange(model);
            CellRange newValue = reader.ReadCellRange(model);
            return new HyperlinkChangeReferenceHistoryItem(reader.GetObject(targetObjectId) as ModelHyperlink, oldValue, newValue);
        }
        HistoryItem ProduceHyperlinkChangeIsExternalHistoryItem(int documentPartId, int targetObjectId) {
            bool oldValue = reader.ReadBoolean();
            bool newValue = reader.ReadBoolean();
            return new HyperlinkChangeIsExternalHistoryItem(reader.GetObject(targetObjectId) as ModelHyperlink, oldValue, newValue);
        }
        HistoryItem ProduceHyperlinkChangeTargetUriHistoryItem(int documentPartId, int targetObjectId) {
            string oldValue = reader.ReadString();
            string newValue = reader.ReadString();
            return new HyperlinkChangeTargetUriHistoryItem(reader.GetObject(targetObjectId) as ModelHyperlink, oldValue, newValue);
        }
        HistoryItem ProduceChangeSortConditionSortReferenceHistoryItem(int documentPartId, int targetObjectId) {
            CellRange oldValue = reader.ReadCellRange(model);
            CellRange newValue = reader.ReadCellRange(model);
            return new ChangeSortConditionSortReferenceHistoryItem(reader.GetObject(targetObjectId) as SortCondition, oldValue, newValue);
        }
        /// <summary>
        /// The removed condition is stored as an object id and is resolved through GetObject like
        /// the target. No position is read, unlike the insert record.
        /// </summary>
        HistoryItem ProduceSortConditionDeleteHistoryItem(int documentPartId, int targetObjectId) {
            SortCondition item = reader.GetObject(reader.ReadInt32()) as SortCondition;
            return new SortConditionDeleteHistoryItem(reader.GetObject(targetObjectId) as SortConditionCollection, item);
        }
        /// <summary>
        /// The stream holds the id of the inserted condition first and then its index in the
        /// collection; swapping these reads would misread both values.
        /// </summary>
        HistoryItem ProduceSortConditionInsertHistoryItem(int documentPartId, int targetObjectId) {
            SortCondition item = reader.GetObject(reader.ReadInt32()) as SortCondition;
            int index = reader.ReadInt32();
            return new SortConditionInsertHistoryItem(reader.GetObject(targetObjectId) as SortConditionCollection, item, index);
        }
        /// <summary>
        /// This is one of only two producers that use documentPartId. Here it resolves the owning
        /// worksheet, which is passed along with the sort state taken from the target id.
        /// </summary>
        HistoryItem ProduceChangeSortStateSortRangeHistoryItem(int documentPartId, int targetObjectId) {
            CellRange oldValue = reader.ReadCellRange(model);
            CellRange newValue = reader.ReadCellRange(model);
            return new ChangeSortStateSortRangeHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as SortState, oldValue, newValue);
        }
        HistoryItem ProduceChangeAutoFilterRangeHistoryItem(int documentPartId, int targetObjectId) {
            CellRange oldValue = reader.ReadCellRange(model);
            CellRange newValue = reader.ReadCellRange(model);
            return new ChangeAutoFilterRangeHistoryItem(reader.GetObject(targetObjectId) as AutoFilterBase, oldValue, newValue);
        }
        /// <summary>
        /// The layout is the same as the sort-condition insert: the column's object id, then the
        /// insertion index, both resolved against the target collection.
        /// </summary>
        HistoryItem ProduceAutoFilterColumnInsertHistoryItem(int documentPartId, int targetObjectId) {
            AutoFilterColumn item = reader.GetObject(reader.ReadInt32()) as AutoFilterColumn;
            int index = reader.ReadInt32();
            return new AutoFilterColumnInsertHistoryItem(reader.GetObject(targetObjectId) as AutoFilterColumnCollection, item, index);
        }
        HistoryItem ProduceAutoFilterColumnDeleteHistoryItem(int documentPartId, int targetObjectId) {
            AutoFilterColumn item = reader.GetObject(reader.ReadInt32()) as AutoFilterColumn;
            return new AutoFilterColumnDeleteHistoryItem(reader.GetObject(targetObjectId) as AutoFilterColumnCollection, item);
        }
        /// <summary>
        /// The stream stores the old id and then the new one, but the constructor receives newValue
        /// before oldValue. Any change to either order must keep the two in step.
        /// </summary>
        HistoryItem ProduceAutoFilterColumnIdHistoryItem(int documentPartId, int targetObjectId) {
            int oldValue = reader.ReadInt32();
            int newValue = reader.ReadInt32();
            return new AutoFilterColumnIdHistoryItem(reader.GetObject(targetObjectId) as AutoFilterColumn, newValue, oldValue);
        }
        /// <summary>
        /// The read order is old, new, and the constructor order is new, old, as in the column-id
        /// record.
        /// </summary>
        HistoryItem ProduceCustomFilterCriterionAndHistoryItem(int documentPartId, int targetObjectId) {
            bool oldValue = reader.ReadBoolean();
            bool newValue = reader.ReadBoolean();
            return new CustomFilterCriterionAndHistoryItem(reader.GetObject(targetObjectId) as CustomFilterCollection, newValue, oldValue);
        }
        HistoryItem ProduceCustomFilterInsertHistoryItem(int documentPartId, int targetObjectId) {
            CustomFilter item = reader.GetObject(reader.ReadInt32()) as CustomFilter;
            int index = reader.ReadInt32();
            return new CustomFilterInsertHistoryItem(reader.GetObject(targetObjectId) as CustomFilterCollection, item, index);
        }
        HistoryItem ProduceCustomFilterRemoveHistoryItem(int documentPartId, int targetObjectId) {
            CustomFilter item = reader.GetObject(reader.ReadInt32()) as CustomFilter;
            return new CustomFilterRemoveHistoryItem(reader.GetObject(targetObjectId) as CustomFilterCollection, item);
        }
        /// <summary>
        /// The stream stores the old flag first and the new flag second, and the constructor takes
        /// new before old.
        /// </summary>
        HistoryItem ProduceFilterCriteriaFilterByBlankHistoryItem(int documentPartId, int targetObjectId) {
            bool oldValue = reader.ReadBoolean();
            bool newValue = reader.ReadBoolean();
            return new FilterCriteriaFilterByBlankHistoryItem(reader.GetObject(targetObjectId) as FilterCriteria, newValue, oldValue);
        }
        /// <summary>
        /// This record has no payload. Only the target column is resolved, so nothing is read from
        /// the stream.
        /// </summary>
        HistoryItem ProduceAutoFilterColumnInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new AutoFilterColumnInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as AutoFilterColumn);
        }
        HistoryItem ProduceAutoFilterColumnDifferentialFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new AutoFilterColumnDifferentialFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as AutoFilterColumn);
        }
        /// <summary>
        /// Only the merged range is stored. The worksheet comes from the target id, not from
        /// documentPartId.
        /// </summary>
        HistoryItem ProduceCellMergeHistoryItem(int documentPartId, int targetObjectId) {
            CellRange mergingRange = reader.ReadCellRange(model);
            return new CellMergeHistoryItem(reader.GetObject(targetObjectId) as Worksheet, mergingRange);
        }
        /// <summary>
        /// The stream holds a region count, the unmerged range, and a flag that says whether a list
        /// of removed regions follows.
        /// </summary>
        HistoryItem ProduceCellUnMergeHistoryItem(int documentPartId, int targetObjectId) {
            int regionsCount = reader.ReadInt32();
            CellRange unmergedRange = reader.ReadCellRange(model);
            bool regionExpansionChange = reader.ReadBoolean();
            CellUnMergeHistoryItem result = new CellUnMergeHistoryItem(reader.GetObject(targetObjectId) as Worksheet, unmergedRange);
            // RemovedRegions is assigned only when the flag is set. Otherwise this method leaves
            // it as the constructor set it, and no list data is read.
            if (regionExpansionChange) {
                int removedRegionsCount = reader.ReadInt32();
                // The list is sized from the stored count. A negative count makes the List
                // constructor throw ArgumentOutOfRangeException. A count of zero yields an empty
                // list.
                result.RemovedRegions = new List<RegionBounds>(removedRegionsCount);
                for (int i = 0; i < removedRegionsCount; i++)
                    result.RemovedRegions.Add(reader.ReadRegionBound());
            }
            return result;
        }
        /// <summary>
        /// The insert mode is stored as one byte and cast to InsertCellMode. The cast does not
        /// check that the byte is a defined member. The list of non-merging ranges follows the
        /// changed region.
        /// </summary>
        HistoryItem ProduceMergedCellCollectionRangeInsertionHistoryItem(int documentPartId, int targetObjectId) {
            RegionBounds changedRegion = reader.ReadRegionBound();
            InsertCellMode mode = (InsertCellMode)reader.ReadByte();
            List<CellRange> nonMergingRanges = reader.ReadCellRangeList(model);
            return new MergedCellCollectionRangeInsertionHistoryItem(reader.GetObject(targetObjectId) as Worksheet, changedRegion, mode, nonMergingRanges);
        }
        /// <summary>
        /// The first three fields match the insertion record, except that the byte is cast to
        /// RemoveCellMode. An optional block of per-range removal details follows them.
        /// </summary>
        HistoryItem ProduceMergedCellCollectionRangeRemovalHistoryItem(int documentPartId, int targetObjectId) {
            RegionBounds changedRegion = reader.ReadRegionBound();
            RemoveCellMode mode = (RemoveCellMode)reader.ReadByte();
            List<CellRange> nonMergingRanges = reader.ReadCellRangeList(model);
            // When this flag is false, modifiedRemovingInfos stays null. When it is true and the
            // count is zero, it is an empty list. The item therefore gets one of two different
            // values.
            bool isModifiedRemovingInfosExists = reader.ReadBoolean();
            List<CellRangeOnDelWrapper> modifiedRemovingInfos = null;
            if (isModifiedRemovingInfosExists) {
                modifiedRemovingInfos = new List<CellRangeOnDelWrapper>();
                int modifiedRemovingInfosCount = reader.ReadInt32();
                // Each entry is stored in the order range, column and row indexes, region bounds,
                // partly-inside flag. This matches the CellRangeOnDelWrapper constructor's
                // parameter order. A negative count simply skips the loop, because this list has
                // no preset capacity.
                for (int i = 0; i < modifiedRemovingInfosCount; i++) {
                    CellRange cellRange = reader.ReadCellRange(model);
                    ColumnRowIndexes columnRowIndexes = reader.ReadColumnRowIndexes();
                    RegionBounds regionBounds = reader.ReadRegionBound();
                    bool isPartlyInside = reader.ReadBoolean();
                    modifiedRemovingInfos.Add(new CellRangeOnDelWrapper(cellRange, columnRowIndexes, regionBounds, isPartlyInside));
                }
            }
            return new MergedCellCollectionRangeRemovalHistoryItem(reader.GetObject(targetObjectId) as Worksheet, changedRegion, mode, nonMergingRanges, modifiedRemovingInfos);
        }
        /// <summary>
        /// In this record the axis is a single byte, followed by the inserted range.
        /// </summary>
        HistoryItem ProduceReferencesCollectionRangeInsertionHistoryItem(int documentPartId, int targetObjectId) {
            Axis axis = (Axis)reader.ReadByte();
            CellRange range = reader.ReadCellRange(model);
            return new ReferencesCollectionRangeInsertionHistoryItem(reader.GetObject(targetObjectId) as Worksheet, axis, range);
        }
        /// <summary>
        /// In this removal record the axis is read as a 32-bit integer, not as a byte as in the
        /// insertion record, so the two layouts are not interchangeable.
        /// </summary>
        HistoryItem ProduceReferencesCollectionRangeRemovalHistoryItem(int documentPartId, int targetObjectId) {
            Axis axis = (Axis)reader.ReadInt32();
            CellRange range = reader.ReadCellRange(model);
            List<RemovedReferenceWrapper> removedReferenceOwners = null;
            List<ModifiedRegionWrapper> modifiedRangeWrappers;
            // The first optional block lists references whose owners were removed. When its flag
            // is false, removedReferenceOwners stays null.
            if (reader.ReadBoolean()) {
                int removeReferencesCount = reader.ReadInt32();
                removedReferenceOwners = new List<RemovedReferenceWrapper>(removeReferencesCount);
                for (int i = 0; i < removeReferencesCount; i++) {
                    RegionBounds removedBounds = reader.ReadRegionBound();
                    // The cell key is rebuilt from one 64-bit value.
                    CellKey itemKey = new CellKey(reader.ReadInt64());
                    bool IsInVertex = reader.ReadBoolean();
                    Corners externalRegionCorners = null;
                    // A second flag inside each entry says whether external-region corners follow.
                    // Without them the wrapper still gets a Corners object, built with two null
                    // corners.
                    if (reader.ReadBoolean()) {
                        // C# evaluates arguments left to right, so each Corner reads its two
                        // integers and then its two flags in stream order. The top-left corner is
                        // read before the bottom-right one.
                        Corner extTopLeft = new Corner(reader.ReadInt32(), reader.ReadInt32(), reader.ReadBoolean(), reader.ReadBoolean());
                        Corner extBottomRight = new Corner(reader.ReadInt32(), reader.ReadInt32(), reader.ReadBoolean(), reader.ReadBoolean());
                        externalRegionCorners = new Corners(extTopLeft, extBottomRight);
                    }
                    else
                        externalRegionCorners = new Corners(null, null);
                    // Each entry is added in stream order, so list positions match the order in
                    // which the entries were written.
                    removedReferenceOwners.Add(new RemovedReferenceWrapper(removedBounds, itemKey, IsInVertex, externalRegionCorners));
                }
            }
            // The second optional block is independent of the first. Its flag is read even when
            // the first block was absent.
            modifiedRangeWrappers = null;
            if (reader.ReadBoolean()) {
                int modifiedRegionsCount = reader.ReadInt32();
                modifiedRangeWrappers = new List<ModifiedRegionWrapper>(modifiedRegionsCount);
                for (int i = 0; i < modifiedRegionsCount; i++) {
                    RegionBounds regionBounds = reader.ReadRegionBound();
                    RegionBounds borders = reader.ReadRegionBound();
                    bool containsPartlyInside = reader.ReadBoolean();
                    // The stream stores the partly-inside flag before the row index, while the
                    // ModifiedRegionWrapper constructor takes the row index first. The local names
                    // carry the values across correctly.
                    int rowIndex = reader.ReadInt32();
                    modifiedRangeWrappers.Add(new ModifiedRegionWrapper(regionBounds, borders, rowIndex, containsPartlyInside));
                }
            }
            return new ReferencesCollectionRangeRemovalHistoryItem(reader.GetObject(targetObjectId) as Worksheet, range, axis, removedReferenceOwners, modifiedRangeWrappers);
        }
        /// <summary>
        /// The byte and int packed-value records differ only in the width of the stored value
        /// index: 1 byte here and 4 bytes in the next method. The target is cast to the owner
        /// interface with the matching type argument.
        /// </summary>
        HistoryItem ProduceSetBytePackedValuesHistoryItem(int documentPartId, int targetObjectId) {
            byte newValueIndex = reader.ReadByte();
            return new SetBytePackedValuesHistoryItem(reader.GetObject(targetObjectId) as IPackedValuesOwner<byte>, newValueIndex);
        }
        HistoryItem ProduceSetIntPackedValuesHistoryItem(int documentPartId, int targetObjectId) {
            int newValueIndex = reader.ReadInt32();
            return new SetIntPackedValuesHistoryItem(reader.GetObject(targetObjectId) as IPackedValuesOwner<int>, newValueIndex);
        }
        /// <summary>
        /// The new height is a 4-byte float. The custom-height record below stores the flag first
        /// and then the height.
        /// </summary>
        HistoryItem ProduceSetRowHeightHistoryItem(int documentPartId, int targetObjectId) {
            float newHeight = reader.ReadSingle();
            return new SetRowHeightHistoryItem(reader.GetObject(targetObjectId) as Row, newHeight);
        }
        HistoryItem ProduceSetIsCustomRowHeightHistoryItem(int documentPartId, int targetObjectId) {
            bool isCustomHeight = reader.ReadBoolean();
            return new SetIsCustomRowHeightHistoryItem(reader.GetObject(targetObjectId) as Row, isCustomHeight);
        }
        HistoryItem ProduceSetCustomRowHeightHistoryItem(int documentPartId, int targetObjectId) {
            bool isCustomHeight = reader.ReadBoolean();
            float height = reader.ReadSingle();
            return new SetCustomRowHeightHistoryItem(reader.GetObject(targetObjectId) as Row, isCustomHeight, height);
        }
        /// <summary>
        /// Like the auto-filter index-change records, the column width and info index changes carry
        /// no payload, only the target column.
        /// </summary>
        HistoryItem ProduceColumnWidthIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new ColumnWidthIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Column);
        }
        HistoryItem ProduceColumnInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
            return new ColumnInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Column);
        }
        /// <summary>
        /// newColumn is an object id, not a column index. It is resolved through GetObject to the
        /// inserted Column, while insertRangeId is passed on unchanged.
        /// </summary>
        HistoryItem ProduceSpreadsheetColumnInsertedHistoryItem(int documentPartId, int targetObjectId) {
            int newColumn = reader.ReadInt32();
            int insertRangeId = reader.ReadInt32();
            return new SpreadsheetColumnInsertedHistoryItem(reader.GetObject(targetObjectId) as Worksheet, reader.GetObject(newColumn) as Column, insertRangeId);
        }
        /// <summary>
        /// Five fields are read in a fixed order: start, new count, old count, notification id, and
        /// a memory-exceeded flag. They are passed to the constructor in that same order.
        /// </summary>
        HistoryItem ProduceSpreadsheetColumnRangeRemovedHistoryItem(int documentPartId, int targetObjectId) {
            int start = reader.ReadInt32();
            int newCount = reader.ReadInt32();
            int oldCount = reader.ReadInt32();
            int notificationId = reader.ReadInt32();
            bool availableMemoryExceeded = reader.ReadBoolean();
            return new SpreadsheetColumnRangeRemovedHistoryItem(reader.GetObject(targetObjectId) as Worksheet, start, newCount, oldCount, notificationId, availableMemoryExceeded);
        }
        HistoryItem ProduceSpreadsheetColumnsOffsetHistoryItem(int documentPartId, int targetObjectId) {
            int offset = reader.ReadInt32();
            int startColumnIndex = reader.ReadInt32();
            int insertRangeId = reader.ReadInt32();
            int editedRangeCount = reader.ReadInt32();
            return new SpreadsheetColumnsOffsetHistoryItem(reader.GetObject(targetObjectId) as Worksheet, offset, startColumnIndex, insertRangeId, editedRangeCount);
        }
        /// <summary>
        /// documentPartId resolves the worksheet and targetObjectId resolves the column. The new
        /// start index is stored before the old one.
        /// </summary>
        HistoryItem ProduceSpreadsheetColumnStartIndexChangedHistoryItem(int documentPartId, int targetObjectId) {
            int newStartIndex = reader.ReadInt32();
            int oldStartIndex = reader.ReadInt32();
            return new SpreadsheetColumnStartIndexChangedHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Column, newStartIndex, oldStartIndex);
        }
        HistoryItem ProduceSpreadsheetColumnRangeClearedHistoryItem(int documentPartId, int targetObjectId) {
            int startIndex = reader.ReadInt32();
            int endIndex = reader.ReadInt32();
            return new SpreadsheetColumnRangeClearedHistoryItem(reader.GetObject(targetObjectId) as Worksheet, startIndex, endIndex);
        }
        /// <summary>
        /// These ranges are read as CellRangeBase rather than CellRange, unlike the other
        /// range-change records in this class.
        /// </summary>
        HistoryItem ProduceChangeDataValidationRangeHistoryItem(int documentPartId, int targetObjectId) {
            CellRangeBase oldValue = reader.ReadCellRangeBase(model);
            CellRangeBase newValue = reader.ReadCellRangeBase(model);
            return new ChangeDataValidationRangeHistoryItem(reader.GetObject(targetObjectId) as DataValidation, oldValue, newValue);
        }
        /// <summary>
        /// The expressions are decoded against a pushed worksheet and current cell. This lets
        /// relative references resolve from the validation's top-left cell. It also means
        /// dataValidation must not be null, because its Sheet and CellRange are read before any
        /// payload.
        /// </summary>
        HistoryItem ProduceChangeDataValidationExpressionHistoryItem(int documentPartId, int targetObjectId) {
            DataValidation dataValidation = reader.GetObject(targetObjectId) as DataValidation;
            ParsedExpression oldValue, newValue;
            WorkbookDataContext dataContext = model.DataContext;
            dataContext.PushCurrentWorksheet(dataValidation.Sheet);
            dataContext.PushCurrentCell(dataValidation.CellRange.TopLeft);
            // The try/finally pops the cell and the worksheet in the reverse order of the pushes.
            // This keeps the shared data-context stacks balanced even if decoding an expression
            // throws.
            try {
                oldValue = reader.ReadExpressionBinary(dataContext);
                newValue = reader.ReadExpressionBinary(dataContext);
            } finally {
                dataContext.PopCurrentCell();
                dataContext.PopCurrentWorksheet();
            }
            // The formula-used flag follows the two expressions and is read after the context has
            // been restored.
            bool isFormulaUsed = reader.ReadBoolean();
            return new ChangeDataValidationExpressionHistoryItem(dataValidation, oldValue, newValue, isFormulaUsed);
        }
        /// <summary>
        /// A leading type code guards the notification context. Insert records must carry 0, which
        /// matches the code that ReadNotificationContext maps to InsertRangeNotificationContext.
        /// </summary>
        HistoryItem ProduceRangeInsertedAfterHistoryItem(int documentPartId, int targetObjectId) {
            byte typeCode = reader.ReadByte();
            // For example, a stored code of 1 makes this throw InvalidDataException with the
            // message "Incorrect type code.1", before anything else is read.
            if (typeCode != 0)
                throw new InvalidDataException("Incorrect type code." + typeCode.ToString());
            // The context is built with the workbook's data context and then fills itself from the
            // stream, so its fields come before the range id and the range.
            InsertRangeNotificationContext context = new InsertRangeNotificationContext(model.DataContext);
            context.Read(reader, model.DataContext);
            int insertedRangeId = reader.ReadInt32();
            CellRangeBase range = reader.ReadCellRangeBase(model);
            return new RangeInsertedAfterHistoryItem(model, insertedRangeId, range, context);
        }
        /// <summary>
        /// Remove records must carry type code 1. The layout after the code is the same as the
        /// insert-after record: context, range id, range.
        /// </summary>
        HistoryItem ProduceRangeRemovedAfterHistoryItem(int documentPartId, int targetObjectId) {
            byte typeCode = reader.ReadByte();
            if (typeCode != 1)
                throw new InvalidDataException("Incorrect type code." + typeCode.ToString());
            RemoveRangeNotificationContext context = new RemoveRangeNotificationContext(model.DataContext);
            context.Read(reader, model.DataContext);
            int insertedRangeId = reader.ReadInt32();
            CellRangeBase range = reader.ReadCellRangeBase(model);
            return new RangeRemovedAfterHistoryItem(model, insertedRangeId, range, context);
        }
        /// <summary>
        /// The same layout and type check as the remove-after record; only the item type differs.
        /// </summary>
        HistoryItem ProduceRangeRemovedBeforeHistoryItem(int documentPartId, int targetObjectId) {
            byte typeCode = reader.ReadByte();
            if (typeCode != 1)
                throw new InvalidDataException("Incorrect type code." + typeCode.ToString());
            RemoveRangeNotificationContext context = new RemoveRangeNotificationContext(model.DataContext);
            context.Read(reader, model.DataContext);
            int insertedRangeId = reader.ReadInt32();
            CellRangeBase range = reader.ReadCellRangeBase(model);
            return new RangeRemovedBeforeHistoryItem(model, insertedRangeId, range, context);
        }
        /// <summary>
        /// After the type check this record stores only the context. Unlike the other three
        /// range-notification records, it has no range id and no range.
        /// </summary>
        HistoryItem ProduceRangeInsertedBeforeHistoryItem(int documentPartId, int targetObjectId) {
            byte typeCode = reader.ReadByte();
            if (typeCode != 0)
                throw new InvalidDataException("Incorrect type code." + typeCode.ToString());
            InsertRangeNotificationContext context = new InsertRangeNotificationContext(model.DataContext);
            context.Read(reader, model.DataContext);
            return new RangeInsertedBeforeHistoryItem(model, context);
        }
        /// <summary>
        /// Shift-up and shift-down records store one range each, applied to the worksheet from the
        /// target id.
        /// </summary>
        HistoryItem ProduceShiftCellsUpHistoryItem(int documentPartId, int targetObjectId) {
            CellRange range = reader.ReadCellRange(model);
            return new ShiftCellsUpHistoryItem(reader.GetObject(targetObjectId) as Worksheet, range);
        }
        HistoryItem ProduceShiftCellsDownHistoryItem(int documentPartId, int targetObjectId) {
            CellRange range = reader.ReadCellRange(model);
            return new ShiftCellsDownHistoryItem(reader.GetObject(targetObjectId) as Worksheet, range);
        }
        /// <summary>
        /// Maps the leading type code to a context class: 0 is insert, 1 is remove, 2 is a removed
        /// defined name, 3 is cleared defined names. Any other code throws before the context reads
        /// its body.
        /// </summary>
        DocumentChangedNotificationContext ReadNotificationContext() {
            DocumentChangedNotificationContext context = null;
            byte typeCode = reader.ReadByte();
            switch (typeCode) {
                case 0:
                    context = new InsertRangeNotificationContext(model.DataContext);
                    break;
                case 1:
                    context = new RemoveRangeNotificationContext(model.DataContext);
                    break;
                case 2:
                    context = new DefinedNameRemovedNotificationContext();
                    break;
                case 3:
                    context = new DefinedNamesClearedNotificationContext();
                    break;
                default:
                    throw new InvalidDataException("Incorrect type code." + typeCode.ToString());
            }
            // Every context reads its body the same way once it has been chosen, so the switch
            // only decides which class parses the bytes that follow.
            context.Read(reader, model.DataContext);
            return context;
        }
        /// <summary>
        /// The before and after formula-change records consist only of a notification context,
        /// whose kind is chosen by the stored type code.
        /// </summary>
        HistoryItem ProduceDocumentFormulasChangedBeforeHistoryItem(int documentPartId, int targetObjectId) {
            DocumentChangedNotificationContext context = ReadNotificationContext();
            return new DocumentFormulasChangedBeforeHistoryItem(model, context);
        }
        HistoryItem ProduceDocumentFormulasChangedAfterHistoryItem(int documentPartId, int targetObjectId) {
            DocumentChangedNotificationContext context = ReadNotificationContext();
            return new DocumentFormulasChangedAfterHistoryItem(model, context);
        }
        /// <summary>
        /// Formula data is decoded at workbook scope with the current cell set to row 0, column 0.
        /// No worksheet is pushed.
        /// </summary>
        HistoryItem ProduceFormulaDataExpressionPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
            FormulaData formulaData = reader.GetObject(targetObjectId) as FormulaData;
            ParsedExpression oldValue, newValue;
            WorkbookDataContext dataContext = model.DataContext;
            // The workbook is pushed first and popped last in the finally block. This keeps the
            // pushes and pops paired even if decoding throws.
            dataContext.PushCurrentWorkbook(model);
            dataContext.PushCurrentCell(0, 0);
            try {
                oldValue = reader.ReadExpressionBinary(dataContext);
                newValue = reader.ReadExpressionBinary(dataContext);
            } finally {
                dataContext.PopCurrentCell();
                dataContext.PopCurrentWorkbook();
            }
            return new FormulaDataExpressionPropertyChangedHistoryItem(model, formulaData, oldValue, newValue);
        }
        /// <summary>
        /// Sparkline expressions are decoded against the group's own sheet with the current cell at
        /// 0, 0. sparklineGroup must therefore resolve to a non-null object before its Sheet is
        /// read.
        /// </summary>
        HistoryItem ProduceSparklineGroupExpressionHistoryItem(int documentPartId, int targetObjectId) {
            SparklineGroup sparklineGroup = reader.GetObject(targetObjectId) as SparklineGroup;
            ParsedExpression oldValue, newValue;
            WorkbookDataContext dataContext = model.DataContext;
            dataContext.PushCurrentWorksheet(sparklineGroup.Sheet);
            dataContext.PushCurrentCell(0, 0);
            try {
                oldValue = reader.ReadExpressionBinary(dataContext);
                newValue = reader.ReadExpressionBinary(dataContext);
            } finally {
                dataContext.PopCurrentCell();
                dataContext.PopCurrentWorksheet();
            }
            return new SparklineGroupExpressionHistoryItem(sparklineGroup, oldValue, newValue);
        }
        /// <summary>
        /// Only one color type byte is stored, and it is passed as the old value. The old color and
        /// the new color follow it, in that order.
        /// </summary>
        HistoryItem ProduceSparklineGroupColorsHistoryItem(int documentPartId, int targetObjectId) {
            SparklineColorType oldValue = (SparklineColorType)reader.ReadByte();
            System.Drawing.Color oldColorValue = reader.ReadColor();
            System.Drawing.Color newColorValue = reader.ReadColor();
            return new SparklineGroupColorsHistoryItem(reader.GetObject(targetObjectId) as SparklineGroup, oldValue, oldColorValue, newColorValue);
        }
    }
}
