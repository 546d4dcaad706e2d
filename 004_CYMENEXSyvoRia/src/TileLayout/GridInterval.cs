/*
 * Describes runs of consecutive grid rows or columns in tile coordinates, together with their
 * total extent. GridInterval is a single run from First to Last. RepeatedGridInterval pairs a
 * repeated run with a content run and enumerates both, so code written against IGridInterval can
 * walk either shape the same way. GridRange combines a column run and a row run and converts them
 * to a model CellRange through the layout's grid items.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout
{
	#region GridInterval
	public interface IGridInterval : IEnumerable<GridInterval>
	{
		int Count { get; }
		int Extent { get; }
		void Extend(LayoutCoordinate last, int extent);
	}

	/// <summary>
	/// A mutable struct: Extend changes only the copy it is called on, so a GridInterval taken from
	/// a property or copied into a local must be written back after extending.
	/// </summary>
	public struct GridInterval : IGridInterval
	{
		public static GridInterval Empty { get; } = new GridInterval(LayoutCoordinate.Empty, LayoutCoordinate.Empty, 0);

		public GridInterval(LayoutCoordinate first, LayoutCoordinate last, int size)
		{
			First = first;
			Last = last;
			Extent = size;
		}

		public LayoutCoordinate First { get; }

		public LayoutCoordinate Last { get; private set; }

		public int Extent { get; private set; }

		public bool IsEmpty { get { return Extent == 0; } }

		int IGridInterval.Count { get { return 1; } }

		/// <summary>
		/// Moves Last forward and adds to Extent while First stays fixed; an Extent of 40 extended
		/// by 20 becomes 60.
		/// </summary>
		public void Extend(LayoutCoordinate last, int extent)
		{
			Last = last;
			Extent += extent;
		}

		public IEnumerator<GridInterval> GetEnumerator()
		{
			yield return this;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
	#endregion

	#region RepeateadGridInterval

	public struct RepeatedGridInterval : IGridInterval
	{
		public static RepeatedGridInterval Empty { get; } = new RepeatedGridInterval(GridInterval.Empty, GridInterval.Empty);

		private GridInterval repeated;
		private GridInterval content;

		public RepeatedGridInterval(GridInterval repeated, GridInterval content)
		{
			this.repeated = repeated;
			this.content = content;
		}

		/// <summary>
		/// Sum of both runs: a repeated extent of 30 and a content extent of 200 give 230.
		/// </summary>
		public int Extent { get { return repeated.Extent + content.Extent; } }
		int IGridInterval.Count { get { return 2; } }

		/// <summary>
		/// Only the content run grows; the repeated run stays as constructed.
		/// </summary>
		public void Extend(LayoutCoordinate last, int extent)
		{
			content.Extend(last, extent);
		}

		public IEnumerator<GridInterval> GetEnumerator()
		{
			yield return repeated;
			yield return content;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
	#endregion

	#region GridRange
	public struct GridRange
	{
		public static GridRange Empty { get; } = new GridRange(GridInterval.Empty, GridInterval.Empty);

		public GridRange(GridInterval columns, GridInterval rows)
		{
			Columns = columns;
			Rows = rows;
		}

		public GridInterval Columns { get; set; }
		public GridInterval Rows { get; }

		/// <summary>
		/// True only when both the column run and the row run have zero extent.
		/// </summary>
		public bool IsEmpty { get { return Columns.IsEmpty && Rows.IsEmpty; } }

		/// <summary>
		/// Looks up the model index of the first and last grid column and row, so both runs must
		/// hold non-empty coordinates that are valid for this layout.
		/// </summary>
		public CellRange ToCellRange(TileLayout layout)
		{
			return new CellRange(layout.Worksheet,
				layout.GridColumns[Columns.First].ModelIndex,
				layout.GridRows[Rows.First].ModelIndex,
				layout.GridColumns[Columns.Last].ModelIndex,
				layout.GridRows[Rows.Last].ModelIndex);
		}
	}
	#endregion
}
