/*
 * Models the two corners of a cell range as column and row pairs, each axis flagged relative or
 * absolute, and moves them when rows or columns are inserted or removed. A Corner holds one point,
 * and Corners holds exactly two corners or none. Insert and remove shifts move only corners whose
 * axes are both absolute and which lie in the given region. ShiftByCellPosition moves only the
 * relative axes, by a cell's offset. After a shift, ResizeNode writes the ordered bounds into a
 * rectangle, which the modifiers pass as a tree entry.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 1591
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model
{
	public class Corner : IEquatable<Corner>
	{
		/// <summary>
		/// Column and row are mutable so shifts can move the corner in place, while the relative
		/// flags are fixed at construction.
		/// </summary>
		int column;
		int row;
		readonly bool columnIsRelative;
		readonly bool rowIsRelative;

		public Corner(int column, int row, bool columnIsRelative, bool rowIsRelative)
		{
			this.column = column;
			this.row = row;
			this.columnIsRelative = columnIsRelative;
			this.rowIsRelative = rowIsRelative;
		}

		public Corner(CellPosition position)
		{
			column = position.Column;
			row = position.Row;
			this.columnIsRelative = position.ColumnType == PositionType.Relative;
			this.rowIsRelative = position.RowType == PositionType.Relative;
		}

		public int Column { get { return column; } set { column = value; } }
		public int Row { get { return row; } set { row = value; } }

		public bool ColumnIsRelative { get { return columnIsRelative; } }
		public bool RowIsRelative { get { return rowIsRelative; } }

		/// <summary>
		/// A corner with one relative axis is relative and not absolute: relative column with
		/// absolute row gives IsRelative true and IsAbsolute false, so insert and remove shifts
		/// skip it.
		/// </summary>
		public bool IsRelative { get { return columnIsRelative || rowIsRelative; } }
		public bool IsAbsolute { get { return !columnIsRelative && !rowIsRelative; } }

		/// <summary>
		/// All three IsInside overloads test inclusive bounds on both axes, so a corner on an edge
		/// counts as inside.
		/// </summary>
		public bool IsInside(RegionBounds region)
		{
			return column >= region.Left && column <= region.Right &&
				   row >= region.Top && row <= region.Bottom;
		}
		public bool IsInside(Rectangle region)
		{
			return column >= region.ColumnIndex && column <= region.LastColumnIndex &&
				   row >= region.RowIndex && row <= region.LastRowIndex;
		}

		public bool IsInside(CellRange range)
		{
			return column >= range.LeftColumnIndex && column <= range.RightColumnIndex &&
				   row >= range.TopRowIndex && row <= range.BottomRowIndex;
		}

		/// <summary>
		/// Only a corner with both axes absolute and lying in the region moves, with Axis.X
		/// shifting the column and any other axis the row. Example: an absolute corner at column 4,
		/// row 9, inside the region, with X axis and shift 2, becomes column 6 and returns true.
		/// </summary>
		public bool OnRangeInsert(RegionBounds extendedRegion, Axis axis, int shift)
		{
			if (IsAbsolute && IsInside(extendedRegion))
			{
				if (axis == Axis.X)
					column = column + shift;
				else
					row = row + shift;

				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Same test as OnRangeInsert but subtracts the shift, e.g. row 12 with shift 3 on the row
		/// axis becomes row 9.
		/// </summary>
		public bool OnRangeRemove(RegionBounds extendedRegion, Axis axis, int shift)
		{
			if (IsAbsolute && IsInside(extendedRegion))
			{
				if (axis == Axis.X)
					column = column - shift;
				else
					row = row - shift;

				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Compares position and both relative flags, so the same cell reached absolutely and
		/// relatively is not equal.
		/// </summary>
		public bool Equals(Corner otherCorner)
		{
			return column == otherCorner.column && row == otherCorner.row &&
				   columnIsRelative == otherCorner.columnIsRelative &&
				   rowIsRelative == otherCorner.rowIsRelative;
		}

		/// <summary>
		/// Adds the key's column and row only to relative axes. Example: relative column 1 and
		/// absolute row 5, with key column 3 and row 10, give column 4 and row 5.
		/// </summary>
		public void ShiftByCellPosition(CellKey cellKey)
		{
			if (columnIsRelative)
				column = column + cellKey.ColumnIndex;
			if (rowIsRelative)
				row = row + cellKey.RowIndex;
		}

		public CellPosition ToCellPosition()
		{
			PositionType columnType = columnIsRelative ? PositionType.Relative : PositionType.Absolute;
			PositionType rowType = rowIsRelative ? PositionType.Relative : PositionType.Absolute;
			return new CellPosition(column, row, columnType, rowType);
		}

		public Corner Clone()
		{
			return new Corner(column, row, columnIsRelative, rowIsRelative);
		}

		public override string ToString()
		{
			string result = $"Corner: {column}, {row}";
			if (IsRelative)
				result += ", relative";
			else
				result += ", absolute";
			return result;
		}
	}

	public class Corners : IEquatable<Corners>
	{
		/// <summary>
		/// Holds exactly two corners or none, because no member adds or removes items after
		/// construction; every Count check is against 2 or 0.
		/// </summary>
		private readonly List<Corner> corners;

		public Corners(Corner corner1, Corner corner2)
		{
			corners = new List<Corner>(2);
			if (corner1 != null && corner2 != null)
			{
				corners.Add(corner1);
				corners.Add(corner2);
			}
		}

		public Corners(CellRange range) : this(range, true) { }

		public Corners(CellRange range, bool processingDefinedName)
		{
			if (processingDefinedName)
				corners = new List<Corner>(2)
				{
					new Corner(range.TopLeft),
					new Corner(range.BottomRight)
				};
			else
				corners = new List<Corner>(0);
		}

		public int Count { get { return corners.Count; } }
		public Corner Corner1 { get { return Count == 2 ? corners[0] : null; } }
		public Corner Corner2 { get { return Count == 2 ? corners[1] : null; } }
		public bool IsRelative
		{
			get { return Count == 2 ? (corners[0].IsRelative || corners[1].IsRelative) : false; }
		}
		/// <summary>
		/// True only when each corner has at least one relative axis; a corner with both axes
		/// absolute makes it false.
		/// </summary>
		public bool IsFullyRelative
		{
			get { return Count == 2 ? (corners[0].IsRelative && corners[1].IsRelative) : false; }
		}
		/// <summary>
		/// Two empty sets are equal; otherwise both need two corners, which match in either order,
		/// so (A,B) equals (B,A).
		/// </summary>
		public bool Equals(Corners otherCorners)
		{
			if (corners.Count == 0 && otherCorners.Count == 0)
				return true;
			else
			{
				if (corners.Count == 2 && otherCorners.Count == 2)
					if ((corners[0].Equals(otherCorners.corners[0]) && corners[1].Equals(otherCorners.corners[1])) ||
						(corners[0].Equals(otherCorners.corners[1]) && corners[1].Equals(otherCorners.corners[0])))
						return true;
				return false;
			}
		}

		/// <summary>
		/// Returns how many corners, 0 to 2, lie in the region; an empty set gives 0.
		/// </summary>
		public int AreInside(RegionBounds region)
		{
			if (Count == 0)
				return 0;
			else
			{
				int result = 0;
				if (corners[0].IsInside(region))
					result++;
				if (corners[1].IsInside(region))
					result++;
				return result;
			}
		}
		public int AreInside(Rectangle region)
		{
			if (Count == 0)
				return 0;
			else
			{
				int result = 0;
				if (corners[0].IsInside(region))
					result++;
				if (corners[1].IsInside(region))
					result++;
				return result;
			}
		}

		/// <summary>
		/// True when at least one corner is fully absolute and inside; an empty set gives false.
		/// The three overloads differ only in the shape tested.
		/// </summary>
		public bool IsAnyAbsoluteInside(RegionBounds region)
		{
			if (Count == 2)
				if ((Corner1.IsAbsolute && Corner1.IsInside(region) ||
					(Corner2.IsAbsolute && Corner2.IsInside(region))))
				return true;
			return false;
		}

		public bool IsAnyAbsoluteInside(Rectangle region)
		{
			if (Count == 2)
				if ((Corner1.IsAbsolute && Corner1.IsInside(region) ||
					(Corner2.IsAbsolute && Corner2.IsInside(region))))
					return true;
			return false;
		}

		public bool IsAnyAbsoluteInside(CellRange range)
		{
			if (Count == 2)
				if ((Corner1.IsAbsolute && Corner1.IsInside(range) ||
					(Corner2.IsAbsolute && Corner2.IsInside(range))))
				return true;
			return false;
		}

		/// <summary>
		/// Both corners are checked and shifted independently, even when corners[0] shifts.
		/// This needs two corners. With none, the index throws.
		/// </summary>
		public bool OnRangeInsert(RegionBounds extendedRegion, Axis axis, int shift)
		{
			return corners[0].OnRangeInsert(extendedRegion, axis, shift) |
				   corners[1].OnRangeInsert(extendedRegion, axis, shift);
		}

		public bool OnRangeRemove(RegionBounds extendedRegion, Axis axis, int shift)
		{
			return corners[0].OnRangeRemove(extendedRegion, axis, shift) |
				   corners[1].OnRangeRemove(extendedRegion, axis, shift);
		}
		/// <summary>
		/// Writes the smaller and larger column and row of the two corners into the rectangle, so
		/// its bounds stay ordered whichever corner moved. Example: corners (5,2) and (3,7) give
		/// columns 3 to 5 and rows 2 to 7.
		/// </summary>
		public void ResizeNode(Rectangle entry)
		{
			int minColumn, maxColumn;
			if (corners[0].Column < corners[1].Column)
			{
				minColumn = corners[0].Column;
				maxColumn = corners[1].Column;
			}
			else
			{
				minColumn = corners[1].Column;
				maxColumn = corners[0].Column;
			}
			entry.ColumnIndex = minColumn;
			entry.LastColumnIndex = maxColumn;
			int minRow, maxRow;
			if (corners[0].Row < corners[1].Row)
			{
				minRow = corners[0].Row;
				maxRow = corners[1].Row;
			}
			else
			{
				minRow = corners[1].Row;
				maxRow = corners[0].Row;
			}
			entry.RowIndex = minRow;
			entry.LastRowIndex = maxRow;
		}

		public void ShiftByCellPosition(CellKey cellKey)
		{
			Corner1.ShiftByCellPosition(cellKey);
			Corner2.ShiftByCellPosition(cellKey);
		}

		public CellRange ToCellRange(ICellTable worksheet)
		{
			return new CellRange(worksheet, Corner1.ToCellPosition(), Corner2.ToCellPosition());
		}

		/// <summary>
		/// Each corner is cloned into a new Corner, and an empty set clones to an empty set.
		/// </summary>
		public Corners Clone()
		{
			if (corners.Count == 2)
				return new Corners(Corner1.Clone(), Corner2.Clone());
			else
				return new Corners(null, null);
		}

		public override string ToString()
		{
			if (corners.Count != 2)
				return "No corners";
			else
			{
				return $"1 {Corner1}; 2 {Corner2}";
			}
		}
	}
}
