/*
 * Builds a cell's DisplayFormat by recording, in one reused options object, which formatting
 * sources apply at a position: the cell's formula and value type, its cell format index, any table
 * style and any conditional formattings. CreateDisplayFormat fills this state in that order and
 * then passes all of it to a new DisplayFormatAccumulator. Each call overwrites the state left by
 * the previous one.
 */
using System;
using System.Collections.Generic;

using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class DisplayFormatBuilder {
		readonly ConditionalFormatDisplayFormatUpdater conditionalFormattingsUpdater = new ConditionalFormatDisplayFormatUpdater();
		protected Worksheet Sheet { get; set; }
		protected CellPosition Position { get; set; }
		protected ICell Cell { get; set; }
		protected int CellFormatIndex { get; set; }
		protected ActualTableStyleCellFormatting TableFormatting { get; set; }
		readonly DisplayFormatOptions options = new DisplayFormatOptions();
		protected internal DisplayFormatOptions Options { get { return options; } }
		public DisplayFormat CreateDisplayFormat(Worksheet sheet, CellPosition position, FormatProvider provider) {
			Sheet = sheet;
			Position = position;
			// Clearing first keeps the flags of the previous cell out of this result.
			options.Clear();
			Cell = provider.TryGetCell(Sheet, Position);
			if (Cell != null)
				InitCellOptions();
			InitCellFormatting(provider.CellFormatIndex);
			InitTableFormatting(provider.TryGetTable(Sheet));
			InitConditionalFormatting(provider.ConditionalFormattingsIndexes);
			return CreateDisplayFormat();
		}
		DisplayFormat CreateDisplayFormat() {
			DisplayFormatAccumulator accumulator = new DisplayFormatAccumulator();
			return accumulator.CreateDisplayFormat(Sheet, options, conditionalFormattingsUpdater, CellFormatIndex, TableFormatting);
		}
		void InitCellOptions() {
			options.HasFormula = Cell.HasFormula;
			options.CellValueType = Cell.Value.Type;
		}
		void InitCellFormatting(int cellFormatIndex) {
			this.CellFormatIndex = cellFormatIndex;
			// -1 marks a position that has no cell format of its own.
			options.HasCellFormat = cellFormatIndex > -1;
		}
		void InitTableFormatting(ITableBase table) {
			// Resetting to null keeps the previous call's table formatting from carrying over.
			if (table == null)
				TableFormatting = null;
			else {
				options.HasTableFormat = true;
				TableFormatting = table.GetActualCellFormatting(Position);
			}
		}
		void InitConditionalFormatting(List<int> cfIndexes) {
			if (cfIndexes.Count <= 0)
				return;
			// An empty value type is passed on as VariantValue.Empty; Cell.Value is read only when
			// the type is not Empty.
			VariantValue value = (options.CellValueType == VariantValueType.Empty) ? VariantValue.Empty : Cell.Value;
			conditionalFormattingsUpdater.Init(Sheet, Position, value, cfIndexes);
			options.HasConditionalFormat = true;
		}
	}
}
