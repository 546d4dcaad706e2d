/*
 * Holds one span of grid columns: a width whose unit is given by IntervalType, and how many
 * columns it covers.
 */
namespace CYMENEX.IxriVik.Tables.Native
{
	#region TableGridInterval
	public class TableGridInterval
	{
		int width;
		/// <summary>
		/// The span is fixed at construction, while the width and type can change.
		/// </summary>
		readonly int colSpan;
		TableGridIntervalType intervalType;
		public TableGridInterval(int width, int colSpan, TableGridIntervalType intervalType)
		{
			this.width = width;
			this.colSpan = colSpan;
			this.intervalType = intervalType;
		}
		public int Width { get { return width; } set { width = value; } }
		public int ColumnSpan { get { return colSpan; } }
		public TableGridIntervalType IntervalType { get { return intervalType; } set { intervalType = value; } }
		/// <summary>
		/// Equality compares width, span and type, though ToString shows only width and span.
		/// </summary>
		public override bool Equals(object obj)
		{
			TableGridInterval interval = obj as TableGridInterval;
			if (interval == null)
				return false;
			return Width == interval.Width && ColumnSpan == interval.ColumnSpan && IntervalType == interval.IntervalType;
		}
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString()
		{
			return string.Format("Width = {0}, ColumnSpan = {1}", Width, ColumnSpan);
		}
	}
	#endregion
}
