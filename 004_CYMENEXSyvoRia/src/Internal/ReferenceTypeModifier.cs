/*
 * Cycles the absolute/relative type of cell references in formula text that touch the current
 * selection, then rewrites their text. ModifyReferenceType copies the input and collects the
 * intersecting, non-read-only, non-union ranges. It derives the new column and row types from one
 * corner of the first such range and applies them to the range objects, widening the selection
 * over each changed part. Finally it regenerates each range's text from the last index backwards.
 * ReplaceRangeText is also public for rewriting one range's text directly.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace CYMENEX.SyvoRia.Internal
{
	#region ReferenceTypeModifier
	public class ReferenceTypeModifier
	{
		/// <summary>
		/// The result shares the input's Ranges collection, so the new position types are written
		/// into the caller's range objects. With no ranges, or none touching the selection, the
		/// copy is returned with IsChanged left unset.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026")]
		public ReferenceTypeInfo ModifyReferenceType(ReferenceTypeInfo info, bool keepPreviousSheets, bool includeSheetName = false)
		{
			ReferenceTypeInfo result = new ReferenceTypeInfo(info.DataContext);
			result.Ranges = info.Ranges;
			result.Text = info.Text;
			result.SelectionStart = info.SelectionStart;
			result.SelectionEnd = info.SelectionEnd;
			if (info.Ranges == null || info.Ranges.Count <= 0)
				return result;
			List<int> affectedRangeIndices = CalculateAffectedRangeIndices(info);
			if (affectedRangeIndices == null || affectedRangeIndices.Count <= 0)
				return result;
			// A caret at or past the end of the text is moved to the new end after rewriting, so
			// it stays at the end as "$" signs are added or removed.
			bool shouldExpandSelection = result.SelectionLength == 0 && (result.SelectionStart >= result.Text.Length);
			// Only the first affected range decides the new types; every other affected range
			// receives the same types.
			CellPosition initialPosition = CalculateInitialPosition(info, affectedRangeIndices[0]);
			bool isIntervalRange = info.Ranges[affectedRangeIndices[0]].CellRange is CellIntervalRange;
			PositionType initialColumnType = initialPosition.ColumnType;
			PositionType initialRowType = initialPosition.RowType;
			PositionType newColumnType = CalculateNextColumnType(initialColumnType, initialRowType, isIntervalRange);
			PositionType newRowType = CalculateNextRowType(initialColumnType, initialRowType, isIntervalRange);
			ModifyRanges(result, affectedRangeIndices, newColumnType, newRowType);
			if (result.IsChanged)
			{
				ReplaceText(result, affectedRangeIndices, includeSheetName, keepPreviousSheets);
				if (shouldExpandSelection)
				{
					result.SelectionStart = result.Text.Length;
					result.SelectionEnd = result.SelectionStart;
				}
			}
			return result;
		}
		/// <summary>
		/// The column type flips: Absolute becomes Relative, anything else becomes Absolute.
		/// </summary>
		PositionType CalculateNextColumnType(PositionType columnType, PositionType rowType, bool isIntervalRange)
		{
			if (columnType == PositionType.Absolute)
				return PositionType.Relative;
			else
				return PositionType.Absolute;
		}
		/// <summary>
		/// For interval ranges the row type simply flips as well. Otherwise (column,row) cycles
		/// Relative,Relative → Absolute,Absolute → Relative,Absolute → Absolute,Relative →
		/// Relative,Relative. For example, A1 becomes $A$1, then A$1, then $A1, then A1 again.
		/// </summary>
		PositionType CalculateNextRowType(PositionType columnType, PositionType rowType, bool isIntervalRange)
		{
			if (isIntervalRange)
			{
				if (rowType == PositionType.Absolute)
					return PositionType.Relative;
				else
					return PositionType.Absolute;
			}
			else
			{
				if (columnType == rowType)
					return PositionType.Absolute;
				else
					return PositionType.Relative;
			}
		}
		List<int> CalculateAffectedRangeIndices(ReferenceTypeInfo info)
		{
			List<int> result = new List<int>();
			FormulaReferencedRanges ranges = info.Ranges;
			for (int count = ranges.Count, i = 0; i < count; i++)
			{
				if (ShouldAddRange(info, ranges[i]))
					result.Add(i);
			}
			return result;
		}
		/// <summary>
		/// A caret counts as touching when it sits at either end of the span, so a caret at 3
		/// touches the span starting at 1 with length 2. A non-empty selection must overlap
		/// strictly, so merely abutting the span does not count.
		/// </summary>
		bool IsRangeIntersectsWithSelection(ReferenceTypeInfo info, int start, int length)
		{
			if (info.SelectionLength == 0)
			{
				if (start <= info.SelectionEnd && start + length >= info.SelectionStart)
					return true;
			}
			else
			{
				if (start < info.SelectionEnd && start + length > info.SelectionStart)
					return true;
			}
			return false;
		}
		bool ShouldAddRange(ReferenceTypeInfo info, FormulaReferencedRange range)
		{
			// Read-only ranges and unions of several areas are never retyped.
			if (range.IsReadOnly || range.CellRange is CellUnion)
				return false;
			return IsRangeIntersectsWithSelection(info, range.Position, range.Length);
		}
		/// <summary>
		/// For a two-part reference the caret picks the corner: with "A1:B2" at position 10, a
		/// caret at 12 (offset 2, on the colon) picks TopLeft and a caret at 13 picks BottomRight.
		/// </summary>
		CellPosition CalculateInitialPosition(ReferenceTypeInfo info, int rangeIndex)
		{
			FormulaReferencedRange range = info.Ranges[rangeIndex];
			string text = info.Text.Substring(range.Position, range.Length);
			int colonIndex = text.LastIndexOf(':');
			if (colonIndex < 0)
				return range.CellRange.TopLeft;
			return (info.SelectionStart - range.Position <= colonIndex) ? range.CellRange.TopLeft : range.CellRange.BottomRight;
		}
		/// <summary>
		/// IsChanged becomes true if any range reports a change; ranges that are already of the
		/// target types leave it untouched.
		/// </summary>
		void ModifyRanges(ReferenceTypeInfo info, List<int> rangeIndices, PositionType columnType, PositionType rowType)
		{
			for (int i = rangeIndices.Count - 1; i >= 0; i--)
			{
				if (ModifyRange(info, info.Ranges[rangeIndices[i]], columnType, rowType))
					info.IsChanged = true;
			}
		}
		bool ModifyRange(ReferenceTypeInfo info, FormulaReferencedRange range, PositionType columnType, PositionType rowType)
		{
			CellRangeBase cellRange = range.CellRange;
			CellPosition topLeft = cellRange.TopLeft;
			CellPosition bottomRight = cellRange.BottomRight;
			// True when any corner differs from the target types, but it is returned unchanged
			// even when the sheet-name check below leaves the range unmodified.
			bool result = topLeft.ColumnType != columnType || topLeft.RowType != rowType || bottomRight.ColumnType != columnType || bottomRight.RowType != rowType;
			if (result)
			{
				string rangeText = info.Text.Substring(range.Position, range.Length);
				int sheetNameIndex = rangeText.LastIndexOf('!');
				if (sheetNameIndex >= 0)
				{
					// When the selection touches only the sheet-name prefix and not the cell part
					// after "!", the range is left as it was.
					bool sheetNameIntersects = IsRangeIntersectsWithSelection(info, range.Position + sheetNameIndex + 1, rangeText.Length - sheetNameIndex - 1);
					if (!sheetNameIntersects)
						return false;
				}
				int firstPositionStartIndex = sheetNameIndex >= 0 ? sheetNameIndex + 1 : 0;
				int colonIndex = rangeText.LastIndexOf(':');
				// Only a colon after the sheet separator marks a two-part reference; each part is
				// retyped only if the selection touches it.
				if (colonIndex > sheetNameIndex)
				{
					bool firstPositionIntersects = IsRangeIntersectsWithSelection(info, range.Position + firstPositionStartIndex, colonIndex - firstPositionStartIndex);
					bool secondPositionIntersects = IsRangeIntersectsWithSelection(info, range.Position + colonIndex + 1, rangeText.Length - colonIndex - 1);
					// A selection that misses both parts, such as one covering only the colon,
					// retypes both.
					if (!firstPositionIntersects && !secondPositionIntersects)
					{
						firstPositionIntersects = true;
						secondPositionIntersects = true;
					}
					// Interval ranges always have both ends retyped together.
					if (cellRange is CellIntervalRange && (firstPositionIntersects || secondPositionIntersects))
					{
						firstPositionIntersects = true;
						secondPositionIntersects = true;
					}
					if (firstPositionIntersects)
					{
						// The selection grows to cover each retyped part, so the modified
						// reference stays selected.
						info.SelectionStart = Math.Min(info.SelectionStart, range.Position + firstPositionStartIndex);
						info.SelectionEnd = Math.Max(info.SelectionEnd, range.Position + colonIndex);
						cellRange.TopLeft = new CellPosition(topLeft.Column, topLeft.Row, columnType, rowType);
					}
					if (secondPositionIntersects)
					{
						info.SelectionStart = Math.Min(info.SelectionStart, range.Position + colonIndex + 1);
						info.SelectionEnd = Math.Max(info.SelectionEnd, range.Position + range.Length);
						cellRange.BottomRight = new CellPosition(bottomRight.Column, bottomRight.Row, columnType, rowType);
					}
				}
				else
				{
					// A single reference has both corners retyped and the whole text after any
					// sheet prefix selected.
					info.SelectionStart = Math.Min(info.SelectionStart, range.Position + firstPositionStartIndex);
					info.SelectionEnd = Math.Max(info.SelectionEnd, range.Position + range.Length);
					cellRange.TopLeft = new CellPosition(topLeft.Column, topLeft.Row, columnType, rowType);
					cellRange.BottomRight = new CellPosition(bottomRight.Column, bottomRight.Row, columnType, rowType);
				}
			}
			return result;
		}
		void ReplaceText(ReferenceTypeInfo info, List<int> rangeIndices, bool includeSheetName, bool keepPreviousSheets)
		{
			int count = rangeIndices.Count;
			string text = info.Text;
			// Replacing from the last index backwards means a length change at a later position
			// does not shift the Position values of earlier ranges still to be replaced.
			for (int i = count - 1; i >= 0; i--)
			{
				text = ReplaceRangeText(text, info.DataContext, info.Ranges[rangeIndices[i]], false, includeSheetName, keepPreviousSheets);
			}
			// The selection grows by the total length change; "A1" becoming "$A$1" adds 2.
			info.SelectionLength += text.Length - info.Text.Length;
			info.Text = text;
		}
		/// <summary>
		/// Removes the range's span and inserts freshly generated text at the same position; the
		/// range's own Position and Length are not updated here.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026")]
		public string ReplaceRangeText(string formulaText, WorkbookDataContext context, FormulaReferencedRange range, 
			bool detectIsPositionByRange, bool includeSheetName, bool keepPreviousSheets = false)
		{
			string newText = CalculateNewText(formulaText, context, range, detectIsPositionByRange, includeSheetName, keepPreviousSheets);
			formulaText = formulaText.Remove(range.Position, range.Length);
			formulaText = formulaText.Insert(range.Position, newText);
			return formulaText;
		}
		/// <summary>
		/// Strips everything up to and including the last "!" and rebuilds the cell part from the
		/// range's current position types. It then re-attaches the old prefix when
		/// keepPreviousSheets is set and one existed; otherwise, when includeSheetName is set, it
		/// adds the worksheet's own prefix.
		/// </summary>
		string CalculateNewText(string formulaText, WorkbookDataContext context, FormulaReferencedRange range, bool detectIsPositionByRange, bool includeSheetName, bool keepPreviousSheets)
		{
			string result = formulaText.Substring(range.Position, range.Length);
			int sheetNameIndex = result.LastIndexOf('!');
			string previousSheetName;
			if (sheetNameIndex >= 0)
			{
				previousSheetName = result.Substring(0, sheetNameIndex + 1);
				result = result.Substring(sheetNameIndex + 1);
			}
			else
				previousSheetName = string.Empty;
			bool isPosition;
			CellRangeBase cellRange = range.GetReferencedTextRange();
			// With detection by range any 1x1 range is written as one position, so "A1:A1" becomes
			// "A1". Otherwise the original text's lack of a colon, for a non-interval range,
			// decides.
			if (detectIsPositionByRange)
				isPosition = cellRange.Width == 1 && cellRange.Height == 1;
			else
				isPosition = !(cellRange is CellIntervalRange) && result.IndexOf(':') < 0;
			if (isPosition)
				result = cellRange.TopLeft.ToString(context);
			else
				if (cellRange.RangeType == CellRangeType.SingleRange)
					result = cellRange.TopLeft.ToString(context) + ':' + cellRange.BottomRight.ToString(context);
				else
					result = cellRange.ToString(context);
			if (keepPreviousSheets && !string.IsNullOrEmpty(previousSheetName))
				result = previousSheetName + result;
			else if (includeSheetName)
				result = CellRange.GetSheetNamePrefix(cellRange.Worksheet.Name) + result;
			return result;
		}
	}
	#endregion
}
