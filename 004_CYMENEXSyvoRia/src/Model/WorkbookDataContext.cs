/*
 * Decides when formulas must be marked changed after a defined name is removed or a name
 * collection is cleared, and adapts left-shift removal handling for right-shift cell insertion.
 * The name visitors set FormulaChanged on matching name tokens, skipping external references and
 * names shadowed by sheet-level ones. The insert visitor reuses its base traversal and only swaps
 * the logic object and the table-column shifts.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    #region DefinedNameRemovedVisitor
    public class DefinedNameRemovedVisitor : ReplaceThingsPRNVisitor {
        readonly DefinedName definedName;
        /// <summary>
        /// Computed once per visitor against the current worksheet, so unqualified name tokens need
        /// no scope lookup each.
        /// </summary>
        readonly bool sheetContainsDNWithSameName;
        public DefinedNameRemovedVisitor(DefinedName definedName, WorkbookDataContext dataContext) : base(dataContext) {
            this.definedName = definedName;
            int dnScopeSheedId = definedName.ScopedSheetId;
            int worksheetId = dataContext.CurrentWorksheet.SheetId;
            // True when the removed name is scoped to another sheet, or is workbook-scoped but the
            // current sheet has a same-named name (looked up with SheetId + 1); e.g. scope 3,
            // current sheet 1 gives true.
            sheetContainsDNWithSameName = worksheetId != dnScopeSheedId && (dnScopeSheedId >= 0 || dataContext.CurrentWorkbook.DefinedNames.Contains(definedName.Name, dataContext.CurrentWorksheet.SheetId + 1));
        }
        public override void Visit(ParsedThingName thing) {
            // Unqualified tokens here cannot refer to the removed name.
            if (sheetContainsDNWithSameName)
                return;
            // Names match case-insensitively with invariant culture.
            if (StringExtensions.CompareInvariantCultureIgnoreCase(definedName.Name, thing.DefinedName) == 0)
                FormulaChanged = true;
        }
        public override void Visit(ParsedThingNameX thing) {
            SheetDefinition def = DataContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            if (def.IsExternalReference)
                return;
            // Qualified tokens are judged against the first sheet of their sheet definition; an
            // unresolved sheet leaves the formula unchanged.
            IWorksheet? startSheet = def.GetSheetStart(DataContext);
            if (startSheet == null || definedName.ScopedSheetId >= 0 && startSheet.SheetId != definedName.ScopedSheetId)
                return;
            // A workbook-scoped removal is shadowed when the target sheet holds its own name with
            // the same text.
            if (definedName.ScopedSheetId < 0 && startSheet.Workbook.DefinedNames.Contains(definedName.Name, startSheet.SheetId + 1))
                return;
            if (StringExtensions.CompareInvariantCultureIgnoreCase(definedName.Name, thing.DefinedName) == 0)
                FormulaChanged = true;
        }
    }
    #endregion
    #region DefinedNameCollectionClearedVisitor
    public class DefinedNameCollectionClearedVisitor : ReplaceThingsPRNVisitor {
        readonly int scopedSheetId;
        public DefinedNameCollectionClearedVisitor(int sheetId, WorkbookDataContext dataContext) : base(dataContext) {
            scopedSheetId = sheetId;
        }
        public override void Visit(ParsedThingName thing) {
            // A negative id means the workbook-level collection was cleared; any name token counts
            // unless a sheet-level name on the current sheet still resolves it.
            if (scopedSheetId < 0) {
                if (!DataContext.CurrentWorkbook.DefinedNames.Contains(thing.DefinedName, DataContext.CurrentWorksheet.SheetId + 1))
                    FormulaChanged = true;
            } else {
                if (scopedSheetId == DataContext.CurrentWorksheet.SheetId)
                    FormulaChanged = true;
            }
        }
        public override void Visit(ParsedThingNameX thing) {
            SheetDefinition def = DataContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            if (def.IsExternalReference)
                return;
            IWorksheet? startSheet = def.GetSheetStart(DataContext);
            if (startSheet == null)
                return;
            if (scopedSheetId < 0) {
                if (!startSheet.Workbook.DefinedNames.Contains(thing.DefinedName, startSheet.SheetId + 1))
                    FormulaChanged = true;
            } else {
                if (scopedSheetId == startSheet.SheetId)
                    FormulaChanged = true;
            }
        }
    }
    #endregion

    #region InsertedShiftRightRPNVisitor
    public class InsertedShiftRightRPNVisitor : RemovedShiftLeftRPNVisitor {
        public InsertedShiftRightRPNVisitor(InsertRangeNotificationContext notificationContext, WorkbookDataContext dataContext)
            : base(notificationContext, dataContext) {
        }
        protected override RemoveShiftLeftRPNLogic GetLogic(CellRange cellRange) {
            return new InsertShiftRightRPNLogic(cellRange);
        }
        /// <summary>
        /// Insertion never treats a cell as being removed.
        /// </summary>
        protected override bool CellIsDefaultRemoving(CYMENEX.Data.ICellBase cell) => false;
        protected override bool IsRangeIncludes(CellRange intersectRange, CellRange range, CellRange tableRange) {
            // Only tables that fully contain the inserted area are adjusted.
            return tableRange.Includes(intersectRange);
        }
        protected override void ProcessRangeIncludedInTable(CellRange range, CellRange intersectRange, ParsedThingTable thing) {
            // For example, inserting 2 columns starting at column 4 into a reference starting at
            // column 5 adds 2 to ColumnStartIndex.
            if (range.LeftColumnIndex >= intersectRange.LeftColumnIndex)
                thing.ColumnStartIndex += intersectRange.Width;
            // A ColumnEndIndex of -1 is left unchanged.
            if (thing.ColumnEndIndex != -1 && range.RightColumnIndex >= intersectRange.LeftColumnIndex)
                thing.ColumnEndIndex += intersectRange.Width;
        }
    }
    #endregion
}
