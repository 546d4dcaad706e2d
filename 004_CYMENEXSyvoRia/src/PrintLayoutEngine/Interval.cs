/*
 * Immutable value types that mark out spans of page grid positions and of model rows or columns.
 * The Repeated* structs pair a column span with a row span. PageGridInterval treats itself as
 * empty when its width is zero. PageModelInterval uses -1 in both bounds as its empty marker.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public struct PageGridInterval {
		static readonly PageGridInterval empty = new PageGridInterval(0, 0, 0, 0);
		readonly int firstGridIndex;
		readonly int lastGridIndex;
		readonly int width;
		readonly int pageGridIndex;
		public static PageGridInterval Empty { get { return empty; } }
		public PageGridInterval(int firstGridIndex, int lastGridIndex, int width, int pageGridIndex) {
			this.firstGridIndex = firstGridIndex;
			this.lastGridIndex = lastGridIndex;
			this.width = width;
			this.pageGridIndex = pageGridIndex;
		}
		public int FirstGridIndex { get { return firstGridIndex; } }
		public int LastGridIndex { get { return lastGridIndex; } }
		public int Width { get { return width; } }
		public int PageGridIndex { get { return pageGridIndex; } }
		/// <summary>
		/// Only the width decides emptiness, so an interval with nonzero indices and zero width
		/// still counts as empty.
		/// </summary>
		public bool IsEmpty { get { return width == 0; } }
	}
	public struct RepeatedAreaPageGridInterval {
		static readonly RepeatedAreaPageGridInterval empty = new RepeatedAreaPageGridInterval(PageGridInterval.Empty, PageGridInterval.Empty);
		readonly PageGridInterval column;
		readonly PageGridInterval row;
		public static RepeatedAreaPageGridInterval Empty { get { return empty; } }
		public RepeatedAreaPageGridInterval(PageGridInterval column, PageGridInterval row) {
			this.column = column;
			this.row = row;
		}
		public PageGridInterval Column { get { return column; } }
		public PageGridInterval Row { get { return row; } }
		/// <summary>
		/// Empty only when both the column and the row interval are empty; one non-empty side is
		/// enough to make the pair non-empty.
		/// </summary>
		public bool IsEmpty { get { return column.IsEmpty && row.IsEmpty; } }
	}

	public struct PageModelInterval {
		/// <summary>
		/// Sentinel stored in both bounds of Empty; valid model indices are expected to be
		/// non-negative.
		/// </summary>
		const int emptyValue = -1;
		static readonly PageModelInterval empty = new PageModelInterval(emptyValue, emptyValue);
		readonly int firstModelIndex;
		readonly int lastModelIndex;
		public static PageModelInterval Empty { get { return empty; } }
		public PageModelInterval(int firstModelIndex, int lastModelIndex) {
			this.firstModelIndex = firstModelIndex;
			this.lastModelIndex = lastModelIndex;
		}
		public int FirstModelIndex { get { return firstModelIndex; } }
		public int LastModelIndex { get { return lastModelIndex; } }
		/// <summary>
		/// Both bounds must equal -1, so an interval with only one bound at -1 is not empty.
		/// </summary>
		public bool IsEmpty { get { return firstModelIndex == emptyValue && lastModelIndex == emptyValue; } }
		public bool ContainsModelIndex(int modelIndex) {
			// Inclusive at both ends: 3..5 contains 3, 4 and 5. On Empty (-1, -1) this is true
			// only for -1.
			return modelIndex >= firstModelIndex && modelIndex <= lastModelIndex;
		}
	}
	public struct RepeatedAreaPageModelInterval {
		static readonly RepeatedAreaPageModelInterval empty = new RepeatedAreaPageModelInterval(PageModelInterval.Empty, PageModelInterval.Empty);
		readonly PageModelInterval column;
		readonly PageModelInterval row;
		public static RepeatedAreaPageModelInterval Empty { get { return empty; } }
		public RepeatedAreaPageModelInterval(PageModelInterval column, PageModelInterval row) {
			this.column = column;
			this.row = row;
		}
		public PageModelInterval Column { get { return column; } }
		public PageModelInterval Row { get { return row; } }
		public bool IsEmpty { get { return column.IsEmpty && row.IsEmpty; } }
	}
}
