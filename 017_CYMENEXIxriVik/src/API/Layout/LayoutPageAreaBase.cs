/*
 * Base for page-area layout elements. It provides lazily built columns and a document range merged
 * from columns, frames and floating tables. Frames and floating objects are taken from the parent
 * page and kept when their piece table is the same object that the derived GetPieceTable returns.
 * Floating tables are kept according to the derived IsOwnFloatingTable.
 */
namespace CYMENEX.IxriVik.API.Layout {
	#region Using Directives
	using System;
	using Model;
    using CYMENEX.IxriVik.API.Native;
	using CYMENEX.IxriVik.API.Layout;
	using Office;
	#endregion
	#region LayoutPageAreaBase (abstract class)
    public abstract class LayoutPageAreaBase : RangedLayoutElementBase, IPieceTableContainer {
		#region Fields
		private readonly Lazy<LayoutColumnCollection> columns;
		#endregion
		protected LayoutPageAreaBase(CYMENEX.IxriVik.Layout.PageArea pageArea, LayoutPage parent)
			: base(parent) {
			this.modelPageArea = pageArea;
			// The lambda defers the virtual ModelColumns call until Columns is first read, which
			// is after the derived constructor has run.
			this.columns = new Lazy<LayoutColumnCollection>(() => new LayoutColumnCollection(ModelColumns, this));
		}
		/// <summary>
		/// The constructor takes a LayoutPage as parent, and this cast assumes that base.Parent is
		/// that page.
		/// </summary>
		protected LayoutPage Parent { get { return (LayoutPage)base.Parent; } }
		protected CYMENEX.IxriVik.Layout.PageArea ModelPageArea { get { return modelPageArea; } }
		protected abstract CYMENEX.IxriVik.Layout.ColumnCollection ModelColumns { get; }
		#region IPieceTableContainer Members
		PieceTable IPieceTableContainer.PieceTable { get { return GetPieceTable(); } }
		#endregion
		protected abstract PieceTable GetPieceTable();
		public LayoutColumnCollection Columns { get { return columns.Value; } }
		internal override FixedRange CreateRange()
		{
			FixedRange columnsRange = GetColumnsRange();
			FixedRange framesRange = GetFramesRange();
			FixedRange floatingTablesRange = GetFloatingTablesRange();
			// Any of the three parts may be null. MergeRanges skips nulls, so the result is null
			// only when all three are null.
			return MergeRanges(MergeRanges(columnsRange, framesRange), floatingTablesRange);
		}
		/// <summary>
		/// Returns the smallest span that covers both ranges, including any gap between them. For
		/// example, (10, 5) and (30, 4) give start 10 and ends 15 and 34, so the result is (10,
		/// 24).
		/// </summary>
		FixedRange MergeRanges(FixedRange firstRange, FixedRange secondRange) {
			if (firstRange == null)
				return secondRange;
			if (secondRange == null)
				return firstRange;
			int start = Math.Min(firstRange.Start, secondRange.Start);
			int endFirstRange = firstRange.Start + firstRange.Length;
			int endSecondRange = secondRange.Start + secondRange.Length;
			int end = Math.Max(endFirstRange, endSecondRange);
			return new FixedRange(start, end - start);
		}
		private FixedRange GetColumnsRange()
		{
			// With no columns the range is null. Otherwise it runs from the first column's start
			// to the end of the last column.
			if (Columns.Count == 0)
				return null;
			int start = Columns.First.Range.Start;
			FixedRange last = Columns.Last.Range;
			int end = last.Start + last.Length;
			return new FixedRange(start, end - start);
		}
		FixedRange GetFloatingTablesRange() {
			LayoutFloatingTableCollection floatingTables = GetFloatingTablesCore();
			if (floatingTables.Count == 0)
				return null;
			// Seeding with the extremes lets the first table replace both values. For example,
			// ranges (40, 10) and (20, 5) give start 20 and end 50, so the result is (20, 30).
			int start = int.MaxValue;
			int end = int.MinValue;
			for (int i = 0; i < floatingTables.Count; i++) {
				FixedRange range = floatingTables[i].Range;
				if (range.Start < start)
					start = range.Start;
				int rangeEnd = range.Start + range.Length;
				if (rangeEnd > end)
					end = rangeEnd;
			}
			return new FixedRange(start, end - start);
		}
		private LayoutFloatingTableCollection GetFloatingTablesCore() {
			PieceTable currentPieceTable = GetPieceTable();
			LayoutFloatingTableCollection own = new LayoutFloatingTableCollection();
			foreach (LayoutFloatingTable floatingTable in Parent.FloatingTables) {
				if (IsOwnFloatingTable(floatingTable))
					own.Add(floatingTable);
			}
			return own;
		}
		protected abstract bool IsOwnFloatingTable(LayoutFloatingTable floatingTable);
		private FixedRange GetFramesRange() {
			LayoutFrameCollection frames = GetFramesCore();
			// A null or empty collection gives null, which MergeRanges treats as adding nothing.
			if ((frames == null) || (frames.Count == 0))
				return null;
			int start = int.MaxValue;
			int end = int.MinValue;
			for (int i = 0; i < frames.Count; i++) {
				FixedRange range = frames[i].Range;
				if (range.Start < start)
					start = range.Start;
				int rangeEnd = range.Start + range.Length;
				if (rangeEnd > end)
					end = rangeEnd;
			}
			return new FixedRange(start, end - start);
		}
		protected LayoutFrameCollection GetFramesCore() {
			PieceTable currentPieceTable = GetPieceTable();
			LayoutFrameCollection own = new LayoutFrameCollection();
			foreach (LayoutFrame frame in Parent.Frames) {
				// The comparison is by reference, so only frames from this exact piece table
				// count.
				if (object.ReferenceEquals(frame.ModelBox.PieceTable, currentPieceTable))
					own.Add(frame);
			}
			return own;
		}
		/// <summary>
		/// Applies the same piece-table filter as the frames to whichever page collection the
		/// caller passes.
		/// </summary>
		protected LayoutFloatingObjectCollection GetFloatingObjectsCore(LayoutFloatingObjectCollection pageFloatingObjects) {
			PieceTable currentPieceTable = GetPieceTable();
			LayoutFloatingObjectCollection own = new LayoutFloatingObjectCollection();
			for (int i = 0; i < pageFloatingObjects.Count; i++) {
				LayoutFloatingObject floatingObject = pageFloatingObjects[i];
				if (object.ReferenceEquals(floatingObject.ModelFloatingObject.PieceTable, currentPieceTable))
					own.Add(floatingObject);
			}
			return own;
		}
		#region Fields
		readonly CYMENEX.IxriVik.Layout.PageArea modelPageArea;
		#endregion
	}
	#endregion
}
