/*
 * Writes the row-level table property commands for one row into a caller-supplied memory stream.
 * Cell, row and table settings come from the export adapter, and column widths come from the table
 * grid. CreateTableRowPropertyHeaderModifiers writes the in-table and depth markers, the left
 * offset and one insert command per cell. CreateTableRowPropertyModifiers writes the style,
 * per-cell widths, borders, margins, shading, text direction, alignment, merging and hide-mark
 * commands, then height, widths before and after, gap, header and split flags. Commands reach the
 * stream in call order, and grid widths are summed and converted to twips in two steps.
 */
namespace CYMENEX.IxriVik.Export.Doc {
	using System;
	using System.IO;

	using CYMENEX.Office;
	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Import.Doc;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Tables.Native;

	#region DocTableRowActions
	public class DocTableRowActions : IDisposable {
		readonly BinaryWriter writer;
		readonly TableRow row;
		readonly DocumentModel documentModel;
		readonly DocumentModelUnitConverter unitConverter;
		readonly DocumentModelUnitToLayoutUnitConverter modelUnitToTwipsUnitConverter;
		readonly TableGrid grid;
		readonly ITablePropertiesExportAdapter adapter;
		/// <summary>
		/// These limits split the row's cells into shading groups [0,22), [22,44) and [44,64), each
		/// written by its own command type.
		/// </summary>
		const int firstCellsGroupCount = 22;
		const int secondCellsGroupCount = 44;
		const int thirdCellsGroupCount = 64;
		/// <summary>
		/// Row is dereferenced at once, so a null row throws here; the writer wraps output, so
		/// disposing this object closes output as well.
		/// </summary>
		public DocTableRowActions(MemoryStream output, TableRow row, TableGrid grid, ITablePropertiesExportAdapter adapter) {
			this.writer = new BinaryWriter(output);
			this.row = row;
			this.documentModel = row.DocumentModel;
			this.unitConverter = row.DocumentModel.UnitConverter;
			this.modelUnitToTwipsUnitConverter = unitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Twip);
			this.grid = grid;
			this.adapter = adapter;
		}
		protected TableRow Row { get { return row; } }
		protected IColorProvider ColorProvider { get { return documentModel; } }
		protected DocumentModelUnitConverter UnitConverter { get { return unitConverter; } }
		protected DocumentModelUnitToLayoutUnitConverter ToLayoutUnitConverter { get { return modelUnitToTwipsUnitConverter; } }
		protected TableGrid Grid { get { return grid; } }
		/// <summary>
		/// Visits cells by index in row order, so one pass writes its command for cell 0, 1, 2 and
		/// on before the caller starts the next pass.
		/// </summary>
		void ForeachCellInRow(Action<TableCell> action) {
			for (int i = 0; i < Row.Cells.Count; i++)
				action(Row.Cells[i]);
		}
		#region CreateTableRowPropertyModifiers
		public void CreateTableRowPropertyHeaderModifiers(int tableDepth) {
			TableDepthAction(tableDepth);
			DxaLeftAction();
			InsertAction();
		}
		/// <summary>
		/// Each per-cell pass covers every cell before the next pass begins, so the stream holds
		/// all width commands, then all border commands, and so on; the order of these calls is the
		/// order of the commands in the stream.
		/// </summary>
		public void CreateTableRowPropertyModifiers(int tableStyleIndex) {
			TableStyleAction(tableStyleIndex);
			ForeachCellInRow(CreatePreferredCellWidthCommand);
			ForeachCellInRow(CreateCellBordersCommand);
			ForeachCellInRow(CreateCellMarginsCommands);
			CellsBackgroundColorAction();
			ForeachCellInRow(CreateCellTextDirectionCommand);
			ForeachCellInRow(CreateCellVertacalAlignmentCommand);
			ForeachCellInRow(CreateVerticalMergeCommand);
			ForeachCellInRow(CreateHideCellMarkCommand);
			HeightAction();
			WidthBeforeAction();
			WidthAfterAction();
			DxaGapHalfAction();
			HeaderRowAction();
			CantSplitAction();
		}
		#endregion
		/// <summary>
		/// The in-table flag comes first; a nested row then gets both the inner-cell and
		/// inner-trailer markers, a top-level row gets the table trailer instead, and the depth
		/// value is written last.
		/// </summary>
		void TableDepthAction(int tableDepth) {
			DocCommandInTable docCommandInTable = new DocCommandInTable();
			docCommandInTable.Value = true;
			docCommandInTable.Write(writer);
			if(tableDepth > 1)
				InnerTableRowAction();
			else
				TableTrailerAction();
			DocCommandTableDepth docCommandTableDepth = new DocCommandTableDepth();
			docCommandTableDepth.Value = tableDepth;
			docCommandTableDepth.Write(writer);
		}
		void InnerTableRowAction() {
			DocCommandInnerTableCell commandInnerTableCell = new DocCommandInnerTableCell();
			commandInnerTableCell.Value = true;
			commandInnerTableCell.Write(writer);
			DocCommandInnerTableTrailer commandInnerTableTrailer = new DocCommandInnerTableTrailer();
			commandInnerTableTrailer.Value = true;
			commandInnerTableTrailer.Write(writer);
		}
		void TableTrailerAction() {
			DocCommandTableTrailer docCommandTableTrailer = new DocCommandTableTrailer();
			docCommandTableTrailer.Value = true;
			docCommandTableTrailer.Write(writer);
		}
		void TableStyleAction(int tableStyleIndex) {
			DocCommandChangeTableStyle command = new DocCommandChangeTableStyle();
			command.Value = tableStyleIndex;
			command.Write(writer);
		}
		void InsertAction() {
			int count = Row.Cells.Count;
			// The column index starts after the GridBefore columns skipped at the row start and
			// advances by each cell's span, e.g. GridBefore 1 with spans 2 and 1 gives the first
			// cell columns 1–2 and the second cell column 3.
			int cumulativeColumnIndex = Row.GridBefore;
			for(int index = 0; index < count; index++) {
				TableCell cell = Row.Cells[index];
				short totalWidth = GetCellWidth(cumulativeColumnIndex, cell);
				CreateInsertCommand(index, totalWidth);
				cumulativeColumnIndex += cell.ColumnSpan;
			}
		}
		void CreateInsertCommand(int cellIndex, short totalWidth) {
			DocCommandInsertTableCell command = new DocCommandInsertTableCell();
			// The cell index is narrowed to a byte, and each command inserts exactly one cell at
			// that index with its grid width in twips.
			command.Insert.StartIndex = (byte)cellIndex;
			command.Insert.Count = 1;
			command.Insert.WidthInTwips = totalWidth;
			command.Write(writer);
		}
		void CreatePreferredCellWidthCommand(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			DocCommandPreferredTableCellWidth command = new DocCommandPreferredTableCellWidth();
			// Start and end are the same index, so each command covers a single cell; IndexInRow
			// is narrowed to a byte.
			command.TableCellWidth.StartIndex = (byte)cell.IndexInRow;
			command.TableCellWidth.EndIndex = (byte)cell.IndexInRow;
			command.TableCellWidth.WidthUnit.ConvertFromWidthUnitInfo(mergedProperties.Info.PreferredWidth, UnitConverter);
			command.Write(writer);
		}
		void CreateCellBordersCommand(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			CombinedCellBordersInfo borders = mergedProperties.Info.Borders;
			TableCellPropertiesOptions options = mergedProperties.Options;
			// Only sides whose Use flag is set are written, one command per side, in bottom, left,
			// right, top order; a cell with no flags set writes nothing.
			if(options.UseBottomBorder)
				CreateCellBorderCommandCore(borders.BottomBorder, DocTableCellBorders.Bottom, cell.IndexInRow);
			if(options.UseLeftBorder)
				CreateCellBorderCommandCore(borders.LeftBorder, DocTableCellBorders.Left, cell.IndexInRow);
			if(options.UseRightBorder)
				CreateCellBorderCommandCore(borders.RightBorder, DocTableCellBorders.Right, cell.IndexInRow);
			if(options.UseTopBorder)
				CreateCellBorderCommandCore(borders.TopBorder, DocTableCellBorders.Top, cell.IndexInRow);
		}
		void CreateCellBorderCommandCore(BorderInfo info, DocTableCellBorders cellBorderType, int index) {
			DocCommandOverrideCellBorders command = new DocCommandOverrideCellBorders();
			command.OverriddenBorders.StartIndex = (byte)index;
			command.OverriddenBorders.EndIndex = (byte)index;
			command.OverriddenBorders.Border.ConvertFromBorderInfo(ColorProvider, info, UnitConverter);
			command.OverriddenBorders.BordersToApply = cellBorderType;
			command.Write(writer);
		}
		void CreateCellMarginsCommands(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			CombinedCellMarginsInfo margins = mergedProperties.Info.CellMargins;
			TableCellPropertiesOptions options = mergedProperties.Options;
			// Margins follow the same per-side rule as borders and reuse the border side enum to
			// name the side.
			if(options.UseBottomMargin)
				CreateCellMarginCommandCore(margins.Bottom, DocTableCellBorders.Bottom, cell.IndexInRow);
			if(options.UseLeftMargin)
				CreateCellMarginCommandCore(margins.Left, DocTableCellBorders.Left, cell.IndexInRow);
			if(options.UseRightMargin)
				CreateCellMarginCommandCore(margins.Right, DocTableCellBorders.Right, cell.IndexInRow);
			if(options.UseTopMargin)
				CreateCellMarginCommandCore(margins.Top, DocTableCellBorders.Top, cell.IndexInRow);
		}
		void CreateCellMarginCommandCore(WidthUnitInfo info, DocTableCellBorders cellBorderType, int index) {
			DocCommandCellMargin command = new DocCommandCellMargin();
			command.CellSpacing.CellBorders = cellBorderType;
			command.CellSpacing.StartIndex = index;
			command.CellSpacing.EndIndex = index;
			command.CellSpacing.WidthUnit.ConvertFromWidthUnitInfo(info, UnitConverter);
			command.Write(writer);
		}
		void CellsBackgroundColorAction() {
			// Every row goes through all three groups; e.g. 30 cells put cells 0–21 into the first
			// command and 22–29 into the second, and the third is skipped because 30 is less than
			// 44. Cells at index 64 or above get no shading entry.
			DefineTableShadingsActionCore(0, firstCellsGroupCount, typeof(DocCommandDefineTableShadings));
			DefineTableShadingsActionCore(firstCellsGroupCount, secondCellsGroupCount, typeof(DocCommandDefineTableShadings2nd));
			DefineTableShadingsActionCore(secondCellsGroupCount, thirdCellsGroupCount, typeof(DocCommandDefineTableShadings3rd));
		}
		void DefineTableShadingsActionCore(int startGroupIndex, int endGroupIndex, Type commandType) {
			// The test is strictly less-than, so a group whose start equals the cell count still
			// writes its command, with an empty list.
			if(Row.Cells.Count < startGroupIndex)
				return;
			// The command is created through its public parameterless constructor and used as a
			// DocCommandShadingListBase, so each type passed in must provide both.
			System.Reflection.ConstructorInfo ctor = commandType.GetConstructor(System.Type.EmptyTypes);
			DocCommandShadingListBase command = ctor.Invoke(new object[0]) as DocCommandShadingListBase;
			int endIndex = Math.Min(Row.Cells.Count, endGroupIndex);
			for(int i = startGroupIndex; i < endIndex; i++) {
				TableCell cell = Row.Cells[i];
				MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
				// Each cell in range adds exactly one descriptor, which keeps list positions
				// aligned with cell indices; a cell without a shading index adds an empty
				// descriptor rather than being skipped.
				if(mergedProperties.Options.UseShadingInfoIndex)
					command.CellShadings.Add(DocShadingDescriptor.Create(ColorProvider, documentModel.Cache.ShadingInfoCache[mergedProperties.Info.GeneralSettings.ShadingInfoIndex]));
				else
					command.CellShadings.Add(new DocShadingDescriptor());
			}
			command.Write(writer);
		}
		void CreateCellVertacalAlignmentCommand(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			if(!mergedProperties.Options.UseVerticalAlignment)
				return;
			DocCommandCellRangeVerticalAlignment command = new DocCommandCellRangeVerticalAlignment();
			command.CellRangeVerticalAlignment.StartIndex = (byte)cell.IndexInRow;
			command.CellRangeVerticalAlignment.EndIndex = (byte)cell.IndexInRow;
			command.CellRangeVerticalAlignment.VerticalAlignment = mergedProperties.Info.GeneralSettings.VerticalAlignment;
			command.Write(writer);
		}
		void CreateCellTextDirectionCommand(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			if(!mergedProperties.Options.UseTextDirection)
				return;
			DocCommandCellRangeTextDirection command = new DocCommandCellRangeTextDirection();
			command.CellRangeTextDirection.StartIndex = (byte)cell.IndexInRow;
			command.CellRangeTextDirection.EndIndex = (byte)cell.IndexInRow;
			command.CellRangeTextDirection.TextDirection = mergedProperties.Info.GeneralSettings.TextDirection;
			command.Write(writer);
		}
		void CreateVerticalMergeCommand(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			MergingState verticalMerging = mergedProperties.Info.GeneralSettings.VerticalMerging;
			// A cell with no vertical merge state writes nothing; any other state is written
			// together with the cell's index.
			if(verticalMerging == MergingState.None)
				return;
			DocCommandVerticalMergeTableCells command = new DocCommandVerticalMergeTableCells();
			command.CellIndex = (byte)cell.IndexInRow;
			command.VerticalMerging = verticalMerging;
			command.Write(writer);
		}
		void CreateHideCellMarkCommand(TableCell cell) {
			MergedTableCellProperties mergedProperties = adapter.GetTableCellProperties(cell);
			if(!mergedProperties.Info.GeneralSettings.HideCellMark)
				return;
			DocCommandHideCellMark command = new DocCommandHideCellMark();
			command.CellHideMark.StartIndex = (byte)cell.IndexInRow;
			command.CellHideMark.EndIndex = (byte)cell.IndexInRow;
			command.CellHideMark.HideCellMark = true;
			command.Write(writer);
		}
		void HeightAction() {
			// The row-level commands read the adapter's row properties and write only when the
			// matching Use flag is set.
			TableRowProperties properties = adapter.TableRowProperties;
			if(!properties.UseHeight)
				return;
			DocCommandTableRowHeight command = new DocCommandTableRowHeight();
			command.Type = properties.Height.Type;
			command.Value = properties.Height.Value;
			command.Write(writer);
		}
		void WidthBeforeAction() {
			TableRowProperties properties = adapter.TableRowProperties;
			if(!properties.UseWidthBefore)
				return;
			DocCommandWidthBefore command = new DocCommandWidthBefore();
			command.WidthUnit.Type = WidthUnitType.ModelUnits;
			command.WidthUnit.Value = GetWidthBefore();
			command.Write(writer);
		}
		void WidthAfterAction() {
			TableRowProperties properties = adapter.TableRowProperties;
			if(!properties.UseWidthAfter)
				return;
			DocCommandWidthAfter command = new DocCommandWidthAfter();
			command.WidthUnit.Type = WidthUnitType.ModelUnits;
			command.WidthUnit.Value = GetWidthAfter();
			command.Write(writer);
		}
		void DxaLeftAction() {
			TableProperties properties = adapter.TableProperties;
			// The command is written when any of the three inputs is in use; e.g. an indent of 720
			// twips, no width before and 100 twips of cell spacing give a left offset of 620.
			if(!adapter.TableRowProperties.UseWidthBefore && !properties.UseTableIndent && !properties.UseCellSpacing)
				return;
			int leftIndent = GetTableIndent() + GetWidthBefore() - GetCellSpacing();
			DocCommandTableDxaLeft command = new DocCommandTableDxaLeft();
			command.Value = leftIndent;
			command.Write(writer);
		}
		void DxaGapHalfAction() {
			TableProperties properties = adapter.TableProperties;
			// Either margin flag triggers the command, and GetGapHalf then counts only the sides
			// actually in use.
			if(!properties.UseLeftMargin && !properties.UseRightMargin)
				return;
			DocCommandTableDxaGapHalf command = new DocCommandTableDxaGapHalf();
			command.Value = GetGapHalf();
			command.Write(writer);
		}
		void HeaderRowAction() {
			TableRowProperties properties = adapter.TableRowProperties;
			if(!properties.UseHeader)
				return;
			DocCommandTableHeaderRow command = new DocCommandTableHeaderRow();
			command.Value = properties.Header;
			command.Write(writer);
		}
		void CantSplitAction() {
			TableRowProperties properties = adapter.TableRowProperties;
			if(!properties.UseCantSplit)
				return;
			DocCommandCantSplit command = new DocCommandCantSplit();
			command.Value = properties.CantSplit;
			command.Write(writer);
		}
		/// <summary>
		/// Sums the first GridBefore grid columns, which the row skips before its first cell;
		/// GridBefore 0 gives 0.
		/// </summary>
		int GetWidthBefore() {
			int totalWidth = 0;
			int count = Row.GridBefore;
			for(int i = 0; i < count; i++) {
				totalWidth += Grid.Columns[i].Width;
			}
			return ConvertLayoutUnitsToTwips(totalWidth);
		}
		/// <summary>
		/// Sums the spanned columns and caps the twip total at 31680 before narrowing to short,
		/// e.g. a converted total of 40000 yields 31680.
		/// </summary>
		short GetCellWidth(int firstColumnIndex, TableCell cell) {
			int totalWidth = 0;
			int endColumnIndex = firstColumnIndex + cell.ColumnSpan;
			for(int i = firstColumnIndex; i < endColumnIndex; i++)
				totalWidth += Grid.Columns[i].Width;
			return (short)Math.Min(ConvertLayoutUnitsToTwips(totalWidth), 31680);
		}
		/// <summary>
		/// Sums the last GridAfter columns, counting back from the grid's end, e.g. 5 columns with
		/// GridAfter 2 add columns 4 and 3.
		/// </summary>
		int GetWidthAfter() {
			int totalWidth = 0;
			int count = Row.GridAfter;
			for(int i = 0; i < count; i++) {
				totalWidth += Grid.Columns[Grid.Columns.Count - i - 1].Width;
			}
			return ConvertLayoutUnitsToTwips(totalWidth);
		}
		/// <summary>
		/// An indent in any unit other than model units adds 0 to the left offset.
		/// </summary>
		int GetTableIndent() {
			TableProperties properties = adapter.TableProperties;
			if(properties.TableIndent.Type == WidthUnitType.ModelUnits)
				return UnitConverter.ModelUnitsToTwips(properties.TableIndent.Value);
			else
				return 0;
		}
		int GetCellSpacing() {
			TableProperties properties = adapter.TableProperties;
			if(properties.CellSpacing.Type == WidthUnitType.ModelUnits)
				return UnitConverter.ModelUnitsToTwips(properties.CellSpacing.Value);
			else
				return 0;
		}
		/// <summary>
		/// Returns half the sum of the in-use left and right margins in model units, using integer
		/// division. Margins of 108 and 108 twips give 108, a left margin of 108 alone gives 54,
		/// and margins in other units count as 0.
		/// </summary>
		int GetGapHalf() {
			int result = 0;
			TableProperties properties = adapter.TableProperties;
			CellMargins margins = properties.CellMargins;
			if(properties.UseLeftMargin && margins.Left.Type == WidthUnitType.ModelUnits)
				result += UnitConverter.ModelUnitsToTwips(margins.Left.Value);
			if(properties.UseRightMargin && margins.Right.Type == WidthUnitType.ModelUnits)
				result += UnitConverter.ModelUnitsToTwips(margins.Right.Value);
			return result / 2;
		}
		/// <summary>
		/// Grid widths go back to model units through the twip layout converter, then to twips
		/// through the document converter.
		/// </summary>
		int ConvertLayoutUnitsToTwips(int totalWidth) {
			totalWidth = ToLayoutUnitConverter.ToModelUnits(totalWidth);
			totalWidth = UnitConverter.ModelUnitsToTwips(totalWidth);
			return totalWidth;
		}
		#region IDisposable Members
		protected virtual void Dispose(bool disposing) {
			if(disposing) {
				if(writer != null)
					writer.Dispose();
			}
		}
		public void Dispose() {
			Dispose(true);
		}
		#endregion
	}
	#endregion
}
