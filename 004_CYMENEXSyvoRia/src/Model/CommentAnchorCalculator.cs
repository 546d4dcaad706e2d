/*
 * Works out where a comment box sits on the sheet by turning its size and a reference cell into
 * start and end anchor points, each a column or row index plus an offset. CalculateAnchorPoints
 * finds the reference column and the width of any merged range there, then runs one horizontal and
 * one vertical walker; SetReference also writes the result into the anchor data. A walker steps
 * cell by cell over column widths or row heights in pixels, first to the box's near edge, then
 * across its size to the far edge. With a valid OldPosition the box keeps its placement relative
 * to that cell; otherwise, or when a walk runs off the sheet, default gaps around the reference
 * cell apply.
 */
using CYMENEX.Office.DefinedNames;
using System;
using CYMENEX.UnitsConversion;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.Pictures;
using CYMENEX.Drawing;
using CYMENEX.Office.ChartNodes.ChartDataConnection;
using CYMENEX.Office.Chart.Util;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Import.OpenXml.Vml;
using CYMENEX.Office.Text;

namespace CYMENEX.SyvoRia.Model {
    /// <summary>
    /// Instances keep state between calls: OldPosition and UseDefaultOffsets are read on each
    /// calculation, and From and To hold the last result.
    /// </summary>
    public class CommentAnchorCalculator {
        private readonly VmlAnchorData anchor;
        /// <summary>
        /// Stays null when both enhanced column width and enhanced row height are on; every use of
        /// it in this class sits behind a check of the matching option.
        /// </summary>
        private readonly IColumnWidthCalculationService calculator;
        /// <summary>
        /// Box size in model units, used when the anchor's Width or Height is zero.
        /// </summary>
        public const int DefaultWidth = 2160;
        public const int DefaultHeight = 1185;
        /// <summary>
        /// Default gaps in model units between the box and the reference cell; each walker turns
        /// them into pixels with its own DPI before walking.
        /// </summary>
        private const int defaultHorizontalOffset = 225;
        private const int defaultTopOffset = 150;
        private const int defaultBottomOffset = 120;
        private const int defaultVerticalOffset = 30;
        /// <summary>
        /// While this is invalid, every calculation uses default placement.
        /// </summary>
        private CellPosition oldPosition = CellPosition.InvalidValue;

