/*
 * Finds the ranges referenced by partially typed formula text and gives each a highlight color.
 * Calculate parses the text with the initial worksheet and the given cell pushed onto the data
 * context, then collects the referenced ranges with the cell pushed again. A selected range with
 * no visually equal match is appended as read-only. Single cells at the top-left of a merged area
 * are widened to that area, and colors are assigned so that equal ranges share one.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
using DrawingColor = System.Drawing.Color;
using CYMENEX.SyvoRia.Model;
using System.Linq;
namespace CYMENEX.SyvoRia.Internal
{
	#region ReferencedRangesCalculator
	public class ReferencedRangesCalculator
	{
		DocumentModel documentModel;
		Worksheet initialWorksheet;
		/// <summary>
		/// Seven fixed colors, reused cyclically by index.
		/// </summary>
		static readonly List<DrawingColor> referencedRangesColors = CreateReferencedRangesColorTable();
		static List<DrawingColor> CreateReferencedRangesColorTable()
		{
			List<DrawingColor> result = new List<DrawingColor>();
			result.Add(DXColor.FromArgb(95, 140, 237));
			result.Add(DXColor.FromArgb(235, 94, 96));
			result.Add(DXColor.FromArgb(141, 97, 194));
			result.Add(DXColor.FromArgb(45, 150, 57));
			result.Add(DXColor.FromArgb(191, 76, 145));
			result.Add(DXColor.FromArgb(227, 130, 34));
			result.Add(DXColor.FromArgb(55, 127, 158));
			return result;
		}
		/// <summary>
		/// The index wraps modulo the palette size, so index 9 gives the third color.
		/// </summary>
		public static DrawingColor CalculateReferencedRangeColor(int index)
		{
			return referencedRangesColors[index % referencedRangesColors.Count];
		}
		public bool ModifyReferenceMode { get; set; }
		public ReferencedRangesCalculator(DocumentModel documentModel, Worksheet initialWorksheet)
		{
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			this.initialWorksheet = initialWorksheet;
		}
		public FormulaReferencedRanges Calculate(string text, CellPosition position, FormulaReferencedRange selectedReferencedRange)
		{
			WorkbookDataContext context = documentModel.DataContext;
			IncompleteExpressionParserContext context2;
			FormulaReferencedRanges result = null;
			// Pushes and pops must pair: the finally block pops in reverse order even when parsing
			// throws or the null result returns early.
			context.PushCurrentWorksheet(initialWorksheet);
			context.PushCurrentCell(position);
			try
			{
				context2 = context.ExpressionParser.ParseIncomplete(text, OperandDataType.Value);
				if (context2 == null)
					return new FormulaReferencedRanges();
			}
			finally
			{
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			// The collection phase pushes only the cell again, not the worksheet.
			context.PushCurrentCell(position);
			try
			{
				result = context2.GetReferencedRanges(ModifyReferenceMode);
			}
			finally
			{
				context.PopCurrentCell();
			}
			// The appended range is marked read-only on the caller's object, which makes
			// ReferenceTypeModifier skip it.
			if (selectedReferencedRange != null && !result.Any(r => r.EqualsVisual(selectedReferencedRange)))
			{
				selectedReferencedRange.IsReadOnly = true;
				result.Add(selectedReferencedRange);
			}
			EnlargeByMergedCells(result);
			AssignColors(result);
			return result;
		}
		void EnlargeByMergedCells(FormulaReferencedRanges result)
		{
			foreach (FormulaReferencedRange referencedRange in result)
			{
				Worksheet worksheet = referencedRange.CellRange.Worksheet as Worksheet;
				// Only single-cell ranges on a Worksheet are considered, and only a cell that is
				// the merged area's top-left is replaced, with a clone of that area; other cells
				// inside a merge stay as they are.
				if (worksheet != null && referencedRange.CellRange.CellCount == 1)
				{
					CellRange mergedCellRange = worksheet.MergedCells.GetMergedCellRange(referencedRange.CellRange.TopLeft);
					if (mergedCellRange != null && mergedCellRange.TopLeft.EqualsPosition(referencedRange.CellRange.TopLeft))
						referencedRange.CellRange = mergedCellRange.Clone();
				}
			}
		}
		/// <summary>
		/// A range equal to an earlier one, as IndexOf finds it, reuses that range's color, while
		/// each new range takes the next palette slot. For example A1, B2, A1 get colors 0, 1, 0,
		/// and a third distinct range gets 2. The list index matches the palette index because both
		/// advance together.
		/// </summary>
		void AssignColors(FormulaReferencedRanges referencedRanges)
		{
			List<CellRangeBase> previousRegions = new List<CellRangeBase>();
			for (int count = referencedRanges.Count, i = 0, paletteIndex = 0; i < count; i++)
			{
				FormulaReferencedRange referencedRange = referencedRanges[i];
				int index = previousRegions.IndexOf(referencedRange.CellRange);
				if (index >= 0)
					referencedRange.Color = CalculateReferencedRangeColor(index);
				else
				{
					referencedRange.Color = CalculateReferencedRangeColor(paletteIndex);
					previousRegions.Add(referencedRange.CellRange);
					paletteIndex++;
				}
			}
		}
	}
	#endregion
}
