/*
 * Models a table's column grid. TableGrid owns an ordered list of TableGridColumn entries, and
 * each entry carries a width, minimum, maximum and preferred widths, indents and a percent flag.
 * All width setters reject negative values. A grid can be built from intervals, with negative
 * widths clamped to zero and percent-based intervals flagged, and it can report the sum of its
 * column widths. Two small value structs pair minimum and maximum widths, and one of them also
 * carries total horizontal margins.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Tables.Native {
	#region TableGrid
	public class TableGrid {
		readonly TableGridColumnCollection columnsCollection;
		public TableGrid() {
			this.columnsCollection = new TableGridColumnCollection();
		}
		/// <summary>
		/// Negative interval widths are clamped to zero because the column constructor rejects
		/// negatives, so widths -5 and 120 give columns of 0 and 120. A null list throws when Count
		/// is read.
		/// </summary>
		public TableGrid(List<TableGridInterval> intervals) {
			this.columnsCollection = new TableGridColumnCollection();
			for (int i = intervals.Count, j = 0; j < i; j++) {
				int width = Math.Max(intervals[j].Width, 0);
				columnsCollection.Add(new TableGridColumn(width, intervals[j].IntervalType == TableGridIntervalType.PercentBased));
			}
		}
		public TableGridColumn this[int index] { get { return columnsCollection[index]; } }
		public TableGridColumnCollection Columns {
			get { return columnsCollection; }
		}
		/// <summary>
		/// Copies only the list. The new grid holds the same TableGridColumn objects, so changing a
		/// column through the copy also changes it in the original.
		/// </summary>
		public TableGrid Copy() {
			TableGrid result = new TableGrid();
			for (int i = Columns.Count, j = 0; j < i; j++)
				result.Columns.Add(this.Columns[j]);
			return result;
		}
		/// <summary>
		/// Adds up Width over every column, so columns of 100, 0 and 250 give 350. An empty grid
		/// gives 0.
		/// </summary>
		internal int GetWidth() {
			int result = 0;
			for (int i = 0; i < Columns.Count; i++)
				result += this[i].Width;
			return result;
		}
	}
	#endregion
	#region TableGridColumn
	public class TableGridColumn {
		int width;
		int minWidth;
		int maxWidth;
		int preferredWidth;
		int percentWidth;
		int totalHorizontalIndents;
		bool percentBased;
		/// <summary>
		/// Every numeric field starts at zero and PercentBased starts false.
		/// </summary>
		public TableGridColumn() {
		}
		public TableGridColumn(int width, bool percentBased) {
			Guard.ArgumentNonNegative(width, "width");
			this.width = width;
			this.percentBased = percentBased;
		}
		public int Width {
			get { return width; }
			set {
				Guard.ArgumentNonNegative(value, "value");
				width = value;
			}
		}
		public int MinWidth {
			get { return minWidth; }
			set {
				Guard.ArgumentNonNegative(value, "value");
				minWidth = value;
			}
		}
		public int TotalHorizontalIndents {
			get { return totalHorizontalIndents; }
			set {
				Guard.ArgumentNonNegative(value, "value");
				totalHorizontalIndents = value;
			}
		}
		public int MaxWidth {
			get { return maxWidth; }
			set {
				Guard.ArgumentNonNegative(value, "value");
				maxWidth = value;
			}
		}
		public int PreferredWidth {
			get { return preferredWidth; }
			set {
				Guard.ArgumentNonNegative(value, "value");
				preferredWidth = value;
			}
		}
		/// <summary>
		/// PercentValue has no guard, unlike the width properties, so it accepts negative values.
		/// </summary>
		public int PercentValue { get { return percentWidth; } set { percentWidth = value; } }
		public bool PercentBased { get { return percentBased; } set { percentBased = value; } }
	}
	#endregion
	#region TableGridColumnCollection
	public class TableGridColumnCollection : List<TableGridColumn> {
		public TableGridColumnCollection() {
		}
	}
	#endregion
	#region WidthsContentInfo
	/// <summary>
	/// Pairs the minimum and maximum content widths. Nothing here requires the minimum to be no
	/// greater than the maximum.
	/// </summary>
	public struct WidthsContentInfo : IEquatable<WidthsContentInfo> {
		public static readonly WidthsContentInfo Empty = new WidthsContentInfo(0, 0);
		readonly int minWidth;
		readonly int maxWidth;
		public WidthsContentInfo(int minWidth, int maxWidth) {
			this.minWidth = minWidth;
			this.maxWidth = maxWidth;
		}
		#region Properties
		public int MinWidth { get { return minWidth; } }
		public int MaxWidth { get { return maxWidth; } }
		#endregion
		/// <summary>
		/// Takes each maximum separately, so the result can mix bounds from the two inputs: (10,
		/// 50) and (20, 40) give (20, 50).
		/// </summary>
		public static WidthsContentInfo Max(WidthsContentInfo val1, WidthsContentInfo val2) {
			return new WidthsContentInfo(Math.Max(val1.MinWidth, val2.MinWidth), Math.Max(val1.MaxWidth, val2.MaxWidth));
		}
		public override bool Equals(object obj) {
			if (!(obj is WidthsContentInfo))
				return false;
			return Equals((WidthsContentInfo)obj);
		}
		public bool Equals(WidthsContentInfo other) {
			return MinWidth == other.MinWidth && MaxWidth == other.MaxWidth;
		}
		public override int GetHashCode() {
			// Bitwise AND of the two widths. Values that are equal always hash the same, because
			// Equals compares the same two fields.
			return MinWidth & MaxWidth;
		}
		public static bool operator ==(WidthsContentInfo info1, WidthsContentInfo info2) {
			return info1.Equals(info2);
		}
		public static bool operator !=(WidthsContentInfo info1, WidthsContentInfo info2) {
			return !(info1 == info2);
		}
	}
	#endregion
	#region WidthsInfo
	/// <summary>
	/// No equality members are defined, so Equals uses the default field-by-field struct comparison
	/// and there is no == operator.
	/// </summary>
	public struct WidthsInfo {
		public static readonly WidthsInfo Empty = new WidthsInfo(0, 0, 0);
		readonly int minWidth;
		readonly int maxWidth;
		readonly int totalHorizontalMargins;
		public WidthsInfo(int minWidth, int maxWidth, int totalHorizontalMargins) {
			this.minWidth = minWidth;
			this.maxWidth = maxWidth;
			this.totalHorizontalMargins = totalHorizontalMargins;
		}
		#region Properties
		public int MinWidth { get { return minWidth; } }
		public int MaxWidth { get { return maxWidth; } }
		public int TotalHorizontalMargins { get { return totalHorizontalMargins; } }
		#endregion
	}
	#endregion
}
