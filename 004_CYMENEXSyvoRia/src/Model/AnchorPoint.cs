/*
 * Models drawing anchors and flags them for recalculation after rows or columns change.
 * AnchorPoint is a cell key plus float offsets inside that cell, with value equality and ordering
 * by row or by column, and AnchorPointPair groups a start and an end point.
 * AnchorDataInvalidatorBase walks every drawing object and VML shape of one worksheet. For each
 * anchor it hands pending flags to ValidateAll, then calls a per-type handler. The row and column
 * subclasses set flags when the changed range StartIndex..EndIndex starts at or before the
 * anchor's cells.
 */
using System;

using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model
{
	#region AnchorPointPair
	public struct AnchorPointPair {
		public AnchorPointPair(AnchorPoint from, AnchorPoint to)
			: this() {
			From = from;
			To = to;
		}
		public AnchorPoint From { get; set; }
		public AnchorPoint To { get; set; }
	}
	#endregion
	#region AnchorPoint
	/// <summary>
	/// Key and offsets are exposed read-only; apart from the constructors, CopyFrom is the only
	/// member that changes an instance.
	/// </summary>
	public class AnchorPoint : ICloneable<AnchorPoint>, ISupportsCopyFrom<AnchorPoint>, ISupportsSizeOf {
		#region Fields

		float colOffset;
		float rowOffset;
		CellKey cellKey;

		#endregion
		public AnchorPoint(int sheetId, int columnIndex, int rowIndex, float columnOffset, float rowOffset) {
			this.colOffset = columnOffset;
			this.rowOffset = rowOffset;
			this.cellKey = new CellKey(sheetId, columnIndex, rowIndex);
		}
		public AnchorPoint(CellKey cellKey, float columnOffset, float rowOffset) {
			this.colOffset = columnOffset;
			this.rowOffset = rowOffset;
			this.cellKey = cellKey;
		}
		public AnchorPoint(int sheetId, int columnIndex, int rowIndex) {
			this.colOffset = 0;
			this.rowOffset = 0;
			this.cellKey = new CellKey(sheetId, columnIndex, rowIndex);
		}
		public AnchorPoint(CellKey cellKey) {
			this.colOffset = 0;
			this.rowOffset = 0;
			this.cellKey = cellKey;
		}
		public AnchorPoint() {
			this.colOffset = 0;
			this.rowOffset = 0;
			this.cellKey = new CellKey();
		}
		#region Properties
		public int Col { get { return cellKey.ColumnIndex; } }
		public int Row { get { return cellKey.RowIndex; } }
		public float ColOffset { get { return colOffset; } }
		public float RowOffset { get { return rowOffset; } }
		public CellKey CellKey { get { return cellKey; } }
		#endregion
		#region ICloneable members
		/// <summary>
		/// Starts from the same key, then CopyFrom rebuilds the key from sheet, column and row and
		/// copies both offsets.
		/// </summary>
		public AnchorPoint Clone() {
			AnchorPoint result = new AnchorPoint(this.CellKey);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region Implementation of ISupportsCopyFrom<T>
		public void CopyFrom(AnchorPoint value) {
			CYMENEX.Utils.Guard.ArgumentNotNull(value, "AnchorPoint");
			cellKey = new CellKey(value.cellKey.SheetId, value.CellKey.ColumnIndex, value.CellKey.RowIndex);
			colOffset = value.ColOffset;
			rowOffset = value.RowOffset;
		}
		#endregion

		#region Implementation of ISupportsSizeOf
		public int SizeOf() {
			return CYMENEX.Utils.DXMarshal.SizeOf(GetType());
		}
		#endregion


		/// <summary>
		/// Value equality over the key, compared with CellKey's == operator, and both offsets
		/// compared exactly as floats; null or any other type gives false.
		/// </summary>
		public override bool Equals(object obj) {
			AnchorPoint e = obj as AnchorPoint;
			if (e == null)
				return false;
			return cellKey == e.cellKey && rowOffset == e.rowOffset && colOffset == e.colOffset;
		}
		/// <summary>
		/// XORs the hashes of the same three fields Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return cellKey.GetHashCode() ^ rowOffset.GetHashCode() ^ colOffset.GetHashCode();
		}
		/// <summary>
		/// Orders by row index, then by row offset: row 3 offset 5 against row 3 offset 2 gives 1,
		/// and row 2 against row 3 gives -1 whatever the offsets. A null other throws when its Row
		/// is read.
		/// </summary>
		protected internal int CompareRowTo(AnchorPoint other) {
			if ((Row < other.Row) || (Row == other.Row && RowOffset < other.RowOffset))
				return -1;
			else
				if ((Row > other.Row) || (Row == other.Row && RowOffset > other.RowOffset))
					return 1;
				else
					return 0;
		}
		/// <summary>
		/// Same ordering as CompareRowTo, on column index and column offset.
		/// </summary>
		protected internal int CompareColTo(AnchorPoint other) {
			if ((Col < other.Col) || (Col == other.Col && ColOffset < other.ColOffset))
				return -1;
			else
				if ((Col > other.Col) || (Col == other.Col && ColOffset > other.ColOffset))
					return 1;
				else
					return 0;
		}
	}
	#endregion

	#region AnchorDataInvalidatorBase
	/// <summary>
	/// StartIndex and EndIndex bound the changed rows or columns inclusively; the subclasses decide
	/// which anchor flags that range touches.
	/// </summary>
	public abstract class AnchorDataInvalidatorBase {
		private readonly Worksheet worksheet;
		protected abstract bool InvalidateTwoCellAnchor(AnchorData anchorData);
		protected abstract bool InvalidateOneCellAnchor(AnchorData anchorData);
		protected abstract bool InvalidateAbsoluteAnchor(AnchorData anchorData);
		#region Properties
		protected int StartIndex {
			get;
			set;
		}
		protected int EndIndex {
			get;
			set;
		}
		protected AnchorDataInvalidatorBase(Worksheet worksheet, int startIndex, int endIndex) {
			this.worksheet = worksheet;
			StartIndex = startIndex;
			EndIndex = endIndex;
		}
		#endregion
		public void InvalidateAnchorDatas() {
			if (worksheet.DrawingObjects.Count > 0) {
				foreach (IDrawingObject drawingObject in worksheet.DrawingObjects) {
					AnchorData anchorData = drawingObject.DrawingObject.GetAnchorData();
					InvalidateAnchorData(anchorData);
				}
			}
			if (worksheet.VmlDrawing.Shapes.Count > 0) {
				foreach (VmlShape drawingObject in worksheet.VmlDrawing.Shapes) {
					AnchorData anchorData = drawingObject.ClientData.Anchor.AnchorData;
					InvalidateAnchorData(anchorData);
				}
			}
		}
		/// <summary>
		/// Returns the handler's result, true when it reports a change. An anchor type other than
		/// the three handled throws ArgumentOutOfRangeException, after IsInvalidated has returned
		/// false for it.
		/// </summary>
		public bool InvalidateAnchorData(AnchorData anchorData) {
			// Flags already pending for this anchor's type are passed to ValidateAll before the
			// handler sets new ones.
			if (IsInvalidated(anchorData)) {
				anchorData.ValidateAll();
			}
			switch (anchorData.GetResizingAnchorType()) {
				case AnchorType.TwoCell:
					return InvalidateTwoCellAnchor(anchorData);
				case AnchorType.OneCell:
					return InvalidateOneCellAnchor(anchorData);
				case AnchorType.Absolute:
					return InvalidateAbsoluteAnchor(anchorData);
				default: throw new ArgumentOutOfRangeException("anchorData.GetResizingAnchorType");
			}
		}
		/// <summary>
		/// Checks only the flags that matter for the type: both corners for two-cell, start corner
		/// plus size for one-cell, coordinates plus size for absolute.
		/// </summary>
		private static bool IsInvalidated(AnchorData anchorData) {
			switch (anchorData.GetResizingAnchorType()) {
				case AnchorType.TwoCell:
					return anchorData.InvalidFromColumn || anchorData.InvalidFromRow ||
						anchorData.InvalidToColumn || anchorData.InvalidToRow;
				case AnchorType.OneCell:
					return anchorData.InvalidFromColumn || anchorData.InvalidFromRow || anchorData.InvalidWidth ||
						anchorData.InvalidHeight;
				case AnchorType.Absolute:
					return anchorData.InvalidCoordinateX || anchorData.InvalidCoordinateY ||
						anchorData.InvalidWidth || anchorData.InvalidHeight;
				default:
					return false;
			}
		}
	}
	#endregion


	#region AnchorDataInvalidatorByRow
	class AnchorDataInvalidatorByRow : AnchorDataInvalidatorBase {
		public AnchorDataInvalidatorByRow(Worksheet worksheet, int index)
			: base(worksheet, index, index) {
		}
		public AnchorDataInvalidatorByRow(Worksheet worksheet, int startIndex, int endIndex)
			: base(worksheet, startIndex, endIndex) {
		}
		/// <summary>
		/// A change at or above the From row moves the anchor vertically, and a range overlapping
		/// the From..To rows changes its height. With From row 5 and To row 8, rows 6..7 set only
		/// InvalidHeight, while rows 2..3 set only InvalidCoordinateY.
		/// </summary>
		protected override bool InvalidateTwoCellAnchor(AnchorData anchorData) {
			bool result = false;
			AnchorPoint fromPoint = anchorData.From;
			AnchorPoint toPoint = anchorData.To;
			if (StartIndex <= fromPoint.Row) {
				anchorData.InvalidCoordinateY = true;
				result = true;
			}
			if (StartIndex <= toPoint.Row && EndIndex >= fromPoint.Row) {
				anchorData.InvalidHeight = true;
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Moves the anchor when the change starts at or before its From row, and marks the end row
		/// when the change starts at or before ToRow, skipping that test if the flag is already
		/// set.
		/// </summary>
		protected override bool InvalidateOneCellAnchor(AnchorData anchorData) {
			bool result = false;
			AnchorPoint point = anchorData.From;
			if (StartIndex <= point.Row) {
				anchorData.InvalidCoordinateY = true;
				result = true;
			}
			if (!anchorData.InvalidToRow) {
				if (StartIndex <= anchorData.ToRow) {
					anchorData.InvalidToRow = true;
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// The result is true whenever either row flag was clear on entry, whether or not the
		/// helper then sets it.
		/// </summary>
		protected override bool InvalidateAbsoluteAnchor(AnchorData anchorData) {
			bool result = false;
			if (!anchorData.InvalidFromRow) {
				InvalidateFrom(anchorData);
				result = true;
			}
			if (!anchorData.InvalidToRow) {
				InvalidateTo(anchorData);
				result = true;
			}
			return result;
		}
		private void InvalidateTo(AnchorData anchorData) {
			if (StartIndex <= anchorData.ToRow) {
				anchorData.InvalidToRow = true;
			}
		}
		private void InvalidateFrom(AnchorData anchorData) {
			if (StartIndex <= anchorData.FromRow) {
				anchorData.InvalidFromRow = true;
			}
		}
	}
	#endregion
	#region AnchorDataInvalidatorByColumn
	/// <summary>
	/// Mirrors the row invalidator for columns: the same tests on column indexes set the X
	/// coordinate, width and column flags.
	/// </summary>
	class AnchorDataInvalidatorByColumn : AnchorDataInvalidatorBase {
		public AnchorDataInvalidatorByColumn(Worksheet worksheet, int index)
			: base(worksheet, index, index) {
		}
		public AnchorDataInvalidatorByColumn(Worksheet worksheet, int startIndex, int endIndex)
			: base(worksheet, startIndex, endIndex) {
		}
		/// <summary>
		/// With From column 1 and To column 4, columns 3..3 set only InvalidWidth, while column 0
		/// sets only InvalidCoordinateX because EndIndex 0 is below the From column.
		/// </summary>
		protected override bool InvalidateTwoCellAnchor(AnchorData anchorData) {
			bool result = false;
			AnchorPoint fromPoint = anchorData.From;
			AnchorPoint toPoint = anchorData.To;
			if (StartIndex <= fromPoint.Col) {
				anchorData.InvalidCoordinateX = true;
				result = true;
			}
			if (StartIndex <= toPoint.Col && EndIndex >= fromPoint.Col) {
				anchorData.InvalidWidth = true;
				result = true;
			}
			return result;
		}
		protected override bool InvalidateOneCellAnchor(AnchorData anchorData) {
			bool result = false;
			AnchorPoint point = anchorData.From;
			if (StartIndex <= point.Col) {
				anchorData.InvalidCoordinateX = true;
				result = true;
			}
			if (!anchorData.InvalidToColumn) {
				if (StartIndex <= anchorData.ToColumn) {
					anchorData.InvalidToColumn = true;
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// As in the row version, true whenever either column flag was clear on entry.
		/// </summary>
		protected override bool InvalidateAbsoluteAnchor(AnchorData anchorData) {
			bool result = false;
			if (!anchorData.InvalidFromColumn) {
				InvalidateFrom(anchorData);
				result = true;
			}
			if (!anchorData.InvalidToColumn) {
				InvalidateTo(anchorData);
				result = true;
			}
			return result;
		}
		private void InvalidateTo(AnchorData anchorData) {
			if (StartIndex <= anchorData.ToColumn) {
				anchorData.InvalidToColumn = true;
			}
		}
		private void InvalidateFrom(AnchorData anchorData) {
			if (StartIndex <= anchorData.FromColumn) {
				anchorData.InvalidFromColumn = true;
			}
		}
	}
	#endregion
}
