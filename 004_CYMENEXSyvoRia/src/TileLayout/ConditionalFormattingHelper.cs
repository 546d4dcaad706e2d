/*
 * Applies one conditional format to one layout cell at a time, choosing the action by the format's
 * kind through the visitor pattern. ApplyConditionalFormatting stores the cell, its format key and
 * its position in private properties, then calls Visit on the format, which calls back into the
 * matching Visit overload here. Those overloads read the stored state and send the result to the
 * shared LayoutCellFormatBuilder. Formula formats apply a whole format by index, color scales set
 * a back color, and data bars and icon sets are recorded as painted formatting. Only the formula
 * branch can return true.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout
{
	public class ConditionalFormattingHelper : IConditionalFormattingVisitor
	{
		private readonly Worksheet sheet;
		private readonly ConditionalFormatting conditionalFormatting;
		private readonly int formatIndex;
		private readonly LayoutCellFormatBuilder displayFormatsBuilder;
		/// <summary>
		/// Stays -1 except for data bar and icon set formats, where the constructor replaces it
		/// with the format's position in the sheet's list. Only the painted-formatting calls use
		/// it.
		/// </summary>
		private readonly int inSheetCFIndex = -1;


		private LayoutTileCell TileCell { get; set; }
		private CellPosition CellPosition { get; set; }
		private PrecalculatedFormattingKey FormatKey { get; set; }


		public ConditionalFormattingHelper(ConditionalFormatting conditionalFormatting, int formatIndex, LayoutCellFormatBuilder displayFormatsBuilder)
		{
			this.sheet = conditionalFormatting.Sheet;
			this.conditionalFormatting = conditionalFormatting;
			this.formatIndex = formatIndex;
			this.displayFormatsBuilder = displayFormatsBuilder;
			if (conditionalFormatting.Type == ConditionalFormattingType.DataBar || conditionalFormatting.Type == ConditionalFormattingType.IconSet)
				this.inSheetCFIndex = sheet.ConditionalFormattings.IndexOf(conditionalFormatting);
		}

		public bool ApplyConditionalFormatting(LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, CellPosition cellPosition)
		{
			// Every call overwrites these three, so the Visit overloads always see the cell from
			// the most recent call.
			this.TileCell = tileCell;
			this.CellPosition = cellPosition;
			this.FormatKey = formatKey;
			return conditionalFormatting.Visit(this);
		}

		public bool Visit(FormulaConditionalFormatting formatting)
		{
			if (formatting.Evaluate(CellPosition, TileCell.Value))
			{
				displayFormatsBuilder.ApplyCFFormat(FormatKey, formatIndex);
				return true;
			}
			return false;
		}

		public bool Visit(ColorScaleConditionalFormatting formatting)
		{
			System.Drawing.Color colorResult = formatting.EvaluateColor(CellPosition, TileCell.Value);
			if (!DXColor.IsTransparentOrEmpty(colorResult))
			{
				displayFormatsBuilder.ApplyBackColor(FormatKey, colorResult);
			}
			return false;
		}

		public bool Visit(DataBarConditionalFormatting formatting)
		{
			var dbStatus = formatting.Evaluate(TileCell.Value);
			if (dbStatus.Length >= 0)
				displayFormatsBuilder.ApplyPaintedConditionalFormatting(TileCell, formatting, inSheetCFIndex);
			return false;
		}

		public bool Visit(IconSetConditionalFormatting formatting)
		{
			int iconIndex = formatting.EvaluateIconIndex(sheet, CellPosition, TileCell.Value);
			if (iconIndex >= 0)
				displayFormatsBuilder.ApplyPaintedConditionalFormatting(TileCell, formatting, inSheetCFIndex);
			return false;
		}
	}
}