        public CommentAnchorCalculator(VmlAnchorData anchor) {
            Guard.ArgumentNotNull(anchor, "anchor");
            this.anchor = anchor;
            // The service is fetched only when at least one of the two measurements uses it
            // instead of the layout unit manager.
            if (!Sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth || !Sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
                calculator = Workbook.GetService<IColumnWidthCalculationService>();
        }

        Worksheet Sheet { get { return anchor.AnchorData.Worksheet; } }
        DocumentModel Workbook { get { return Sheet.Workbook; } }

        public AnchorPoint From { get; private set; }
        public AnchorPoint To { get; private set; }

        public CellPosition OldPosition { get { return oldPosition; } set { oldPosition = value; } }
        /// <summary>
        /// When set, the stored anchor is ignored and the box gets default placement even with a
        /// valid OldPosition.
        /// </summary>
        public bool UseDefaultOffsets { get; set; }
        
        /// <summary>
        /// Both positions are written only after From and To have been computed together.
        /// </summary>
        public void SetReference(CellPosition reference) {
            CalculateAnchorPoints(reference);
            anchor.AnchorData.SetStartingPosition(From);
            anchor.AnchorData.SetEndingPosition(To);
        }

        /// <summary>
        /// With an old position, the width of the merged range at the old cell is kept and the new
        /// column is moved to the right end of a range that wide: old cell A1 in merged A1:C1 gives
        /// oldColumn 2 and rangeWidth 3, so a new column 5 becomes 7. Without one, the merge at the
        /// new cell decides both. Rows are not corrected for merges.
        /// </summary>
        public void CalculateAnchorPoints(CellPosition reference) {
            int column = reference.Column;
            int row = reference.Row;
            int oldColumn = oldPosition.Column;
            int oldRow = oldPosition.Row;
            var oldExists = oldPosition.IsValid;
            int rangeWidth;
            if (oldExists) {
                oldColumn = CorrectColumnIndexIfMerged(oldColumn, oldRow);
                rangeWidth = oldColumn - oldPosition.Column + 1;
                column += rangeWidth - 1;
            } else {
                column = CorrectColumnIndexIfMerged(column, row);
                rangeWidth = column - reference.Column + 1;
            }
            CalculateAnchorPointsCore(column, row, oldColumn, oldRow, rangeWidth, oldExists);
        }

        /// <summary>
        /// Returns the right column of the merged range holding the cell, or the column unchanged
        /// when the cell is not merged.
        /// </summary>
        int CorrectColumnIndexIfMerged(int column, int row) {
            CellRange mergedRange = Sheet.MergedCells.GetMergedCellRange(column, row);
            if(mergedRange != null)
                return mergedRange.RightColumnIndex;
            return column;
        }

        /// <summary>
        /// The two axes end up either both default or both relative to the old position.
        /// </summary>
        void CalculateAnchorPointsCore(int column, int row, int oldColumn, int oldRow, int rangeWidth, bool caclculateFromOldPosition) {
            // A zero width or height in the anchor is treated as unset.
            float width = anchor.Width == 0 ? DefaultWidth : anchor.Width;
            float height = anchor.Height == 0 ? DefaultHeight : anchor.Height;
            float maxDigitWidth = 0;
            float maxDigitWidthInPixels = 0;

            // Digit widths feed the calculator's column widths; when the layout unit manager
            // measures columns they stay zero.
            if (!Sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth) {
                maxDigitWidth = calculator.CalculateMaxDigitWidthInLayoutUnits(Workbook);
                maxDigitWidthInPixels = calculator.CalculateMaxDigitWidthInPixels(Workbook);
            }
            // Walks start left to right and top to bottom; a walk that runs off the sheet can
            // return a walker of the opposite direction instead.
            HorizontalWalkerBase horizontalWalker = new LeftToRightWalker(maxDigitWidth, maxDigitWidthInPixels, rangeWidth, Sheet.MaxColumnCount);
            VerticalWalkerBase verticalWalker = new TopToBottomWalker(Sheet.MaxRowCount);
            // Default placement is used when asked for, or when there is no old position to keep
            // the box relative to.
            if (UseDefaultOffsets || !caclculateFromOldPosition) {
                horizontalWalker = horizontalWalker.GetDefaultWalkResult(Sheet, calculator, width, column);
                verticalWalker = verticalWalker.GetDefaultWalkResult(Sheet, calculator, height, row);
            }
            else {
                horizontalWalker = horizontalWalker.GetWalkResult(calculator, anchor, width, oldColumn, column);
                // A default horizontal result means the relative walk failed, so the vertical axis
                // is placed by default too.
                if (horizontalWalker.IsDefault)
                    verticalWalker = verticalWalker.GetDefaultWalkResult(Sheet, calculator, height, row);
                else
                    verticalWalker = verticalWalker.GetWalkResult(calculator, anchor, height, oldRow, row);
                // A fresh walker is needed because the relative walk has already changed the state
                // of the first one.
                if (verticalWalker.IsDefault && !horizontalWalker.IsDefault) {
                    horizontalWalker = new LeftToRightWalker(maxDigitWidth, maxDigitWidthInPixels, rangeWidth, Sheet.MaxColumnCount);
                    horizontalWalker = horizontalWalker.GetDefaultWalkResult(Sheet, calculator, width, column);
                }
            }
            // Offsets were converted from pixels to model units when each edge was found.
            From = new AnchorPoint(Sheet.SheetId, horizontalWalker.LeftColumn, verticalWalker.TopRow, (float)horizontalWalker.LeftOffset, (float)verticalWalker.TopOffset);
            To = new AnchorPoint(Sheet.SheetId, horizontalWalker.RightColumn, verticalWalker.BottomRow, (float)horizontalWalker.RightOffset, (float)verticalWalker.BottomOffset);
        }

        /// <summary>
        /// Walks along one axis, one column or row at a time, in pixels. Near and Far are the edge
        /// the walk starts at and the edge it ends at; each subclass picks the direction and which
        /// result properties receive them. MoveForward means moving in the walker's own direction,
        /// so walkers going the opposite way swap MoveForward and MoveBackward.
        /// </summary>
        abstract class WalkerBase {
            public bool IsDefault { get; protected set; }
            /// <summary>
            /// Pixels left in the stopping cell past the found edge, in the direction the move
            /// went.
            /// </summary>
            protected int RemainingDistance { get; private set; }
            /// <summary>
            /// Found edge's distance from the start (top or left) of its cell, in model units.
            /// </summary>
            protected int Offset { get; private set; }
            /// <summary>
            /// Pixels from the found edge to the other end of its cell, against the move that found
            /// it; used to continue walking the other way.
            /// </summary>
            protected int OppositeOffset { get; private set; }
            protected int CurrentIndex { get; set; }
            /// <summary>
            /// Column or row count; MoveToEnd stops before this index.
            /// </summary>
            protected int MaxIndex { get; private set; }
            protected abstract int NearIndex { get; set; }
            protected abstract int NearOffset { get; set; }
            protected abstract int FarIndex { get; set; }
            protected abstract int FarOffset { get; set; }

            protected abstract float GetDpi(DocumentModel workbook);
            protected abstract WalkerBase GetDefaultWalkResultCore(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels, int newPosition);
            protected abstract WalkerBase GetForwardWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels, int nearStartIndex, int farStartIndex, int offsetInPixels);
            protected abstract WalkerBase GetBackwardWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels, int index, int offsetInPixels);

