/*
 * Builds the row comparers behind a multi-key sort. A value key compares cells through an
 * `IComparer<VariantValue>`. A color key ranks rows by whether their cell matches a sample format.
 * RowDataSortComparer chains any number of these and tries them in order. The VariantValue
 * comparers set how errors and empty values rank, and ApiCellValueComparer adapts a CellValue
 * comparer to that same interface.
 */
using System.Collections.Generic;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.Spreadsheets.Model.Internal;
using CYMENEX.SyvoRia.Utils;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.SyvoRia.Model {
	#region DataSortComparer
	public class DataSortComparer : IComparer<Row> {
		readonly int columnIndex;
		readonly Worksheet sheet;
		readonly IComparer<VariantValue> comparer;
		public DataSortComparer(CellRange range, int columnIndex, IComparer<VariantValue> comparer) {
			Guard.ArgumentNotNull(range, "range");
			Guard.ArgumentNotNull(comparer, "comparer");
			this.columnIndex = columnIndex;
			this.sheet = (Worksheet)range.Worksheet;
			this.comparer = comparer;
		}
		#region Properties
		protected IComparer<VariantValue> Comparer { get { return comparer; } }
		protected Worksheet Sheet { get { return sheet; } }
		#endregion
		/// <summary>
		/// A null row and a row with no cell at the column both give a null cell. When the two
		/// cells are the same reference, which includes both being null, the result is 0 without
		/// reading values. A lone missing cell is compared as `VariantValue.Empty`.
		/// </summary>
		public int Compare(Row x, Row y) {
			ICell cellX = x == null ? null : x.Cells.TryGetCell(columnIndex);
			ICell cellY = y == null ? null : y.Cells.TryGetCell(columnIndex);
			if(cellX == cellY)
				return 0;
			VariantValue valueX = cellX != null ? cellX.Value : VariantValue.Empty;
			VariantValue valueY = cellY != null ? cellY.Value : VariantValue.Empty;
			return Compare(valueX, valueY);
		}
		int Compare(VariantValue valueX, VariantValue valueY) {
			return Comparer.Compare(valueX, valueY);
		}
	}
	#endregion
	#region ByColorSortComparerBase
	public abstract class ByColorSortComparerBase : IComparer<Row> {
		readonly int columnIndex;
		readonly DocumentModel documentModel;
		readonly DifferentialFormat format;
		/// <summary>
		/// Caches match results by row index, with -1 shared by null rows and rows that lack the
		/// cell, so each row's format is checked once. A format change after the first lookup is
		/// not seen by the same instance.
		/// </summary>
		readonly Dictionary<int, bool> comparisonResults;
		public ByColorSortComparerBase(CellRange range, int columnIndex, int differentialFormatIndex) {
			Guard.ArgumentNotNull(range, "range");
			this.columnIndex = columnIndex;
			this.documentModel = (DocumentModel)range.Worksheet.Workbook;
			// The sample format is resolved once here, and an index outside the cache fails at
			// construction.
			this.format = documentModel.Cache.DifferentialFormatCache[differentialFormatIndex];
			this.comparisonResults = new Dictionary<int, bool>();
		}
		protected DocumentModel DocumentModel { get { return documentModel; } }
		public int Compare(Row rowX, Row rowY) {
			bool equalsX = CompareWithSample(rowX);
			bool equalsY = CompareWithSample(rowY);
			return Compare(equalsX, equalsY);
		}
		protected abstract bool EqualsWithSample(ICell cell, DifferentialFormat format, DocumentModel documentModel);
		/// <summary>
		/// Rows that match the sample rank first: for matching x and non-matching y the result is
		/// -1, and two matching or two non-matching rows give 0.
		/// </summary>
		protected virtual int Compare(bool x, bool y) {
			if(x == y)
				return 0;
			return x ? -1 : 1;
		}
		bool CompareWithSample(IRow row) {
			int rowIndex = row != null ? row.RowIndex : -1;
			bool result;
			if(comparisonResults.TryGetValue(rowIndex, out result))
				return result;
			// A row with no cell at the column is looked up again under -1, so all such rows share
			// one cached result.
			ICell cell = row != null ? row.Cells.TryGetCell(columnIndex) : null;
			if(cell == null) {
				rowIndex = -1;
				if(comparisonResults.TryGetValue(rowIndex, out result))
					return result;
			}
			result = EqualsWithSample(cell, format, documentModel);
			// `Add` cannot collide, because every path reaching it missed the cache for this exact
			// key.
			comparisonResults.Add(rowIndex, result);
			return result;
		}
	}
	#endregion
	#region FontColorSortComparer
	public class FontColorSortComparer : ByColorSortComparerBase {
		public FontColorSortComparer(CellRange range, int columnIndex, int differentialFormatIndex)
			: base(range, columnIndex, differentialFormatIndex) {
		}
		protected override bool EqualsWithSample(ICell cell, DifferentialFormat format, DocumentModel documentModel) {
			return ColorFilterProvider.EqualsFontColor(cell, format, documentModel);
		}
	}
	#endregion
	#region DescendingFontColorSortComparer
	public class DescendingFontColorSortComparer : FontColorSortComparer {
		public DescendingFontColorSortComparer(CellRange range, int columnIndex, int differentialFormatIndex)
			: base(range, columnIndex, differentialFormatIndex) {
		}
		protected override int Compare(bool x, bool y) {
			// Negating moves matching rows after non-matching ones, and ties stay at 0.
			return -base.Compare(x, y);
		}
	}
	#endregion
	#region FillSortComparer
	public class FillSortComparer : ByColorSortComparerBase {
		public FillSortComparer(CellRange range, int columnIndex, int differentialFormatIndex)
			: base(range, columnIndex, differentialFormatIndex) {
		}
		protected override bool EqualsWithSample(ICell cell, DifferentialFormat format, DocumentModel documentModel) {
			return ColorFilterProvider.EqualsFill(cell, format, documentModel);
		}
	}
	#endregion
	#region DescendingFillSortComparer
	public class DescendingFillSortComparer : FillSortComparer {
		public DescendingFillSortComparer(CellRange range, int columnIndex, int differentialFormatIndex)
			: base(range, columnIndex, differentialFormatIndex) {
		}
		protected override int Compare(bool x, bool y) {
			return -base.Compare(x, y);
		}
	}
	#endregion
	#region RowDataSortComparer
	public class RowDataSortComparer : IComparer<Row> {
		/// <summary>
		/// Comparers in priority order, with the first non-zero result deciding.
		/// </summary>
		readonly IList<IComparer<Row>> comparers;
		[SuppressMessage("Microsoft.Design", "CA1006")]
		public RowDataSortComparer(IList<IComparer<Row>> comparers) {
			Guard.ArgumentNotNull(comparers, "comparers");
			this.comparers = comparers;
		}
		public int Compare(Row x, Row y) {
			for(int i = 0, count = comparers.Count; i < count; i++) {
				int result = comparers[i].Compare(x, y);
				if(result != 0)
					return result;
			}
			// Rows equal under every key are ordered by row index. For keys [A, B] where A gives 0
			// and B gives 1, the result is 1. If both give 0, rows 3 and 7 are ordered by their
			// indices.
			return DoubleComparer.Compare(x.RowIndex, y.RowIndex);
		}
	}
	#endregion
	#region SortVariantValueComparer
	public class SortVariantValueComparer : DefaultVariantValueComparer {
		public SortVariantValueComparer(SharedStringTable stringTable) : base(stringTable) { }
		/// <summary>
		/// Any two error values compare equal, so rows holding errors fall through to the next key
		/// or to row index.
		/// </summary>
		protected override int CompareErrors(ICellError x, ICellError y) {
			return 0;
		}
	}
	#endregion
	#region DescendingSortVariantValueComparer
	public class DescendingSortVariantValueComparer : SortVariantValueComparer {
		public DescendingSortVariantValueComparer(SharedStringTable stringTable) : base(stringTable) { }
		public override int Compare(VariantValue x, VariantValue y) {
			return -base.Compare(x, y);
		}
		/// <summary>
		/// Ranks values of type None as Missing before the reversed comparison.
		/// </summary>
		protected override VariantValueType GetSortType(VariantValue value) {
			VariantValueType sortType = base.GetSortType(value);
			if(sortType == VariantValueType.None)
				sortType = VariantValueType.Missing;
			return sortType;
		}
	}
	#endregion
	#region ApiCellValueComparer
	public class ApiCellValueComparer : IComparer<VariantValue> {
		readonly WorkbookDataContext dataContext;
		readonly IComparer<CellValue> comparer;
		public ApiCellValueComparer(WorkbookDataContext dataContext, IComparer<CellValue> comparer) {
			Guard.ArgumentNotNull(dataContext, "dataContext");
			Guard.ArgumentNotNull(comparer, "comparer");
			this.dataContext = dataContext;
			this.comparer = comparer;
		}
		/// <summary>
		/// Wraps both values with the workbook data context, so a comparer written for CellValue
		/// can serve wherever an `IComparer&lt;VariantValue&gt;` is expected.
		/// </summary>
		public int Compare(VariantValue x, VariantValue y) {
			CellValue valueX = new CellValue(x, dataContext);
			CellValue valueY = new CellValue(y, dataContext);
			return comparer.Compare(valueX, valueY);
		}
	}
	#endregion
}
