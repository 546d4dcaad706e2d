/*
 * Extension methods serialize spreadsheet ranges, variant cell values, colors, drawing anchors and
 * small geometry records into an IHistoryWriter. Each one writes its fields in a fixed order, and
 * a reader has to consume them in exactly that order. Most reference-type inputs start with a bool
 * that is true when the value is null, and nothing else follows in that case. The range writers
 * build on each other: a multi-area range and a range list each write a count and then reuse the
 * single CellRange writer for every area.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.Geometry;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.DependencyGraph;
using CYMENEX.SyvoRia.Utils.Trees;
using DrawingColor = System.Drawing.Color;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	static class IHistoryWriterExtensions {
		/// <summary>
		/// The layout is the null flag, sheet id, range type as a byte, the top-left and
		/// bottom-right positions, and then one extra bool for interval ranges only. A reader
		/// therefore has to look at the type byte before it knows how long the record is.
		/// </summary>
		public static void Write(this IHistoryWriter writer, CellRange range) {
			bool isEmpty = range == null;
			writer.Write(isEmpty);
			if (!isEmpty) {
				writer.Write(range.Worksheet.SheetId);
				writer.Write((byte)range.RangeType);
				range.TopLeft.Write(writer);
				range.BottomRight.Write(writer);
				if (range.RangeType == CellRangeType.IntervalRange) {
					CellIntervalRange intervalRange = (CellIntervalRange)range;
					writer.Write(intervalRange.IsColumnInterval);
				}
			}
		}
		/// <summary>
		/// Example: a range with two areas writes false, then 2, then two CellRange records that
		/// each start with their own false flag. The count comes from AreasCount while the areas
		/// come from the enumerable, so the two must agree for a reader to stay in step.
		/// </summary>
		public static void WriteCellRangeBase(this IHistoryWriter writer, CellRangeBase range) {
			bool isEmpty = range == null;
			writer.Write(isEmpty);
			if (!isEmpty) {
				writer.Write(range.AreasCount);
				foreach (CellRange cellRange in range.GetAreasEnumerable())
					Write(writer, cellRange);
			}
		}
		public static void WriteCellRangeList(this IHistoryWriter writer, System.Collections.Generic.List<CellRange> list) {
			// The flag is inverted compared with the other writers here: false means the list is
			// null and true means a count and items follow.
			if (list == null)
				writer.Write(false);
			else {
				writer.Write(true);
				writer.Write(list.Count);
				for (int i = 0; i < list.Count; i++)
					Write(writer, list[i]);
			}
		}
		/// <summary>
		/// A null expression becomes a null array, so the RPN context is only asked to encode
		/// expressions that exist.
		/// </summary>
		public static void WriteExpressionBinary(this IHistoryWriter writer, ParsedExpression expression, WorkbookDataContext context) {
			byte[] expBinary = expression != null ? context.RPNContext.ExpressionToBinary(expression) : null;
			writer.Write(expBinary);
		}
		/// <summary>
		/// The leading byte tags the kind: 1 numeric, 2 shared-string index, 3 inline text, 4
		/// boolean, 5 error code. Any other kind writes only 0 with no payload.
		/// </summary>
		public static void Write(this IHistoryWriter writer, VariantValue value) {
			if (value.Type == VariantValueType.Numeric) {
				writer.Write((byte)1);
				writer.Write(value.NumericValue);
			} else if (value.Type == VariantValueType.SharedString) {
				writer.Write((byte)2);
				writer.Write(value.SharedStringIndexValue.ToInt());
			} else if (value.Type == VariantValueType.InlineText) {
				writer.Write((byte)3);
				writer.Write(value.InlineTextValue);
			} else if (value.Type == VariantValueType.Boolean) {
				writer.Write((byte)4);
				writer.Write(value.BooleanValue);
			} else if (value.Type == VariantValueType.Error) {
				writer.Write((byte)5);
				writer.Write((byte)ErrorConverter.ValueToErrorCode(value));
			} else
				writer.Write((byte)0);
		}
		public static void Write(this IHistoryWriter writer, DrawingColor color) {
			if (color.IsEmpty)
				writer.Write((byte)0);
			else if (color.IsKnownColor) {
				writer.Write((byte)1);
				writer.Write((short)color.ToKnownColor());
			} else if (color.IsNamedColor) {
				writer.Write((byte)2);
				writer.Write(color.Name);
			} else {
				writer.Write((byte)3);
				writer.Write(color.ToArgb());
			}
		}
		public static void Write(this IHistoryWriter writer, AnchorPoint point) {
			bool isEmpty = point == null;
			writer.Write(isEmpty);
			if (!isEmpty) {
				writer.Write(point.CellKey.SheetId);
				writer.Write(point.Col);
				writer.Write(point.Row);
				writer.Write(point.ColOffset);
				writer.Write(point.RowOffset);
			}
		}
		public static void Write(this IHistoryWriter writer, ZOrderRange range) {
			writer.Write(range.Start);
			writer.Write(range.End);
			writer.Write(range.Value);
		}
		/// <summary>
		/// Example: the array {7, 9} is written as false, 2, 7, 9.
		/// </summary>
		public static void Write(this IHistoryWriter writer, int[] buffer) {
			bool isEmpty = buffer == null;
			writer.Write(isEmpty);
			if (!isEmpty) {
				writer.Write(buffer.Length);
				foreach (int item in buffer)
					writer.Write(item);
			}
		}
		/// <summary>
		/// Offsets are written bottom, left, right, top, which is not the left, right, top, bottom
		/// order used for RegionBounds below.
		/// </summary>
		public static void Write(this IHistoryWriter writer, RectangleOffset offset) {
			writer.Write(offset.BottomOffset);
			writer.Write(offset.LeftOffset);
			writer.Write(offset.RightOffset);
			writer.Write(offset.TopOffset);
		}
		public static void Write(this IHistoryWriter writer, RegionBounds region) {
			writer.Write(region.Left);
			writer.Write(region.Right);
			writer.Write(region.Top);
			writer.Write(region.Bottom);
		}
		public static void Write(this IHistoryWriter writer, ColumnRowIndexes CRIndex) {
			writer.Write(CRIndex.Column);
			writer.Write(CRIndex.Row);
		}
	}
}