            protected abstract int GetFromPosition(VmlAnchorData anchor);
            protected abstract int GetToPosition(VmlAnchorData anchor);
            protected abstract int GetFromOffset(VmlAnchorData anchor);
            protected abstract int GetToOffset(VmlAnchorData anchor);

            protected abstract void CalculateDefaultOffsets(Worksheet sheet);
            protected abstract bool CanMove(Worksheet sheet, int remainingDistance, int step);
            protected abstract bool MoveForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels);
            protected abstract bool MoveBackward(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels);
            protected abstract int CalculateStepCore(Worksheet sheet, IColumnWidthCalculationService calculator);

            protected WalkerBase(int maxIndex) {
                MaxIndex = maxIndex;
            }

            /// <summary>
            /// Keeps the box where it was relative to the old reference cell by measuring the gap
            /// between that cell and the box's stored edges and walking the same gap from
            /// newPosition. CalculateDefaultOffsets runs first because a failed walk falls back to
            /// default placement, which reads those offsets. CalculateDistance moves CurrentIndex,
            /// so it must run before the walk that resets it.
            /// </summary>
            protected WalkerBase GetWalkResultCore(IColumnWidthCalculationService calculator, VmlAnchorData anchor, float distance, int oldPosition, int newPosition) {
                Worksheet sheet = anchor.AnchorData.Worksheet;
                CalculateDefaultOffsets(sheet);
                int distanceInPixels = ModelUnitsToPixels(sheet, distance);
                int offset = GetFromOffset(anchor);
                int fromPosition = GetFromPosition(anchor);
                // The box starts in the old cell's column or row: walk from the new one with the
                // same offset.
                if (fromPosition == oldPosition)
                    return GetForwardWalkResult(sheet, calculator, distanceInPixels, newPosition, newPosition, offset);
                // The box starts after the old cell, so the gap counts from the start of the next
                // cell: old index 2, start index 5 at 10 px, and cells 3 and 4 at 64 px each give
                // 138 px, walked from newPosition + 1.
                if (fromPosition > oldPosition) {
                    if (fromPosition > oldPosition + 1)
                        offset += CalculateDistance(sheet, calculator, oldPosition + 1, fromPosition);
                    return GetForwardWalkResult(sheet, calculator, distanceInPixels, newPosition + 1, newPosition, offset);
                }
                // The box starts before the old cell; if it also ends before it, the gap from the
                // box's end to the old cell's start is walked backward from newPosition, and the
                // far edge is found beyond it.
                int toPosition = GetToPosition(anchor);
                if (toPosition < oldPosition) {
                    offset = CalculateDistance(sheet, calculator, toPosition, oldPosition) - GetToOffset(anchor);
                    return GetBackwardWalkResult(sheet, calculator, distanceInPixels, newPosition, offset);
                }
                // Otherwise the box overlaps the old cell: the pixels from the box's start to the
                // old cell's start are walked back from the start of the new cell before the full
                // size is walked forward.
                offset = CalculateDistance(sheet, calculator, fromPosition, oldPosition) - offset;
                if (WalkBackThenForward(sheet, calculator, distanceInPixels, newPosition - 1, offset))
                    return this;
                else
                    return GetDefaultWalkResultCore(sheet, calculator, distanceInPixels, newPosition);
            }

