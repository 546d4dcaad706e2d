/*
 * Extension methods that rebuild spreadsheet values from an IHistoryReader stream, including cell
 * ranges, colors, variant values, anchors and small numeric records. Each method reads its fields
 * in one fixed order, so the stream must have been written in that same order. Many values start
 * with a boolean. In the isNull-style methods, true means nothing follows and null is returned.
 * The list and nullable readers use true to mean a value follows. Composite readers such as
 * ReadCellRangeBase and ReadCellRangeOnDelWrapper call the simpler ones, and ranges resolve their
 * worksheet through the supplied DocumentModel.
 */
#region Using Directives
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils.Trees;
#endregion
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region IHistoryReaderExtension
	static class IHistoryReaderExtensions {
		/// <summary>
		/// Reads a null flag, a sheet id, a range type byte and two corner positions, in that
		/// order. Only an interval range adds one more boolean after the corners: true builds a
		/// column interval from both corners' column parts, false a row interval from their row
		/// parts. Any other type byte throws, after the corners have already been consumed.
		/// </summary>
		public static CellRange ReadCellRange(this IHistoryReader reader, DocumentModel model) {
			bool isNull = reader.ReadBoolean();
			if (isNull)
				return null;
			Worksheet worksheet = GetTargetWorksheet(reader, model);
			CellRangeType rangeType = (CellRangeType)reader.ReadByte();
			CellPosition topLeft = CellPosition.Read(reader);
			CellPosition bottomRight = CellPosition.Read(reader);
			if (rangeType == CellRangeType.SingleRange)
				return new CellRange(worksheet, topLeft, bottomRight);
			if (rangeType == CellRangeType.IntervalRange) {
				bool isColumnInterval = reader.ReadBoolean();
				if (isColumnInterval)
					return CellIntervalRange.CreateColumnInterval(worksheet, topLeft.Column, topLeft.ColumnType, bottomRight.Column, bottomRight.ColumnType);
				else
					return CellIntervalRange.CreateRowInterval(worksheet, topLeft.Row, topLeft.RowType, bottomRight.Row, bottomRight.RowType);
			}
			throw new System.InvalidOperationException("Unknown cell range type. Unable to read object.");
		}
		/// <summary>
		/// A count of 1 returns that single range itself rather than a one-element union. Any other
		/// count, including 0, yields a CellUnion. Each element carries its own null flag through
		/// ReadCellRange.
		/// </summary>
		public static CellRangeBase ReadCellRangeBase(this IHistoryReader reader, DocumentModel model) {
			bool isNull = reader.ReadBoolean();
			if (isNull)
				return null;
			int count = reader.ReadInt32();
			if (count == 1)
				return reader.ReadCellRange(model);
			List<CellRangeBase> result = new List<CellRangeBase>(count);
			for (int i = 0; i < count; i++)
				result.Add(reader.ReadCellRange(model));
			return new CellUnion(result);
		}
		/// <summary>
		/// Returns null, not an empty list, when the leading flag is false. An element may itself
		/// be null if its own flag says so.
		/// </summary>
		public static List<CellRange> ReadCellRangeList(this IHistoryReader reader, DocumentModel model) {
			List<CellRange> result = null;
			bool hasRanges = reader.ReadBoolean();
			if (hasRanges) {
				int count = reader.ReadInt32();
				result = new List<CellRange>(count);
				for (int i = 0; i < count; i++)
					result.Add(reader.ReadCellRange(model));
			}
			return result;
		}
		/// <summary>
		/// A null byte array gives a null expression; otherwise the bytes are decoded by the
		/// workbook's RPN context.
		/// </summary>
		public static ParsedExpression ReadExpressionBinary(this IHistoryReader reader, WorkbookDataContext context) {
			byte[] result = reader.ReadBytes();
			return result != null ? context.RPNContext.BinaryToExpression(result) : null;
		}
		/// <summary>
		/// The stored value is a sheet id looked up through model.Sheets.GetById, not a position in
		/// the sheet list.
		/// </summary>
		static Worksheet GetTargetWorksheet(IHistoryReader reader, DocumentModel model) {
			int worksheetId = reader.ReadInt32();
			return model.Sheets.GetById(worksheetId);
		}
		/// <summary>
		/// Type bytes 1 to 5 select number, shared string index, inline text, boolean or error
		/// code. Any other byte reads nothing further and returns the default VariantValue.
		/// </summary>
		public static VariantValue ReadVariantValue(this IHistoryReader reader, DocumentModel model) {
			VariantValue result = new VariantValue();
			byte valueType = reader.ReadByte();
			if (valueType == 1)
				result.NumericValue = reader.ReadDouble();
			else if (valueType == 2)
				result.SetSharedString(model.SharedStringTable, new SharedStringIndex(reader.ReadInt32()));
			else if (valueType == 3)
				result.InlineTextValue = reader.ReadString();
			else if (valueType == 4)
				result.BooleanValue = reader.ReadBoolean();
			else if (valueType == 5)
				result.ErrorValue = ErrorConverter.ErrorCodeToCellError(reader.ReadByte());
			return result;
		}

		/// <summary>
		/// Type 0 is the empty color, 1 a 16-bit KnownColor value and 2 a color name. Every other
		/// type byte, for example 3, is followed by a 32-bit ARGB value.
		/// </summary>
		public static Color ReadColor(this IHistoryReader reader) {
			byte colorType = reader.ReadByte();
			if (colorType == 0)
				return DXColor.Empty;
			else if (colorType == 1) {
				int index = reader.ReadInt16();
				return Color.FromKnownColor((KnownColor)index);
			}
			else if (colorType == 2) {
				string name = reader.ReadString();
				return Color.FromName(name);
			}
			else {
				int argb = reader.ReadInt32();
				return Color.FromArgb(argb);
			}
		}

		public static AnchorPoint ReadAnchorPoint(this IHistoryReader reader) {
			bool isNull = reader.ReadBoolean();
			if (isNull)
				return null;
			// C# evaluates arguments left to right, so the three ints and two floats are read in
			// constructor parameter order.
			return new AnchorPoint(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadSingle(), reader.ReadSingle());
		}
		public static ZOrderRange ReadZOrderRange(this IHistoryReader reader) {
			return new ZOrderRange(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
		}
		public static int[] ReadIntArray(this IHistoryReader reader) {
			bool isNull = reader.ReadBoolean();
			if (isNull)
				return null;
			int count = reader.ReadInt32();
			int[] result = new int[count];
			for (int i = 0; i < count; i++)
				result[i] = reader.ReadInt32();
			return result;
		}
		public static ManualLayoutPosition ReadManualLayoutPosition(this IHistoryReader reader) {
			return new ManualLayoutPosition(reader.ReadDouble(), (LayoutMode)reader.ReadByte());
		}
		/// <summary>
		/// The leading flag means a value follows, the reverse of the isNull flags used elsewhere
		/// in this class.
		/// </summary>
		public static int? ReadNullableInt(this IHistoryReader reader) {
			bool hasValue = reader.ReadBoolean();
			if (hasValue)
				return reader.ReadInt32();
			else
				return null;
		}
		public static long? ReadNullableLong(this IHistoryReader reader) {
			bool hasValue = reader.ReadBoolean();
			if (hasValue)
				return reader.ReadInt64();
			else
				return null;
		}
		public static bool? ReadNullableBoolean(this IHistoryReader reader) {
			bool hasValue = reader.ReadBoolean();
			if (hasValue)
				return reader.ReadBoolean();
			else
				return null;
		}
		public static RectangleOffset ReadRectangleOffset(this IHistoryReader reader) {
			return new RectangleOffset(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
		}
		public static RegionBounds ReadRegionBound(this IHistoryReader reader) {
			return new RegionBounds(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
		}
		public static ColumnRowIndexes ReadColumnRowIndexes(this IHistoryReader reader) {
			return new ColumnRowIndexes(reader.ReadInt32(), reader.ReadInt32());
		}
		public static CellRangeOnDelWrapper ReadCellRangeOnDelWrapper(this IHistoryReader reader, DocumentModel model) {
			// Reads a nullable range, then two ints, four ints and a boolean, in that order.
			return new CellRangeOnDelWrapper(reader.ReadCellRange(model), reader.ReadColumnRowIndexes(), reader.ReadRegionBound(), reader.ReadBoolean());
		}
	}
	#endregion
}
