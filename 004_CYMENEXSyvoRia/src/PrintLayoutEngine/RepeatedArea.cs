/*
 * Describes the repeated area of a page as up to three pages taken from a page set.
 * RepeatedAreaBuilderFactory hands out one builder per RepeatedAreaType. The caller sets that
 * builder's Info to the matching info struct, then Create reads the indices from Info and places
 * the pages as Top, Left or Corner. RepeatedArea takes its Width and Height from the grids of the
 * Left and Top pages.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using CYMENEX.Utils;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Utils;
	using CYMENEX.SyvoRia.XtraExport;

	public static class RepeatedAreaBuilderFactory {
		/// <summary>
		/// The builders are created once under LazyDictionary's lock on the first GetBuilder. Every
		/// caller gets the same instance, so the Info it holds is shared state.
		/// </summary>
		static readonly LazyDictionary<RepeatedAreaType, IRepeatedAreaBuilder> builders = new LazyDictionary<RepeatedAreaType, IRepeatedAreaBuilder>(CreateTableBuilders);
		static Dictionary<RepeatedAreaType, IRepeatedAreaBuilder> CreateTableBuilders() {
			return new Dictionary<RepeatedAreaType, IRepeatedAreaBuilder> {
				{ RepeatedAreaType.Row, new RowRepeatedAreaBuilder() },
				{ RepeatedAreaType.Column, new ColumnRepeatedAreaBuilder() },
				{ RepeatedAreaType.ColumnAndRow, new ColumnAndRowRepeatedAreaBuilder() }
			};
		}
		public static IRepeatedAreaBuilder GetBuilder(RepeatedAreaType type) {
			// A type missing from the dictionary makes the indexer throw KeyNotFoundException.
			return builders.Value[type];
		}
	}

	public abstract class RepeatedAreaBuilderBase<TRepeatedAreaInfo> : IRepeatedAreaBuilder {
		/// <summary>
		/// Create reads Info, so Info must be set first. An unset Info is the default struct, whose
		/// indices are 0.
		/// </summary>
		public abstract RepeatedArea Create(IPageSet collection);
		public TRepeatedAreaInfo Info { get; set; }
	}

	public class RowRepeatedAreaBuilder : RepeatedAreaBuilderBase<RowRepeatedAreaInfo> {
		public override RepeatedArea Create(IPageSet collection) {
			var area = new RepeatedArea();
			// Info.Index is the position of the repeated page within the page set passed in.
			area.Top = collection[Info.Index];
			return area;
		}
	}
	public class ColumnRepeatedAreaBuilder : RepeatedAreaBuilderBase<ColumnRepeatedAreaInfo> {
		public override RepeatedArea Create(IPageSet collection) {
			var area = new RepeatedArea();
			area.Left = collection[Info.Index];
			return area;
		}
	}
	public class ColumnAndRowRepeatedAreaBuilder : RepeatedAreaBuilderBase<ColumnAndRowRepeatedAreaInfo> {
		public override RepeatedArea Create(IPageSet collection) {
			var area = new RepeatedArea();
			// Three independent positions in the same page set fill the three slots.
			area.Corner = collection[Info.CornerIndex];
			area.Left = collection[Info.ColumnIndex];
			area.Top = collection[Info.RowIndex];
			return area;
		}
	}

	[DebuggerDisplay("RowIndex: {Index}")]
	public struct RowRepeatedAreaInfo : IRepeatedAreaInfo {
		readonly int index;
		/// <summary>
		/// A negative index is rejected here. The parameterless default of the struct skips this
		/// check and gives 0.
		/// </summary>
		public RowRepeatedAreaInfo(int index) {
			Guard.ArgumentNonNegative(index, "index");
			this.index = index;
		}
		public int Index { get { return index; } }
		public RepeatedAreaType Type { get { return RepeatedAreaType.Row; } }
	}
	[DebuggerDisplay("ColumnIndex: {Index}")]
	public struct ColumnRepeatedAreaInfo : IRepeatedAreaInfo {
		readonly int index;
		public ColumnRepeatedAreaInfo(int index) {
			Guard.ArgumentNonNegative(index, "index");
			this.index = index;
		}
		public int Index { get { return index; } }
		public RepeatedAreaType Type { get { return RepeatedAreaType.Column; } }
	}
	[DebuggerDisplay("CornerCornerIndex: {CornerIndex}, ColumnIndex: {ColumnIndex}, RowIndex: {RowIndex}")]
	public struct ColumnAndRowRepeatedAreaInfo : IRepeatedAreaInfo {
		readonly int cornerIndex;
		readonly int columnIndex;
		readonly int rowIndex;
		public ColumnAndRowRepeatedAreaInfo(int cornerIndex, int columnIndex, int rowIndex) {
			Guard.ArgumentNonNegative(cornerIndex, "cornerIndex");
			Guard.ArgumentNonNegative(columnIndex, "columnIndex");
			Guard.ArgumentNonNegative(rowIndex, "rowIndex");
			this.cornerIndex = cornerIndex;
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
		}
		public int CornerIndex { get { return cornerIndex; } }
		public int ColumnIndex { get { return columnIndex; } }
		public int RowIndex { get { return rowIndex; } }
		public RepeatedAreaType Type { get { return RepeatedAreaType.ColumnAndRow; } }
	}

	public class RepeatedArea {
		public Page Corner { get; set; }
		public Page Left { get; set; }
		public Page Top { get; set; }
		/// <summary>
		/// Extent of the Left page's grid columns, or 0 when no Left page is set; Height does the
		/// same with Top and rows.
		/// </summary>
		public int Width { get { return Left != null ? Left.GridColumns.Extent : 0; } }
		public int Height { get { return Top != null ? Top.GridRows.Extent : 0; } }
	}
}