            /// <summary>
            /// Finds the near edge by moving offsetInPixels against the walk direction, starting at
            /// the boundary of cell currentIndex that lies in the walk direction. It then walks
            /// distanceInPixels, starting with the part of that cell beyond the edge. Returns false
            /// if either move runs off the sheet.
            /// </summary>
            protected bool WalkBackThenForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels, int currentIndex, int offsetInPixels) {
                CurrentIndex = currentIndex;
                if (!MoveBackward(sheet, calculator, offsetInPixels))
                    return false;
                return WalkCore(sheet, calculator, OppositeOffset, distanceInPixels);
            }
            /// <summary>
            /// Finds the near edge offsetInPixels into the walk direction, counting from the
            /// boundary of cell startIndex that faces against the walk. It then walks
            /// distanceInPixels from there, starting with what is left of that cell.
            /// </summary>
            protected bool WalkForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels, int startIndex, int offsetInPixels) {
                CurrentIndex = startIndex;
                if (!MoveForward(sheet, calculator, offsetInPixels))
                    return false;
                return WalkCore(sheet, calculator, RemainingDistance, distanceInPixels);
            }

            /// <summary>
            /// Records the near edge and takes the rest of the current cell off the distance. If
            /// the box ends in that same cell, the far edge is recorded there; otherwise the walk
            /// goes on cell by cell. Walking right, a left edge 20 px into a 64 px column leaves 44
            /// px; a 30 px box gives -14, so the right edge lies 30 px past the left edge, and
            /// CorrectOffset makes that 50 px from the column's start.
            /// </summary>
            bool WalkCore(Worksheet sheet, IColumnWidthCalculationService calculator, int remainingDistanceAfterOffset, int distanceInPixels) {
                SetNearIndexAndOffset();
                distanceInPixels -= remainingDistanceAfterOffset;
                if (!CanMove(sheet, distanceInPixels, remainingDistanceAfterOffset)) {
                    SetFarIndexAndOffset();
                    CorrectOffset();
                    return true;
                }
                if (!MoveForward(sheet, calculator, distanceInPixels))
                    return false;
                SetFarIndexAndOffset();
                return true;
            }

            /// <summary>
            /// Steps toward index 0, taking each cell's pixel size off the distance, and stops in
            /// the cell where the distance reaches zero or below. Returns false if index 0 is
            /// passed with distance left, or at once when CurrentIndex is already negative.
            /// </summary>
            protected bool MoveToBeginning(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels) {
                while (CurrentIndex >= 0) {
                    int step = CalculateStep(sheet, calculator);
                    distanceInPixels -= step;
                    if (!CanMoveBackward(sheet, distanceInPixels, step))
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Steps toward MaxIndex the same way; returns false when MaxIndex is reached with
            /// distance left.
            /// </summary>
            protected bool MoveToEnd(Worksheet sheet, IColumnWidthCalculationService calculator, int distanceInPixels) {
                while (CurrentIndex < MaxIndex) {
                    int step = CalculateStep(sheet, calculator);
                    distanceInPixels -= step;
                    if (!CanMoveForward(sheet, distanceInPixels, step))
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Each cell is rounded to whole pixels on its own, so a long walk can differ by a few
            /// pixels from CalculateDistance, which rounds the sum once.
            /// </summary>
            int CalculateStep(Worksheet sheet, IColumnWidthCalculationService calculator) {
                return LayoutUnitsToPixels(sheet, CalculateStepCore(sheet, calculator));
            }
            /// <summary>
            /// On stopping, the edge lies -remainingDistance pixels from the start of the current
            /// cell and remainingDistance + step from its end: 20 px left and a 64 px cell give
            /// -44, so the edge is 44 px from the start and 20 px from the end.
            /// </summary>
            protected bool CanMoveBackward(Worksheet sheet, int remainingDistance, int step) {
                if (remainingDistance <= 0) {
                    SetResults(sheet, -remainingDistance, -remainingDistance, remainingDistance + step);
                    return false;
                }
                CurrentIndex--;
                return true;
            }
            /// <summary>
            /// On stopping, the edge lies remainingDistance + step pixels from the start of the
            /// current cell and -remainingDistance from its end: 100 px with 64 px cells gives 36
            /// and moves on, then -28, so the edge is 36 px into the second cell.
            /// </summary>
            protected bool CanMoveForward(Worksheet sheet, int remainingDistance, int step) {
                if (remainingDistance <= 0) {
                    SetResults(sheet, -remainingDistance, remainingDistance + step, remainingDistance + step);
                    return false;
                }
                CurrentIndex++;
                return true;
            }

            /// <summary>
            /// Only Offset is stored in model units; the other two stay in pixels for further
            /// walking.
            /// </summary>
            void SetResults(Worksheet sheet, int remainingDistance, int offset, int oppositeOffset) {
                RemainingDistance = remainingDistance;
                Offset = PixelsToModelUnits(sheet, offset);
                OppositeOffset = oppositeOffset;
            }
            /// <summary>
            /// Called only when both edges fall in the same cell; forward walkers override it
            /// because their far offset is then measured from the near edge, not from the cell
            /// start.
            /// </summary>
            protected virtual void CorrectOffset() {
            }
            void SetNearIndexAndOffset() {
                NearOffset = Offset;
                NearIndex = CurrentIndex;
            }
            void SetFarIndexAndOffset() {
                FarOffset = Offset;
                FarIndex = CurrentIndex;
            }

            /// <summary>
            /// Sums cells startIndex up to but not including endIndex in layout units and rounds
            /// once to pixels; gives 0 when startIndex is not below endIndex.
            /// </summary>
            int CalculateDistance(Worksheet sheet, IColumnWidthCalculationService calculator, int startIndex, int endIndex) {
                int result = 0;
                CurrentIndex = startIndex;
                while (CurrentIndex < endIndex) {
                    result += CalculateStepCore(sheet, calculator);
                    CurrentIndex++;
                }
                return LayoutUnitsToPixels(sheet, result);
            }

            /// <summary>
            /// The cast truncates toward zero.
            /// </summary>
            protected int ModelUnitsToPixels(Worksheet sheet, float modelUnits) {
                return (int)sheet.Workbook.UnitConverter.ModelUnitsToPixelsF(modelUnits, GetDpi(sheet.Workbook));
            }
            int PixelsToModelUnits(Worksheet sheet, int pixels) {
                return sheet.Workbook.UnitConverter.PixelsToModelUnits(pixels, GetDpi(sheet.Workbook));
            }
            int LayoutUnitsToPixels(Worksheet sheet, int layoutUnits) {
                return (int)Math.Round(sheet.Workbook.LayoutUnitConverter.LayoutUnitsToPixelsF(layoutUnits, GetDpi(sheet.Workbook)));
            }
        }

        /// <summary>
        /// Vertical walker: measures row heights with the screen's vertical DPI and fills the top
        /// and bottom rows and offsets.
        /// </summary>
        abstract class VerticalWalkerBase : WalkerBase {
            int topRow;
            int topOffset;
            int bottomRow;
            int bottomOffset;
            /// <summary>
            /// Pixel versions of the vertical default gaps; CalculateDefaultOffsets must fill them
            /// before a default walk, and walkers created here receive them as arguments.
            /// </summary>
            int defaultVerticalOffsetInPixels;
            int defaultTopOffsetInPixels;
            int defaultBottomOffsetInPixels;

            protected VerticalWalkerBase(int maxIndex) : base(maxIndex) {
            }

            public int TopRow { get { return topRow; } protected set { topRow = value; } }
            public int TopOffset { get { return topOffset; } protected set { topOffset = value; } }
            public int BottomRow { get { return bottomRow; } protected set { bottomRow = value; } }
            public int BottomOffset { get { return bottomOffset; } protected set { bottomOffset = value; } }

            protected override float GetDpi(DocumentModel workbook) {
                return workbook.ScreenDpiY;
            }

            public VerticalWalkerBase GetWalkResult(IColumnWidthCalculationService calculator, VmlAnchorData anchor, float height, int oldPosition, int newPosition) {
                return GetWalkResultCore(calculator, anchor, height, oldPosition, newPosition) as VerticalWalkerBase;
            }
            public VerticalWalkerBase GetDefaultWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, float height, int row) {
                CalculateDefaultOffsets(sheet);
                int heightInPixels = ModelUnitsToPixels(sheet, height);
                return GetDefaultWalkResultCore(sheet, calculator, heightInPixels, row) as VerticalWalkerBase;
            }

            /// <summary>
            /// Hangs the box downward from the reference row first; only when both downward
            /// placements fail is it hung upward.
            /// </summary>
            protected override WalkerBase GetDefaultWalkResultCore(Worksheet sheet, IColumnWidthCalculationService calculator, int heightInPixels, int row) {
                WalkerBase result = GetDefaultTopToBottomResult(sheet, calculator, heightInPixels, row);
                if (result == null)
                    result = GetDefaultBottomToTopWalkResult(sheet, calculator, heightInPixels, row);
                return result;
            }
            /// <summary>
            /// Places the top edge defaultTopOffset pixels above the top of the row and walks the
            /// height down. If that fails, for example at the first row, where the start index is
            /// -1, the top edge goes defaultVerticalOffset pixels below the row's top instead.
            /// Returns null when both fail.
            /// </summary>
            VerticalWalkerBase GetDefaultTopToBottomResult(Worksheet sheet, IColumnWidthCalculationService calculator, int heightInPixels, int row) {
                IsDefault = true;
                if (!WalkBackThenForward(sheet, calculator, heightInPixels, row - 1, defaultTopOffsetInPixels))
                    if (!WalkForward(sheet, calculator, heightInPixels, row, defaultVerticalOffsetInPixels))
                        return null;
                return this;
            }
            /// <summary>
            /// Places the bottom edge defaultBottomOffset pixels below the top of the row and walks
            /// the height up; if that fails, the bottom edge goes defaultVerticalOffset pixels
            /// above the row's top. The walker is returned even if this second walk fails.
            /// </summary>
            VerticalWalkerBase GetDefaultBottomToTopWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int heightInPixels, int row) {
                VerticalWalkerBase walker = new BottomToTopWalker(MaxIndex);
                walker.IsDefault = true;
                if (!walker.WalkBackThenForward(sheet, calculator, heightInPixels, row, defaultBottomOffsetInPixels)) {
                    walker.WalkForward(sheet, calculator, heightInPixels, row - 1, defaultVerticalOffsetInPixels);
                }
                return walker;
            }

            /// <summary>
            /// Walks down from topRow; on failure the box gets default placement around bottomRow.
            /// </summary>
            protected override WalkerBase GetForwardWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int heightInPixels, int topRow, int bottomRow, int offsetInPixels) {
                if (WalkForward(sheet, calculator, heightInPixels, topRow, offsetInPixels))
                    return this;
                else
                    return GetDefaultWalkResultCore(sheet, calculator, heightInPixels, bottomRow);
            }
            /// <summary>
            /// Walks up with the bottom edge offsetInPixels above the top of row; on failure the
            /// box gets default placement around row.
            /// </summary>
            protected override WalkerBase GetBackwardWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int heightInPixels, int row, int offsetInPixels) {
                VerticalWalkerBase walker = new BottomToTopWalker(MaxIndex);
                if (walker.WalkForward(sheet, calculator, heightInPixels, row - 1, offsetInPixels))
                    return walker;
                else
                    return GetDefaultWalkResultCore(sheet, calculator, heightInPixels, row);
            }

            protected override void CalculateDefaultOffsets(Worksheet sheet) {
                defaultVerticalOffsetInPixels = ModelUnitsToPixels(sheet, defaultVerticalOffset);
                defaultTopOffsetInPixels = ModelUnitsToPixels(sheet, defaultTopOffset);
                defaultBottomOffsetInPixels = ModelUnitsToPixels(sheet, defaultBottomOffset);
            }

            /// <summary>
            /// Row height in layout units, from the layout unit manager when enhanced row height is
            /// on and from the calculator otherwise.
            /// </summary>
            protected override int CalculateStepCore(Worksheet sheet, IColumnWidthCalculationService calculator) {
                if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
                    return sheet.Workbook.LayoutUnitManager.RowHeightCalculator.GetLayoutHeight(sheet, CurrentIndex);
                else
                    return calculator.CalculateRowHeight(sheet, CurrentIndex);
            }
            protected override int GetFromPosition(VmlAnchorData anchor) {
                return anchor.From.Row;
            }
            protected override int GetToPosition(VmlAnchorData anchor) {
                return anchor.To.Row;
            }
            /// <summary>
            /// Stored offsets are in model units and are turned into pixels with the vertical DPI.
            /// </summary>
            protected override int GetFromOffset(VmlAnchorData anchor) {
                return ModelUnitsToPixels(anchor.AnchorData.Worksheet, anchor.From.RowOffset);
            }
            protected override int GetToOffset(VmlAnchorData anchor) {
                return ModelUnitsToPixels(anchor.AnchorData.Worksheet, anchor.To.RowOffset);
            }
        }

        /// <summary>
        /// Walks downward: the near edge is the top, and forward means toward higher row indices.
        /// </summary>
        class TopToBottomWalker : VerticalWalkerBase {
            protected override int NearIndex { get { return TopRow; } set { TopRow = value; } }
            protected override int NearOffset { get { return TopOffset; } set { TopOffset = value; } }
            protected override int FarIndex { get { return BottomRow; } set { BottomRow = value; } }
            protected override int FarOffset { get { return BottomOffset; } set { BottomOffset = value; } }
            public TopToBottomWalker(int maxIndex) : base(maxIndex) {
            }

            protected override bool CanMove(Worksheet sheet, int remainingDistance, int step) {
                return CanMoveForward(sheet, remainingDistance, step);
            }
            protected override bool MoveForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToEnd(sheet, calculator, distance);
            }
            protected override bool MoveBackward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToBeginning(sheet, calculator, distance);
            }
            /// <summary>
            /// The far offset was measured from the near edge; adding the near offset makes it
            /// relative to the cell's top.
            /// </summary>
            protected override void CorrectOffset() {
                FarOffset += NearOffset;
            }
        }

        /// <summary>
        /// Walks upward: the near edge is the bottom and the moves are swapped. The far offset it
        /// records is already measured from the cell's top, so no correction is needed.
        /// </summary>
        class BottomToTopWalker : VerticalWalkerBase {
            protected override int NearIndex { get { return BottomRow; } set { BottomRow = value; } }
            protected override int NearOffset { get { return BottomOffset; } set { BottomOffset = value; } }
            protected override int FarIndex { get { return TopRow; } set { TopRow = value; } }
            protected override int FarOffset { get { return TopOffset; } set { TopOffset = value; } }
            public BottomToTopWalker(int maxIndex) : base(maxIndex) {
            }

            protected override bool CanMove(Worksheet sheet, int remainingDistance, int step) {
                return CanMoveBackward(sheet, remainingDistance, step);
            }
            protected override bool MoveForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToBeginning(sheet, calculator, distance);
            }
            protected override bool MoveBackward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToEnd(sheet, calculator, distance);
            }
        }

        /// <summary>
        /// Horizontal walker using the horizontal DPI; it also carries the digit widths and the
        /// merged range width so that walkers it creates measure columns the same way.
        /// </summary>
        abstract class HorizontalWalkerBase : WalkerBase {
            int leftColumn;
            int leftOffset;
            int rightColumn;
            int rightOffset;
            int defaultHorizontalOffsetInPixels;
            /// <summary>
            /// Column count of the merged reference range, used to place the fallback box to the
            /// left of the whole range.
            /// </summary>
            readonly int rangeWidth;
            readonly float maxDigitWidth;
            readonly float maxDigitWidthInPixels;

            protected HorizontalWalkerBase(float maxDigitWidth, float maxDigitWidthInPixels, int rangeWidth, int maxIndex) : base(maxIndex) {
                this.maxDigitWidth = maxDigitWidth;
                this.maxDigitWidthInPixels = maxDigitWidthInPixels;
                this.rangeWidth = rangeWidth;
            }

            public int LeftColumn { get { return leftColumn; } protected set { leftColumn = value; } }
            public int LeftOffset { get { return leftOffset; } protected set { leftOffset = value; } }
            public int RightColumn { get { return rightColumn; } protected set { rightColumn = value; } }
            public int RightOffset { get { return rightOffset; } protected set { rightOffset = value; } }

            protected override float GetDpi(DocumentModel workbook) {
                return workbook.ScreenDpiX;
            }

            public HorizontalWalkerBase GetWalkResult(IColumnWidthCalculationService calculator, VmlAnchorData anchor, float width, int oldPosition, int newPosition) {
                return GetWalkResultCore(calculator, anchor, width, oldPosition, newPosition) as HorizontalWalkerBase;
            }

            public HorizontalWalkerBase GetDefaultWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, float width, int column) {
                CalculateDefaultOffsets(sheet);
                int widthInPixels = ModelUnitsToPixels(sheet, width);
                return GetDefaultWalkResultCore(sheet, calculator, widthInPixels, column) as HorizontalWalkerBase;
            }

            /// <summary>
            /// Puts the left edge defaultHorizontalOffset pixels right of the reference column's
            /// right border; column is already the merged range's right column.
            /// </summary>
            protected override WalkerBase GetDefaultWalkResultCore(Worksheet sheet, IColumnWidthCalculationService calculator, int widthInPixels, int column) {
                IsDefault = true;
                return GetForwardWalkResult(sheet, calculator, widthInPixels, column + 1, column, defaultHorizontalOffsetInPixels);
            }

            /// <summary>
            /// If the walk to the right runs off the sheet, a right-to-left walker puts the right
            /// edge defaultHorizontalOffset pixels left of the range's left border. With
            /// rightColumn 7 and rangeWidth 3, it starts at column 4, whose right border is the
            /// left border of column 5, the range's first column.
            /// </summary>
            protected override WalkerBase GetForwardWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int widthInPixels, int leftColumn, int rightColumn, int offsetInPixels) {
                HorizontalWalkerBase walker = this;
                if (!WalkForward(sheet, calculator, widthInPixels, leftColumn, offsetInPixels)) {
                    walker = new RightToLeftWalker(maxDigitWidth, maxDigitWidthInPixels, rangeWidth, MaxIndex);
                    walker.IsDefault = true;
                    walker.WalkForward(sheet, calculator, widthInPixels, rightColumn - rangeWidth, defaultHorizontalOffsetInPixels);
                }
                return walker;
            }

            /// <summary>
            /// Walks left with the right edge offsetInPixels left of the start of column; if that
            /// runs off the sheet, this walker is reused to place the box by default right of
            /// column.
            /// </summary>
            protected override WalkerBase GetBackwardWalkResult(Worksheet sheet, IColumnWidthCalculationService calculator, int widthInPixels, int column, int offsetInPixels) {
                HorizontalWalkerBase walker = new RightToLeftWalker(maxDigitWidth, maxDigitWidthInPixels, rangeWidth, MaxIndex);
                if (!walker.WalkForward(sheet, calculator,  widthInPixels, column - 1, offsetInPixels)) {
                    walker = this;
                    walker.IsDefault = true;
                    walker.WalkForward(sheet, calculator, widthInPixels, column + 1, defaultHorizontalOffsetInPixels);
                }
                return walker;
            }

            /// <summary>
            /// Column width in layout units; the calculator path uses the digit widths, which stay
            /// zero when enhanced column width is on.
            /// </summary>
            protected override int CalculateStepCore(Worksheet sheet, IColumnWidthCalculationService calculator) {
                if (sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth)
                    return sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet, CurrentIndex);
                else
                    return calculator.CalculateColumnWidth(sheet, CurrentIndex, maxDigitWidth, maxDigitWidthInPixels);
            }

            protected override void CalculateDefaultOffsets(Worksheet sheet) {
                defaultHorizontalOffsetInPixels = ModelUnitsToPixels(sheet, defaultHorizontalOffset);
            }
            #region abstract
            protected override int GetFromPosition(VmlAnchorData anchor) {
                return anchor.From.Col;
            }
            protected override int GetToPosition(VmlAnchorData anchor) {
                return anchor.To.Col;
            }
            protected override int GetFromOffset(VmlAnchorData anchor) {
                return ModelUnitsToPixels(anchor.AnchorData.Worksheet, anchor.From.ColOffset);
            }
            protected override int GetToOffset(VmlAnchorData anchor) {
                return ModelUnitsToPixels(anchor.AnchorData.Worksheet, anchor.To.ColOffset);
            }
            #endregion
        }

        /// <summary>
        /// Walks right: the near edge is the left, and forward means toward higher column indices.
        /// </summary>
        class LeftToRightWalker : HorizontalWalkerBase {
            public LeftToRightWalker(float maxDigitWidth, float maxDigitWidthInPixels, int rangeWidth, int maxIndex) : base(maxDigitWidth, maxDigitWidthInPixels, rangeWidth, maxIndex) {
            }

            protected override int NearIndex { get { return LeftColumn; } set { LeftColumn = value; } }
            protected override int NearOffset { get { return LeftOffset; } set { LeftOffset = value; } }
            protected override int FarIndex { get { return RightColumn; } set { RightColumn = value; } }
            protected override int FarOffset { get { return RightOffset; } set { RightOffset = value; } }

            protected override bool CanMove(Worksheet sheet, int remainingDistance, int step) {
                return CanMoveForward(sheet, remainingDistance, step);
            }
            protected override bool MoveForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToEnd(sheet, calculator, distance);
            }
            protected override bool MoveBackward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToBeginning(sheet, calculator, distance);
            }

            /// <summary>
            /// Same-cell case: the far offset was measured from the left edge, so adding the near
            /// offset makes it relative to the column's start.
            /// </summary>
            protected override void CorrectOffset() {
                FarOffset += NearOffset;
            }
        }
        /// <summary>
        /// Walks left: the near edge is the right, and forward and backward moves are swapped.
        /// </summary>
        class RightToLeftWalker : HorizontalWalkerBase {
            public RightToLeftWalker(float maxDigitWidth, float maxDigitWidthInPixels, int rangeWidth, int maxIndex) : base(maxDigitWidth, maxDigitWidthInPixels, rangeWidth, maxIndex) {
            }

            protected override int NearIndex { get { return RightColumn; } set { RightColumn = value; } }
            protected override int NearOffset { get { return RightOffset; } set { RightOffset = value; } }
            protected override int FarIndex { get { return LeftColumn; } set { LeftColumn = value; } }
            protected override int FarOffset { get { return LeftOffset; } set { LeftOffset = value; } }

            protected override bool CanMove(Worksheet sheet, int remainingDistance, int step) {
                return CanMoveBackward(sheet, remainingDistance, step);
            }
            protected override bool MoveForward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToBeginning(sheet, calculator, distance);
            }
            protected override bool MoveBackward(Worksheet sheet, IColumnWidthCalculationService calculator, int distance) {
                return MoveToEnd(sheet, calculator, distance);
            }
        }
    }
}
