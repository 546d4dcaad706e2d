/*
 * Computes how each cell of a tiled grid layout is drawn by turning table styles, cell formats and
 * conditional formats into PrecalculatedFormatting objects. The constructor reads the document's
 * default cell format and Normal style once, and builds an empty-cell formatting that every built
 * format starts from. For each tile, ApplyTableFormatting and ApplyConditionalFormattings clip
 * model ranges to the tile's grid and write format indexes into each cell's
 * PrecalculatedFormattingKey. They also add range-wide gradient fills and borders to the tile.
 * CreateLayoutCellFormat later turns a key into a formatting object and shares it through a
 * document-wide cache. The tile fields must be set by InitializeGridRangeCalculation before any
 * range is mapped, and the fill fields hold state during a single format build.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using CYMENEX.SyvoRia.Model;
	public class LayoutCellFormatBuilder {
		readonly DocumentModel documentModel;
		readonly TileLayout layout;
		/// <summary>
		/// Document-wide cache that maps a prepared key to a built formatting, so cells with equal
		/// keys share one formatting instance.
		/// </summary>
		readonly PrecalculatedFormattingCache layoutCellFormatCache;
		DocumentCache cache;
		CellFormatCache cellFormatCache;
		DifferentialFormatCache differentialFormatCache;
		/// <summary>
		/// Index of the style sheet's default cell format. Every new key starts with it, and
		/// ApplyCellFormat treats it as adding nothing beyond the empty-cell base.
		/// </summary>
		int defaultCellFormatIndex;
		/// <summary>
		/// Holds -1 instead of a fill index when the default format uses a gradient fill.
		/// ApplyCellFormatFill compares pattern fill indexes against it.
		/// </summary>
		int defaultFormatFillIndex;
		int defaultFormatFontIndex;
		/// <summary>
		/// Fill index of the Normal style, or -1 for a gradient. ApplyCellFormatFill compares
		/// against it once a fill has already been applied.
		/// </summary>
		int normalFillIndex;
		int normalFontIndex;
		RunFontInfo normalFontInfo;
		LayoutCellAlignment defaultFormatAlignment;
		PrecalculatedFormatting emptyCellFormat;
		/// <summary>
		/// Grid items of the current tile's row and column. InitializeGridRangeCalculation sets
		/// them per tile, and every grid-position calculation reads them.
		/// </summary>
		TileGridItems gridRows;
		TileGridItems gridColumns;
		LayoutTileCalculationInfo tileInfo;
		/// <summary>
		/// State for one CreateLayoutCellFormatCore call. It records whether any fill was applied
		/// and which pattern fill and pattern type a later conditional fill may restore.
		/// </summary>
		bool appliedFill;
		LayoutCellPatternFill previousPatternFill;
		CYMENEX.Export.Xl.XlPatternType previousPatternType;
		public LayoutCellFormatBuilder(DocumentModel documentModel, TileLayout layout) {
			this.documentModel = documentModel;
			this.layout = layout;
			this.layoutCellFormatCache = documentModel.LayoutCellFormatCache;
			Initialize();
		}
		/// <summary>
		/// The order matters. The default alignment, fill index and font index must be assigned
		/// before PrepareEmptyCellFormat, which reads those fields rather than its argument.
		/// </summary>
		void Initialize() {
			cache = documentModel.Cache;
			differentialFormatCache = documentModel.Cache.DifferentialFormatCache;
			cellFormatCache = documentModel.Cache.CellFormatCache;
			CellFormat defaultCellFormat = PrepareDefaultCellFormat();
			defaultFormatAlignment = GetCellFormatAlignment(cache.CellAlignmentInfoCache[defaultCellFormat.AlignmentIndex]);
			// For a gradient default, GetFill takes its gradient branch, so FillInfoCache is never
			// indexed with -1.
			defaultFormatFillIndex = defaultCellFormat.Flags.FillType == ModelFillType.Gradient ? -1 : defaultCellFormat.FillIndex;
			defaultFormatFontIndex = defaultCellFormat.FontIndex;
			emptyCellFormat = PrepareEmptyCellFormat(defaultCellFormat);
			CellStyleFormat normalStyleFormat = PrepareNormalStyleFormat();
			normalFillIndex = normalStyleFormat.Flags.FillType == ModelFillType.Gradient ? -1 : normalStyleFormat.FillIndex;
			normalFontIndex = normalStyleFormat.FontIndex;
			// The Normal font is cached here because ApplyCellFormatFontCore uses it as the base
			// font in most of its cases.
			normalFontInfo = cache.FontInfoCache[normalFontIndex];
		}
		CellStyleFormat PrepareNormalStyleFormat() {
			int normalStyleFormatIndex = documentModel.StyleSheet.CellStyles.Normal.FormatIndex;
			return (CellStyleFormat)documentModel.Cache.CellFormatCache[normalStyleFormatIndex];
		}
		CellFormat PrepareDefaultCellFormat() {
			defaultCellFormatIndex = documentModel.StyleSheet.DefaultCellFormatIndex;
			return (CellFormat)cellFormatCache[defaultCellFormatIndex];
		}
		/// <summary>
		/// Builds the shared base for every cell: the default number format, the default alignment
		/// finished for an empty value, the default font, fill and borders. The font info is
		/// created last because it depends on the alignment's text rotation.
		/// </summary>
		public PrecalculatedFormatting PrepareEmptyCellFormat(CellFormat defaultCellFormat) {
			int numberFormatIndex = defaultCellFormat.NumberFormatIndex;
			PrecalculatedFormatting layoutFormat = new PrecalculatedFormatting();
			layoutFormat.NumberFormatIndex = numberFormatIndex;
			layoutFormat.Alignment = GetAlignment(numberFormatIndex);
			layoutFormat.Font = GetFont(cache.FontInfoCache[defaultFormatFontIndex]);
			layoutFormat.Fill = GetFill(defaultCellFormat);
			ApplyCellBorders(layoutFormat, cache.BorderInfoCache[defaultCellFormat.BorderIndex]);
			layoutFormat.FontInfo = layoutFormat.Font.CreateFontInfo(documentModel, layoutFormat.Alignment.TextRotation);
			return layoutFormat;
		}
		/// <summary>
		/// Works on a clone so that Finish does not change the shared defaultFormatAlignment, which
		/// later builds also read.
		/// </summary>
		LayoutCellAlignment GetAlignment(int numberFormatIndex) {
			LayoutCellAlignment layoutFormatAlignment = defaultFormatAlignment.Clone();
			layoutFormatAlignment.Finish(numberFormatIndex, VariantValueType.None, false, documentModel);
			return layoutFormatAlignment;
		}
		LayoutCellFont GetFont(RunFontInfo sourceFont) {
			LayoutCellFont layoutFormatFont = new LayoutCellFont();
			layoutFormatFont.Initialize(sourceFont, documentModel);
			layoutFormatFont.Finish(documentModel);
			return layoutFormatFont;
		}
		/// <summary>
		/// A gradient default keeps only a reference to the default cell format index. A pattern
		/// default copies its FillInfo into a new pattern fill.
		/// </summary>
		LayoutCellFill GetFill(CellFormat defaultCellFormat) {
			LayoutCellFill layoutFormatFill = new LayoutCellFill();
			if (defaultCellFormat.Flags.FillType == ModelFillType.Gradient)
				layoutFormatFill.GradientFill = new DisplayGradientFill(defaultCellFormatIndex, false);
			else {
				layoutFormatFill.PatternFill = new LayoutCellPatternFill();
				layoutFormatFill.PatternFill.CellFormatUpdate(documentModel.Cache.FillInfoCache[this.defaultFormatFillIndex], false, documentModel);
			}
			return layoutFormatFill;
		}
		/// <summary>
		/// Picks the one row and column strip for this tile out of the layout's per-tile grid
		/// collections. Row items are selected by TileY and column items by TileX.
		/// </summary>
		void InitializeGridRangeCalculation(LayoutTileCalculationInfo tileInfo, GridItems gridRows, GridItems gridColumns) {
			this.tileInfo = tileInfo;
			this.gridRows = gridRows[tileInfo.TileY];
			this.gridColumns = gridColumns[tileInfo.TileX];
		}
		/// <summary>
		/// Returns null when the range does not overlap the tile, because the intersection then is
		/// not a cell range.
		/// </summary>
		CellRangeBase GetRangeInTile(CellRangeBase range) {
			VariantValue value = range.IntersectionWith(tileInfo.TileRange);
			if (!value.IsCellRange)
				return null;
			return value.CellRangeValue;
		}
		GridRange CalculateStartEndPosition(CellRangeBase range) {
			return CalculateStartEndPosition(range, false);
		}
		/// <summary>
		/// Clips the range to the tile, then marks each side that still lies on the range's own
		/// edge. Example: range columns 2..10 in a tile covering columns 5..20 clips to 5..10, so
		/// HasLeftBorder is false and HasRightBorder is true.
		/// </summary>
		GridRange CalculateStartEndPosition(CellRangeBase range, bool needCheckBorders) {
			CellRangeBase intersection = GetRangeInTile(range);
			if (intersection == null)
				return GridRange.Empty;
			CellPosition topLeft = intersection.TopLeft;
			CellPosition bottomRight = intersection.BottomRight;
			GridRange res = CalculateStartEndPositionInTileRange(topLeft, bottomRight);
			if (!res.IsEmpty) {
				res.HasLeftBorder = topLeft.Column == range.TopLeft.Column;
				res.HasRightBorder = bottomRight.Column == range.BottomRight.Column;
				res.HasTopBorder = topLeft.Row == range.TopLeft.Row;
				res.HasBottomBorder = bottomRight.Row == range.BottomRight.Row;
			}
			return res;
		}
		/// <summary>
		/// The start column and row come from GetFarItemIndex and the end from GetNearItemIndex.
		/// When a start index lands past its end, no grid item of the tile falls inside the span,
		/// and the result is Empty.
		/// </summary>
		GridRange CalculateStartEndPositionInTileRange(CellPosition topLeft, CellPosition bottomRight) {
			int startCellX = gridColumns.GetFarItemIndex(topLeft.Column);
			int endCellX = gridColumns.GetNearItemIndex(bottomRight.Column);
			if (startCellX > endCellX)
				return GridRange.Empty;
			int startCellY = gridRows.GetFarItemIndex(topLeft.Row);
			int endCellY = gridRows.GetNearItemIndex(bottomRight.Row);
			if (startCellY > endCellY)
				return GridRange.Empty;
			// LayoutPosition takes the tile row and column first, then the cell row and column
			// within the tile.
			return new GridRange() { Start = new LayoutPosition(tileInfo.TileY, tileInfo.TileX, startCellY, startCellX), End = new LayoutPosition(tileInfo.TileY, tileInfo.TileX, endCellY, endCellX) };
		}
		/// <summary>
		/// Converts tile grid indexes back to model coordinates through each grid item's
		/// ModelIndex.
		/// </summary>
		CellPosition GetModelCellPosition(int column, int row) {
			return new CellPosition(gridColumns[column].ModelIndex, gridRows[row].ModelIndex);
		}
		/// <summary>
		/// The display format may be a cached instance shared by many cells, so it is cloned, along
		/// with its borders, before one side is marked as removed.
		/// </summary>
		public void RemoveVerticalBorder(LayoutTileCell tileCell, bool isLeft) {
			PrecalculatedFormatting layoutFormat = tileCell.DisplayFormat == null ? new PrecalculatedFormatting() : tileCell.DisplayFormat.Clone();
			CellBordersInfo borders = layoutFormat.Borders == null ? new CellBordersInfo() : layoutFormat.Borders.Clone();
			if (isLeft)
				borders.Left = SingleBorder.CreateRemovedBorder();
			else
				borders.Right = SingleBorder.CreateRemovedBorder();
			layoutFormat.Borders = borders;
			tileCell.DisplayFormat = layoutFormat;
		}
		/// <summary>
		/// Uses the same clone-before-change rule as RemoveVerticalBorder. MergeLayoutFormats later
		/// keeps the sides marked here as removed when a new format is assigned.
		/// </summary>
		public void RemoveBordersFromMergedCells(LayoutTileCell tileCell, bool left, bool top, bool right, bool bottom) {
			PrecalculatedFormatting layoutFormat = tileCell.DisplayFormat == null ? new PrecalculatedFormatting() : tileCell.DisplayFormat.Clone();
			CellBordersInfo borders = layoutFormat.Borders == null ? new CellBordersInfo() : layoutFormat.Borders.Clone();
			if (left)
				borders.Left = SingleBorder.CreateRemovedBorder();
			if (top)
				borders.Top = SingleBorder.CreateRemovedBorder();
			if (right)
				borders.Right = SingleBorder.CreateRemovedBorder();
			if (bottom)
				borders.Bottom = SingleBorder.CreateRemovedBorder();
			layoutFormat.Borders = borders;
			tileCell.DisplayFormat = layoutFormat;
		}
		public PrecalculatedFormatting GetEmptyCellFormat() {
			return emptyCellFormat;
		}
		/// <summary>
		/// Returns early when no part of the whole table maps onto this tile. Otherwise each style
		/// element range is applied in turn, skipping null ranges, and then the table's own border
		/// element is applied.
		/// </summary>
		public void ApplyTableFormatting(LayoutTileCalculationInfo tileInfo, ITableBase tableBase) {
			InitializeGridRangeCalculation(tileInfo, layout.GridRows, layout.GridColumns);
			LayoutTile tile = tileInfo.Tile;
			if (CalculateStartEndPosition(tableBase.WholeRange).IsEmpty)
				return;
			IEnumerable<TableStyleFormatRangeInfo> formattingRanges = tableBase.GetStyleElementFormattingInfoes();
			foreach (TableStyleFormatRangeInfo rangeInfo in formattingRanges) {
				CellRangeBase range = rangeInfo.Range;
				if (range == null)
					continue;
				int formatIndex = rangeInfo.DifferentialFormatIndex;
				ApplyTableFormatting(tile, rangeInfo.Range, differentialFormatCache[formatIndex], formatIndex);
			}
			ApplyTableElementsFormatting(tile, tableBase);
		}
		/// <summary>
		/// Handles each area of a multi-area range on its own. Borders and gradient fills span the
		/// whole area, so they go into a range-level format, and the cells get marked. Every cell
		/// also records the format index in its key.
		/// </summary>
		void ApplyTableFormatting(LayoutTile tile, CellRangeBase range, DifferentialFormat format, int formatIndex) {
			DifferentialFormatSecondFlags secondFlags = format.SecondFlags;
			bool needCheckBorders = secondFlags.ApplyBorderFormat;
			bool hasGradientFill = secondFlags.ApplyFillFormat && secondFlags.FillType == ModelFillType.Gradient;
			IEnumerable<CellRange> areas = range.GetAreasEnumerable();
			foreach (CellRange area in areas) {
				GridRange gridRange = CalculateStartEndPosition(area, needCheckBorders);
				if (gridRange.IsEmpty)
					continue;
				if (needCheckBorders || hasGradientFill)
					SetRangeFormat(tile, gridRange, format, formatIndex, hasGradientFill, needCheckBorders);
				SetTableFormat(tile, gridRange, formatIndex, needCheckBorders || hasGradientFill);
			}
		}
		/// <summary>
		/// Visits every tile cell from Start to End inclusive, creating cells and keys as needed.
		/// When asked, it sets HasRangeFormat so the cell is known to be covered by a range format.
		/// </summary>
		void SetTableFormat(LayoutTile tile, GridRange gridRange, int formatIndex, bool needToMarkCell) {
			int endCellX = gridRange.End.TileCellX;
			int endCellY = gridRange.End.TileCellY;
			for (int row = gridRange.Start.TileCellY; row <= endCellY; row++) {
				for (int column = gridRange.Start.TileCellX; column <= endCellX; column++) {
					SetTableFormat(tile, row, column, formatIndex);
					if (needToMarkCell)
						tile.GetCellOrCreate(row, column).HasRangeFormat = true;
				}
			}
		}
		/// <summary>
		/// A negative index marks a table's own element format. For gradients the real index is
		/// recovered by bitwise complement, for example -6 becomes 5. Borders from such formats use
		/// the custom border factory.
		/// </summary>
		void SetRangeFormat(LayoutTile tile, GridRange gridRange, DifferentialFormat format, int formatIndex, bool hasGradientFill, bool hasBorder) {
			LayoutRangeFormat layoutRangeFormat = new LayoutRangeFormat(gridRange.Start, gridRange.End);
			bool isCustomFormatIndex = formatIndex < 0;
			if (hasGradientFill) {
				layoutRangeFormat.Fill = new LayoutCellFill();
				if (isCustomFormatIndex)
					formatIndex = ~formatIndex;
				layoutRangeFormat.Fill.GradientFill = new DisplayGradientFill(formatIndex, true);
			}
			if (hasBorder)
				layoutRangeFormat.Borders = CreateRangeBorders(format, gridRange.HasTopBorder, gridRange.HasBottomBorder, gridRange.HasLeftBorder, gridRange.HasRightBorder, isCustomFormatIndex);
			tile.RangeFormats.Add(layoutRangeFormat);
		}
		void SetTableFormat(LayoutTile tile, int tileRow, int tileColumn, int formatIndex) {
			PrecalculatedFormattingKey key = GetOrCreateFormatKey(tile, tileRow, tileColumn);
			key.SetTableFormatting(formatIndex);
		}
		/// <summary>
		/// Outer lines are drawn only on sides where the area touches the range's real edge. Where
		/// a tile cuts the range, the inner vertical or horizontal line takes that edge instead.
		/// Example: a table continuing into the previous tile has hasLeft false, so Left gets the
		/// vertical line style.
		/// </summary>
		RangeBordersInfo CreateRangeBorders(DifferentialFormat format, bool hasTop, bool hasBottom, bool hasLeft, bool hasRight, bool isCustomFormat) {
			Func<CYMENEX.Export.Xl.XlBorderLineStyle, int, SingleBorder> createSingleBorderMethod;
			if (isCustomFormat)
				createSingleBorderMethod = CreateCustomTableSingleBorder;
			else
				createSingleBorderMethod = SingleBorder.CreateTableSingleBorder;
			DifferentialFormatSecondFlags flags = format.SecondFlags;
			IBorderInfo border = format.Border;
			RangeBordersInfo res = new RangeBordersInfo();
			if (flags.ApplyLeftLineStyle && hasLeft)
				res.Left = createSingleBorderMethod(border.LeftLineStyle, border.LeftColorIndex);
			if (flags.ApplyRightLineStyle && hasRight)
				res.Right = createSingleBorderMethod(border.RightLineStyle, border.RightColorIndex);
			if (flags.ApplyVerticalLineStyle) {
				SingleBorder verticalBorder = createSingleBorderMethod(border.VerticalLineStyle, border.VerticalColorIndex);
				res.Vertical = verticalBorder;
				if (!hasLeft)
					res.Left = verticalBorder;
				if (!hasRight)
					res.Right = verticalBorder;
			}
			if (flags.ApplyTopLineStyle && hasTop)
				res.Top = createSingleBorderMethod(border.TopLineStyle, border.TopColorIndex);
			if (flags.ApplyBottomLineStyle && hasBottom)
				res.Bottom = createSingleBorderMethod(border.BottomLineStyle, border.BottomColorIndex);
			if (flags.ApplyHorizontalLineStyle) {
				SingleBorder horizontalBorder = createSingleBorderMethod(border.HorizontalLineStyle, border.HorizontalColorIndex);
				res.Horizontal = horizontalBorder;
				if (!hasTop)
					res.Top = horizontalBorder;
				if (!hasBottom)
					res.Bottom = horizontalBorder;
			}
			return res;
		}
		/// <summary>
		/// Only concrete Table instances carry element border formats. This reads the element slot
		/// 2 of BorderFormatIndexes over the whole table range.
		/// </summary>
		void ApplyTableElementsFormatting(LayoutTile tile, ITableBase tableBase) {
			Table table = tableBase as Table;
			if (table == null)
				return;
			ApplyTableElementFormatting(tile, table, table.Range, 2);
		}
		void ApplyTableElementFormatting(LayoutTile tile, Table table, CellRange range, int elementIndex) {
			ApplyDifferentialFormatting(tile, range, table.BorderFormatIndexes[elementIndex]);
		}
		/// <summary>
		/// Skips formats whose flags are all default. The index is passed in complemented form, so
		/// later steps treat it as custom: its fill is deferred and custom borders are used.
		/// </summary>
		void ApplyDifferentialFormatting(LayoutTile tile, CellRange range, int formatIndex) {
			DifferentialFormat format = differentialFormatCache[formatIndex];
			if (!format.FirstFlags.IsDefault || !format.SecondFlags.IsDefault) {
				ApplyTableFormatting(tile, range, format, ~formatIndex);
			}
		}
		/// <summary>
		/// A None line style yields a plain new SingleBorder rather than a custom table border.
		/// </summary>
		SingleBorder CreateCustomTableSingleBorder(CYMENEX.Export.Xl.XlBorderLineStyle lineStyle, int colorIndex) {
			if (lineStyle == CYMENEX.Export.Xl.XlBorderLineStyle.None)
				return new SingleBorder();
			else
				return SingleBorder.CreateCustomTableSingleBorder(lineStyle, colorIndex);
		}
		/// <summary>
		/// Uses two passes. Duplicate-value formats with StopIfTrue go first, in list order, and
		/// record their priority. All other formats follow in reverse list order without recording
		/// a priority. Each one is applied only where the recorded priority permits.
		/// </summary>
		public void ApplyConditionalFormattings(LayoutTileCalculationInfo tileInfo, List<ConditionalFormatting> conditionFormattings) {
			InitializeGridRangeCalculation(tileInfo, layout.GridRows, layout.GridColumns);
			LayoutTile tile = tileInfo.Tile;
			int conditionFormattingsCount = conditionFormattings.Count;
			bool[] conditionAppliedArray = new bool[conditionFormattingsCount];
			for (int i = 0; i < conditionFormattingsCount; i++) {
				ConditionalFormatting cf = conditionFormattings[i];
				if (cf.Type == ConditionalFormattingValueKind.DuplicateValues && cf.StopIfTrue) {
					ApplyConditionalFormatting(cf, tile, true);
					conditionAppliedArray[i] = true;
				}
			}
			for (int i = conditionFormattingsCount - 1; i >= 0; i--)
				if (!conditionAppliedArray[i])
					ApplyConditionalFormatting(conditionFormattings[i], tile, false);
		}
		/// <summary>
		/// Builds one helper per conditional format and applies it to each area of the format's
		/// range that falls inside the tile.
		/// </summary>
		void ApplyConditionalFormatting(ConditionalFormatting conditionalFormatting, LayoutTile tile, bool saveCFPriority) {
			CellRangeBase intersection = GetRangeInTile(conditionalFormatting.CellRange);
			int formatIndex = conditionalFormatting.DifferentialFormatIndex;
			ConditionalFormattingHelper cfHelper = new ConditionalFormattingHelper(conditionalFormatting, formatIndex, this);
			foreach (CellRange innerRange in intersection.GetAreasEnumerable())
				ApplyConditionalFormattingForRange(conditionalFormatting, innerRange, tile, cfHelper, saveCFPriority);
		}
		void ApplyConditionalFormattingForRange(ConditionalFormatting conditionalFormatting, CellRange innerCellRange, LayoutTile tile, ConditionalFormattingHelper cfHelper, bool saveCFPriority) {
			GridRange gridRange = CalculateStartEndPositionInTileRange(innerCellRange.TopLeft, innerCellRange.BottomRight);
			if (gridRange.IsEmpty)
				return;
			int currentPriority = conditionalFormatting.Priority;
			int endCellX = gridRange.End.TileCellX;
			int endCellY = gridRange.End.TileCellY;
			for (int row = gridRange.Start.TileCellY; row <= endCellY; row++)
				for (int column = gridRange.Start.TileCellX; column <= endCellX; column++) {
					LayoutTileCell currentCell = tile.GetCellOrCreate(row, column);
					PrecalculatedFormattingKey key = GetOrCreateFormatKey(tile, row, column);
					int existingPriority = key.GetCFPriority();
					// A cell takes this format only if no priority is recorded yet (negative) or
					// this priority number is lower. Example: recorded 3 with current 1 applies,
					// while current 5 is skipped. The priority is saved only when asked and the
					// helper reports success.
					if (existingPriority < 0 || currentPriority < existingPriority)
						if (cfHelper.ApplyConditionalFormatting(currentCell, key, GetModelCellPosition(column, row)) && saveCFPriority)
							key.SetCFPriority(currentPriority);
				}
		}
		internal void ApplyCFFormat(PrecalculatedFormattingKey formatKey, int formatIndex) {
			formatKey.SetCFFormatIndex(formatIndex);
		}
		/// <summary>
		/// Each call adds a new differential format carrying only this back color to the cache and
		/// records its index as a conditional format on the key.
		/// </summary>
		internal void ApplyBackColor(PrecalculatedFormattingKey formatKey, Color color) {
			int formatIndex = CreateDifferentialFormatWithBackColor(color);
			ApplyCFFormat(formatKey, formatIndex);
		}
		int CreateDifferentialFormatWithBackColor(Color color) {
			DifferentialFormat format = new DifferentialFormat(documentModel);
			SetBackColorToDifferentialFormat(color, format);
			int formatIndex = differentialFormatCache.AddItem(format);
			return formatIndex;
		}
		/// <summary>
		/// Sets the fill index first, then marks back color and visible fill. The flags are copied,
		/// changed and assigned back.
		/// </summary>
		void SetBackColorToDifferentialFormat(Color color, DifferentialFormat format) {
			int fillIndex = CreateFillInfoWithBackColor(color);
			format.AssignFillIndex(fillIndex);
			DifferentialFormatSecondFlags flags = format.SecondFlags;
			flags.ApplyFillBackColor = true;
			flags.HasVisibleFill = true;
			format.SecondFlags = flags;
		}
		int CreateFillInfoWithBackColor(Color color) {
			FillInfo info = new FillInfo();
			// The color is turned into a color model index through the shared color cache before a
			// FillInfo with that back color is added to the fill cache.
			int colorIndex = cache.ColorModelInfoCache.GetItemIndex(CYMENEX.Office.Model.ColorModelInfo.Create(color));
			info.BackColorIndex = colorIndex;
			return cache.FillInfoCache.AddItem(info);
		}
		/// <summary>
		/// A cell keeps one icon-set index and one data-bar index in PaintedCFInfo. When creating
		/// it, -1 fills the slot that is not being set.
		/// </summary>
		internal void ApplyPaintedConditionalFormatting(LayoutTileCell tileCell, IconSetConditionalFormatting cf, int index) {
			if (tileCell.PaintedCFInfo == null)
				tileCell.PaintedCFInfo = new LayoutCellConditionalFormattingsInfo(index, -1, cf.ShowValue);
			else
				tileCell.PaintedCFInfo.SetIconSetCF(index, cf.ShowValue);
		}
		internal void ApplyPaintedConditionalFormatting(LayoutTileCell tileCell, DataBarConditionalFormatting cf, int index) {
			if (tileCell.PaintedCFInfo == null)
				tileCell.PaintedCFInfo = new LayoutCellConditionalFormattingsInfo(-1, index, cf.ShowValue);
			else
				tileCell.PaintedCFInfo.SetDataBarCF(index, cf.ShowValue);
		}
		/// <summary>
		/// Diagonal borders are copied from the empty-cell format when the cell has none. Only
		/// sides whose apply flag is set are replaced with conditional-format borders.
		/// </summary>
		void ApplyCFBorders(PrecalculatedFormatting layoutFormat, DifferentialFormat format) {
			DifferentialFormatSecondFlags secondFlags = format.SecondFlags;
			CellBordersInfo borders = layoutFormat.GetOrCreateBorders();
			if (borders.DiagonalBorders.IsEmpty)
				borders.DiagonalBorders = emptyCellFormat.Borders.DiagonalBorders;
			IBorderInfo border = format.Border;
			if (secondFlags.ApplyLeftLineStyle)
				borders.Left = CreateCFSingleBorder(border.LeftLineStyle, border.LeftColorIndex);
			if (secondFlags.ApplyRightLineStyle)
				borders.Right = CreateCFSingleBorder(border.RightLineStyle, border.RightColorIndex);
			if (secondFlags.ApplyTopLineStyle)
				borders.Top = CreateCFSingleBorder(border.TopLineStyle, border.TopColorIndex);
			if (secondFlags.ApplyBottomLineStyle)
				borders.Bottom = CreateCFSingleBorder(border.BottomLineStyle, border.BottomColorIndex);
		}
		SingleBorder CreateCFSingleBorder(CYMENEX.Export.Xl.XlBorderLineStyle style, int colorIndex) {
			return SingleBorder.CreateCFSingleBorder(style, colorIndex);
		}
		public void SetCellFormat(LayoutTile tile, int tileRow, int tileColumn, int formatIndex) {
			PrecalculatedFormattingKey key = GetOrCreateFormatKey(tile, tileRow, tileColumn);
			key.CellFormatIndex = formatIndex;
		}
		/// <summary>
		/// Starts from the default cell format index, like every new key, then sets the given cell
		/// format.
		/// </summary>
		public PrecalculatedFormattingKey CreateFormatKeyAndSetCellFormat(int formatIndex) {
			PrecalculatedFormattingKey res = new PrecalculatedFormattingKey(defaultCellFormatIndex);
			res.CellFormatIndex = formatIndex;
			return res;
		}
		/// <summary>
		/// For a merged cell, StopIfTrue formats are tried in order until one applies, and its
		/// position bounds the rest. Non-StopIfTrue formats before that position are then applied
		/// in reverse order. Example: [A stop, B, C stop, D] where only C applies gives 2, so only
		/// B follows. If nothing stops, every non-stop format runs from D back to B.
		/// </summary>
		public void ApplyConditionalFormattingsForMergedCell(IList<ConditionalFormatting> conditionFormattings, LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, CellPosition cellPosition) {
			int conditionFormattingsCount = GetFirstStopIfTrueCFIndex(conditionFormattings, tileCell, formatKey, cellPosition);
			for (int i = conditionFormattingsCount - 1; i >= 0; i--) {
				ConditionalFormatting cf = conditionFormattings[i];
				if (!cf.StopIfTrue)
					ApplyConditionalFormattingForCell(cf, tileCell, formatKey, cellPosition);
			}
		}
		int GetFirstStopIfTrueCFIndex(IList<ConditionalFormatting> conditionFormattings, LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, CellPosition cellPosition) {
			int conditionFormattingsCount = conditionFormattings.Count;
			for (int i = 0; i < conditionFormattingsCount; i++) {
				ConditionalFormatting cf = conditionFormattings[i];
				if (cf.StopIfTrue && ApplyConditionalFormattingForCell(cf, tileCell, formatKey, cellPosition))
					return i;
			}
			return conditionFormattingsCount;
		}
		bool ApplyConditionalFormattingForCell(ConditionalFormatting conditionalFormatting, LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, CellPosition cellPosition) {
			int formatIndex = conditionalFormatting.DifferentialFormatIndex;
			ConditionalFormattingHelper cfHelper = new ConditionalFormattingHelper(conditionalFormatting, formatIndex, this);
			return cfHelper.ApplyConditionalFormatting(tileCell, formatKey, cellPosition);
		}
		/// <summary>
		/// Prepares the key first so the value type and show-formulas alignment take part in the
		/// cache lookup. The format is built and registered only on a miss, then merged into the
		/// cell so removed borders survive.
		/// </summary>
		public PrecalculatedFormatting CreateLayoutCellFormat(LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, bool showFormulas) {
			PrepareFormatKey(formatKey, tileCell.Value.Type, tileCell.HasFormula, showFormulas);
			PrecalculatedFormatting format;
			if (!layoutCellFormatCache.TryGetFormat(formatKey, out format)) {
				format = CreateLayoutCellFormatCore(formatKey, tileCell);
				layoutCellFormatCache.Register(formatKey, format);
			}
			MergeLayoutFormats(tileCell, format);
			return format;
		}
		void PrepareFormatKey(PrecalculatedFormattingKey formatKey, CYMENEX.SyvoRia.Model.VariantValueType valueType, bool hasFormula, bool showFormulas) {
			// Clears the conditional-format priority before the key is used for the cache lookup.
			formatKey.RemoveCFPriority();
			formatKey.ValueType = valueType;
			// Alignment is corrected when formulas are shown and the cell has a formula. It is
			// also corrected for a non-empty, non-text value unless the document option asks to
			// keep cell alignment.
			formatKey.CorrectAlignmentOnShowFormulas = showFormulas && (hasFormula || (valueType != SyvoRia.Model.VariantValueType.None && valueType != CYMENEX.SyvoRia.Model.VariantValueType.InlineText && valueType != CYMENEX.SyvoRia.Model.VariantValueType.SharedString && !documentModel.CellOptions.KeepCellAlignmentOnShowFormulas));
		}
		/// <summary>
		/// Applies layers in this order: empty-cell base, table formats, cell format, conditional
		/// formats, then deferred custom-table fills, so those fills end up on top. Finalize then
		/// completes the format using the empty base and the appliedFill state.
		/// </summary>
		PrecalculatedFormatting CreateLayoutCellFormatCore(PrecalculatedFormattingKey formatKey, LayoutTileCell tileCell) {
			PrecalculatedFormatting layoutFormat = new PrecalculatedFormatting();
			layoutFormat.Initialize(emptyCellFormat);
			// The pattern type to restore starts as Solid unless the base already has an applied
			// pattern fill, in which case that fill's type is used.
			previousPatternType = layoutFormat.Fill == null || !layoutFormat.Fill.AppliedPatternFill ? CYMENEX.Export.Xl.XlPatternType.Solid : layoutFormat.Fill.PatternFill.PatternType;
			appliedFill = false;
			List<DifferentialFormat> deferredTableFormatting = ApplyTableFormat(layoutFormat, formatKey);
			ApplyCellFormat(layoutFormat, formatKey);
			ApplyCFFormat(layoutFormat, formatKey);
			if (deferredTableFormatting != null)
				ApplyDeferredTableFormat(layoutFormat, deferredTableFormatting);
			layoutFormat.Finalize(emptyCellFormat, defaultFormatAlignment, appliedFill, formatKey, documentModel);
			return layoutFormat;
		}
		/// <summary>
		/// Table formats apply alignment, font and number format at once. Fills from standard
		/// indexes apply at once too, but fills from complemented custom indexes are collected and
		/// returned for ApplyDeferredTableFormat.
		/// </summary>
		List<DifferentialFormat> ApplyTableFormat(PrecalculatedFormatting layoutFormat, PrecalculatedFormattingKey formatKey) {
			List<DifferentialFormat> deferredTableFormatting = null;
			foreach (int formattingIndex in formatKey.GetTableFormattingEnumerable()) {
				bool isCustomFormatIndex = formattingIndex < 0;
				int actualFormattingIndex = isCustomFormatIndex ? ~formattingIndex : formattingIndex;
				DifferentialFormat diffFormat = differentialFormatCache[actualFormattingIndex];
				ApplyDifferentialFormat(layoutFormat, diffFormat, actualFormattingIndex, formatKey.ValueType, false);
				if (isCustomFormatIndex) {
					if (deferredTableFormatting == null)
						deferredTableFormatting = new List<DifferentialFormat>();
					deferredTableFormatting.Add(diffFormat);
				}
				else
					ApplyTableFill(layoutFormat, diffFormat);
			}
			return deferredTableFormatting;
		}
		/// <summary>
		/// Skips formats whose flags are all default. Otherwise it applies the differential
		/// properties as conditional, then the fill, then the borders.
		/// </summary>
		void ApplyCFFormat(PrecalculatedFormatting layoutFormat, PrecalculatedFormattingKey formatKey) {
			foreach (int formattingIndex in formatKey.GetCFFormatIndexesEnumerable()) {
				DifferentialFormat diffFormat = differentialFormatCache[formattingIndex];
				if (diffFormat.FirstFlags.IsDefault && diffFormat.SecondFlags.IsDefault)
					continue;
				ApplyDifferentialFormat(layoutFormat, diffFormat, formattingIndex, formatKey.ValueType, true);
				ApplyCFFill(layoutFormat, diffFormat, formattingIndex);
				ApplyCFBorders(layoutFormat, diffFormat);
			}
		}
		/// <summary>
		/// Clears the fill before applying each deferred fill, so a custom table fill fully
		/// replaces earlier fills, including conditional ones.
		/// </summary>
		void ApplyDeferredTableFormat(PrecalculatedFormatting layoutFormat, List<DifferentialFormat> deferredTableFormatting) {
			foreach (DifferentialFormat diffFormat in deferredTableFormatting) {
				if (diffFormat.SecondFlags.ApplyFillFormat) {
					layoutFormat.Fill = null;
					ApplyTableFill(layoutFormat, diffFormat);
				}
			}
		}
		/// <summary>
		/// Nothing changes if the cell already holds this instance. When the cell's current format
		/// has borders, a clone gets the merged borders, so the cached format is never changed.
		/// </summary>
		void MergeLayoutFormats(LayoutTileCell tileCell, PrecalculatedFormatting format) {
			if (format == tileCell.DisplayFormat)
				return;
			if (tileCell.DisplayFormat != null && tileCell.DisplayFormat.Borders != null) {
				PrecalculatedFormatting newFormat = format.Clone();
				newFormat.Borders = MergeBorders(format.Borders, tileCell.DisplayFormat.Borders);
				tileCell.DisplayFormat = newFormat;
			}
			else
				tileCell.DisplayFormat = format;
		}
		/// <summary>
		/// Starts from the new borders and keeps any side the old borders mark as removed, for
		/// example a side removed by RemoveBordersFromMergedCells.
		/// </summary>
		CellBordersInfo MergeBorders(CellBordersInfo newBorders, CellBordersInfo oldBorders) {
			CellBordersInfo mergedBorders = newBorders != null ? newBorders.Clone() : new CellBordersInfo();
			if (oldBorders.Left.Removed)
				mergedBorders.Left = oldBorders.Left;
			if (oldBorders.Right.Removed)
				mergedBorders.Right = oldBorders.Right;
			if (oldBorders.Top.Removed)
				mergedBorders.Top = oldBorders.Top;
			if (oldBorders.Bottom.Removed)
				mergedBorders.Bottom = oldBorders.Bottom;
			return mergedBorders;
		}
		/// <summary>
		/// A negative index resets font, alignment and borders to clones of the empty-cell parts.
		/// The default format index applies only a font change, because its other parts already
		/// match the base.
		/// </summary>
		void ApplyCellFormat(PrecalculatedFormatting layoutFormat, PrecalculatedFormattingKey key) {
			int cellFormatIndex = key.CellFormatIndex;
			if (cellFormatIndex < 0) {
				layoutFormat.Font = emptyCellFormat.Font.Clone();
				layoutFormat.Alignment = emptyCellFormat.Alignment.Clone();
				layoutFormat.Borders = emptyCellFormat.Borders.Clone();
			}
			else {
				CellFormat format = (CellFormat)cellFormatCache[cellFormatIndex];
				ApplyCellFormatFont(layoutFormat, format);
				if (cellFormatIndex != defaultCellFormatIndex) {
					layoutFormat.NumberFormatIndex = format.NumberFormatIndex;
					layoutFormat.Alignment = GetCellFormatAlignment(cache.CellAlignmentInfoCache[format.AlignmentIndex]);
					ApplyCellFormatFill(layoutFormat, format, cellFormatIndex);
					ApplyCellBorders(layoutFormat, cache.BorderInfoCache[format.BorderIndex]);
				}
			}
		}
		LayoutCellAlignment GetCellFormatAlignment(CYMENEX.SyvoRia.Model.CellAlignmentInfo sourceAlignment) {
			LayoutCellAlignment alignment = new LayoutCellAlignment();
			alignment.CellFormatUpdate(sourceAlignment);
			return alignment;
		}
		/// <summary>
		/// A gradient fill is always set. A pattern fill is skipped if it equals the default fill
		/// before any fill was applied, or the Normal fill after one was. In the second case an
		/// earlier table fill stays visible under a cell whose fill is just Normal.
		/// </summary>
		void ApplyCellFormatFill(PrecalculatedFormatting layoutFormat, CellFormat format, int formatIndex) {
			if (format.Flags.FillType == ModelFillType.Gradient) {
				LayoutCellFill fill = layoutFormat.GetOrCreateFill();
				fill.SetGradientFill(formatIndex, false);
			}
			else {
				if (appliedFill) {
					if (format.FillIndex == normalFillIndex)
						return;
				}
				else {
					if (format.FillIndex == defaultFormatFillIndex)
						return;
				}
				LayoutCellFill fill = layoutFormat.GetOrCreateFill();
				if (fill.PatternFill == null)
					fill.PatternFill = new LayoutCellPatternFill();
				fill.PatternFill.CellFormatUpdate(cache.FillInfoCache[format.FillIndex], appliedFill, documentModel);
				fill.GradientFill = null;
			}
			appliedFill = true;
		}
		/// <summary>
		/// A default font index changes nothing. Without an existing font, a new font is built from
		/// the format's font. Otherwise it is merged through ApplyCellFormatFontCore.
		/// </summary>
		void ApplyCellFormatFont(PrecalculatedFormatting layoutFormat, CellFormat format) {
			int formatFontIndex = format.FontIndex;
			if (formatFontIndex == defaultFormatFontIndex)
				return;
			if (layoutFormat.Font == null) {
				layoutFormat.Font = new LayoutCellFont();
				layoutFormat.Font.Initialize(cache.FontInfoCache[formatFontIndex], documentModel);
			}
			else
				ApplyCellFormatFontCore(layoutFormat.Font, format);
		}
		/// <summary>
		/// Chooses the base font the cell font is compared with. If the cell font is Normal and the
		/// style font is the same, nothing changes. If the cell font is Normal, the style font is
		/// the base. If the cell font differs from a non-Normal style font, a three-font update
		/// runs. In any other case Normal is the base.
		/// </summary>
		void ApplyCellFormatFontCore(LayoutCellFont layoutFont, CellFormat format) {
			int formatFontIndex = format.FontIndex;
			int styleFormatFontIndex = format.Style.FormatInfo.FontIndex;
			RunFontInfo styleFormatFont;
			bool indexAreEqual = formatFontIndex == styleFormatFontIndex;
			if (formatFontIndex == normalFontIndex) {
				if (indexAreEqual)
					return;
				styleFormatFont = cache.FontInfoCache[styleFormatFontIndex];
			}
			else {
				if (!indexAreEqual && styleFormatFontIndex != normalFontIndex) {
					layoutFont.CellFormatUpdate(cache.FontInfoCache[formatFontIndex], normalFontInfo, cache.FontInfoCache[styleFormatFontIndex], documentModel);
					return;
				}
				styleFormatFont = normalFontInfo;
			}
			layoutFont.CellFormatUpdate(cache.FontInfoCache[formatFontIndex], styleFormatFont, documentModel);
		}
		void ApplyCellBorders(PrecalculatedFormatting layoutFormat, CYMENEX.SyvoRia.Model.BorderInfo sourceBorder) {
			CellBordersInfo bordersInfo = layoutFormat.GetOrCreateBorders();
			ApplyOutlineCellBorders(bordersInfo, sourceBorder);
			ApplyDiagonalBorders(bordersInfo, sourceBorder);
		}
		void ApplyOutlineCellBorders(CellBordersInfo borders, CYMENEX.SyvoRia.Model.BorderInfo sourceBorder) {
			if (sourceBorder.LeftLineStyle != CYMENEX.Export.Xl.XlBorderLineStyle.None)
				borders.Left = SingleBorder.CreateCellSingleBorder(sourceBorder.LeftLineStyle, sourceBorder.LeftColorIndex);
			if (sourceBorder.RightLineStyle != CYMENEX.Export.Xl.XlBorderLineStyle.None)
				borders.Right = SingleBorder.CreateCellSingleBorder(sourceBorder.RightLineStyle, sourceBorder.RightColorIndex);
			if (sourceBorder.TopLineStyle != CYMENEX.Export.Xl.XlBorderLineStyle.None)
				borders.Top = SingleBorder.CreateCellSingleBorder(sourceBorder.TopLineStyle, sourceBorder.TopColorIndex);
			if (sourceBorder.BottomLineStyle != CYMENEX.Export.Xl.XlBorderLineStyle.None)
				borders.Bottom = SingleBorder.CreateCellSingleBorder(sourceBorder.BottomLineStyle, sourceBorder.BottomColorIndex);
		}
		void ApplyDiagonalBorders(CellBordersInfo borders, CYMENEX.SyvoRia.Model.BorderInfo sourceBorder) {
			borders.DiagonalBorders = new DiagonalBorders(sourceBorder.DiagonalLineStyle, sourceBorder.DiagonalColorIndex, sourceBorder.DiagonalUp, sourceBorder.DiagonalDown);
		}
		void ApplyDifferentialFormat(PrecalculatedFormatting layoutFormat, DifferentialFormat sourceFormat, int formatIndex, CYMENEX.SyvoRia.Model.VariantValueType valueType, bool isCF) {
			if (valueType == CYMENEX.SyvoRia.Model.VariantValueType.None)// do not format empty cells
				return;
			DifferentialFormatFirstFlags flags = sourceFormat.FirstFlags;
			ApplyDifferentialFormatAlignment(layoutFormat, sourceFormat, flags);
			ApplyDifferentialFormatFont(layoutFormat, sourceFormat, flags, isCF);
			if (flags.ApplyNumberFormat)
				layoutFormat.NumberFormatIndex = sourceFormat.NumberFormatIndex;
		}
		/// <summary>
		/// A new alignment replaces any earlier one whenever the differential format applies
		/// alignment.
		/// </summary>
		void ApplyDifferentialFormatAlignment(PrecalculatedFormatting layoutFormat, DifferentialFormat sourceFormat, DifferentialFormatFirstFlags sourceFlags) {
			if (sourceFlags.ApplyAlignment) {
				layoutFormat.Alignment = new LayoutCellAlignment();
				layoutFormat.Alignment.DifferentialFormatUpdate(cache.CellAlignmentInfoCache[sourceFormat.AlignmentIndex], sourceFlags);
			}
		}
		/// <summary>
		/// A gradient table fill clears the layout fill, while a pattern fill restores Solid if
		/// needed. Either way appliedFill becomes true, which changes how ApplyCellFormatFill skips
		/// fills.
		/// </summary>
		void ApplyTableFill(PrecalculatedFormatting layoutFormat, DifferentialFormat sourceFormat) {
			DifferentialFormatSecondFlags secondFlags = sourceFormat.SecondFlags;
			if (secondFlags.ApplyFillFormat) {
				if (secondFlags.FillType == ModelFillType.Gradient)
					layoutFormat.Fill = null;
				else {
					LayoutCellFill fill = layoutFormat.GetOrCreateFill();
					PatternFillUpdateFromDifferentialFormat(fill, cache.FillInfoCache[sourceFormat.FillIndex], secondFlags, CYMENEX.Export.Xl.XlPatternType.Solid);
				}
				appliedFill = true;
			}
		}
		/// <summary>
		/// A gradient keeps the current pattern fill so that a later pattern conditional format can
		/// restore it. Every pattern type other than None becomes the type to restore for the
		/// following conditional fills.
		/// </summary>
		void ApplyCFFill(PrecalculatedFormatting layoutFormat, DifferentialFormat sourceFormat, int sourceFormatIndex) {
			DifferentialFormatSecondFlags secondFlags = sourceFormat.SecondFlags;
			if (secondFlags.ApplyFillFormat) {
				LayoutCellFill fill = layoutFormat.GetOrCreateFill();
				if (secondFlags.FillType == ModelFillType.Gradient) {
					previousPatternFill = fill.PatternFill;
					fill.SetGradientFill(sourceFormatIndex, true);
				}
				else {
					if (fill.PatternFill == null)
						fill.PatternFill = previousPatternFill;
					PatternFillUpdateFromDifferentialFormat(fill, cache.FillInfoCache[sourceFormat.FillIndex], secondFlags, previousPatternType);
					if (fill.PatternFill.PatternType != CYMENEX.Export.Xl.XlPatternType.None)
						previousPatternType = fill.PatternFill.PatternType;
				}
				appliedFill = true;
			}
		}
		/// <summary>
		/// Creates the pattern fill if missing and clears any gradient, so a cell ends up with one
		/// kind of fill.
		/// </summary>
		void PatternFillUpdateFromDifferentialFormat(LayoutCellFill fill, FillInfo fillInfo, DifferentialFormatSecondFlags sourceFlags, CYMENEX.Export.Xl.XlPatternType restoredPatternType) {
			if (fill.PatternFill == null)
				fill.PatternFill = new LayoutCellPatternFill();
			fill.PatternFill.DifferentialFormatUpdate(fillInfo, sourceFlags, restoredPatternType, documentModel);
			fill.GradientFill = null;
		}
		void ApplyDifferentialFormatFont(PrecalculatedFormatting layoutFormat, DifferentialFormat sourceFormat, DifferentialFormatFirstFlags sourceFlags, bool isCF) {
			if (sourceFlags.ApplyFont) {
				if (layoutFormat.Font == null)
					layoutFormat.Font = emptyCellFormat.Font.Clone();
				layoutFormat.Font.DifferentialFormatUpdate(sourceFormat.FontInfo, sourceFlags, documentModel, isCF);
			}
		}
		/// <summary>
		/// Builds one font per distinct run font that has font properties. Later runs with the same
		/// font reuse the first entry. Each font starts from the table font adjusted by the cell
		/// format, or from the cell font alone. Rich text is applied next, then conditional fonts.
		/// </summary>
		public Dictionary<RunFontInfo, LayoutCellFont> GetFormattedStringFonts(PrecalculatedFormattingKey formatKey, FormattedStringItem formattedString) {
			Dictionary<RunFontInfo, LayoutCellFont> resultFont = new Dictionary<RunFontInfo, LayoutCellFont>();
			CellFormat cellFormat = (CellFormat)cellFormatCache[formatKey.CellFormatIndex];
			RunFontInfo cellRunFont = cache.FontInfoCache[cellFormat.FontIndex];
			LayoutCellFont currentFont = CalculateFontBeforeRichTextFont(formatKey, cellFormat);
			if (currentFont == null) {
				currentFont = new LayoutCellFont();
				currentFont.Initialize(cellRunFont, documentModel);
			}
			for (int i = 0; i < formattedString.RunsCount; i++) {
				FormattedStringItemPart part = formattedString.Items[i];
				if (part.HasFontProperties && !resultFont.ContainsKey(part.Font)) {
					LayoutCellFont newFont = currentFont.Clone();
					RichTextFontFlags flag = CreateRichTextFontFlag(part.Font, cellRunFont);
					newFont.RichTextFontUpdate(part.Font, flag, cellRunFont, documentModel);
					ApplyFontFromConditionalFormattings(newFont, flag, formatKey);
					newFont.Finish(documentModel);
					resultFont.Add(part.Font, newFont);
				}
			}
			return resultFont;
		}
		/// <summary>
		/// Returns null when no table format applies a font. The cell format font is layered on
		/// only when it differs from the default format's font.
		/// </summary>
		LayoutCellFont CalculateFontBeforeRichTextFont(PrecalculatedFormattingKey formatKey, CellFormat cellFormat) {
			LayoutCellFont fontFromTable = ApplyFontFromTable(formatKey);
			if (fontFromTable != null && cellFormat.FontIndex != defaultFormatFontIndex)
				ApplyCellFormatFontCore(fontFromTable, cellFormat);
			return fontFromTable;
		}
		/// <summary>
		/// Accumulates fonts from all table formats in key order. Standard and complemented custom
		/// indexes are read alike.
		/// </summary>
		LayoutCellFont ApplyFontFromTable(PrecalculatedFormattingKey formatKey) {
			LayoutCellFont fontFromTable = null;
			foreach (int formattingIndex in formatKey.GetTableFormattingEnumerable()) {
				int actualFormattingIndex = formattingIndex < 0 ? ~formattingIndex : formattingIndex;
				DifferentialFormat diffFormat = differentialFormatCache[actualFormattingIndex];
				if (diffFormat.FirstFlags.ApplyFont) {
					if (fontFromTable == null)
						fontFromTable = emptyCellFormat.Font.Clone();
					fontFromTable.DifferentialFormatUpdate(diffFormat.FontInfo, diffFormat.FirstFlags, documentModel, false);
				}
			}
			return fontFromTable;
		}
		/// <summary>
		/// Applies conditional fonts after rich text, using the rich text flags so that run-level
		/// properties can be taken into account.
		/// </summary>
		void ApplyFontFromConditionalFormattings(LayoutCellFont font, RichTextFontFlags flag, PrecalculatedFormattingKey formatKey) {
			foreach (int formattingIndex in formatKey.GetCFFormatIndexesEnumerable()) {
				DifferentialFormat diffFormat = differentialFormatCache[formattingIndex];
				if (diffFormat.FirstFlags.ApplyFont)
					font.DifferentialFormatUpdateAfterRichtext(diffFormat.FontInfo, diffFormat.FirstFlags, flag, documentModel);
			}
		}
		RichTextFontFlags CreateRichTextFontFlag(RunFontInfo richTextRunFont, RunFontInfo cellRunFont) {
			RichTextFontFlags flag = new RichTextFontFlags();
			flag.Initialize(richTextRunFont, cellRunFont);
			return flag;
		}
		/// <summary>
		/// A grid range clipped to one tile, with flags for which sides lie on the source range's
		/// edges. It counts as empty when either end position is empty. Empty sets only Start.
		/// </summary>
		struct GridRange {
			static GridRange CreateEmpty() {
				return new GridRange() { Start = LayoutPosition.Empty };
			}
			public static GridRange Empty = CreateEmpty();
			public LayoutPosition Start { get; set; }
			public LayoutPosition End { get; set; }
			public bool HasTopBorder { get; set; }
			public bool HasBottomBorder { get; set; }
			public bool HasLeftBorder { get; set; }
			public bool HasRightBorder { get; set; }
			public bool IsEmpty { get { return Start.IsEmpty || End.IsEmpty; } }
		}
		/// <summary>
		/// Lazily creates a tile cell's key, seeded with the default cell format index, and stores
		/// it in the tile so later calls change the same key.
		/// </summary>
		PrecalculatedFormattingKey GetOrCreateFormatKey(LayoutTile tile, int row, int column) {
			PrecalculatedFormattingKey formatKey = tile.GetFormatKey(row, column);
			if (formatKey == null) {
				formatKey = new PrecalculatedFormattingKey(defaultCellFormatIndex);
				tile.SetFormatKey(row, column, formatKey);
			}
			return formatKey;
		}
	}
}
