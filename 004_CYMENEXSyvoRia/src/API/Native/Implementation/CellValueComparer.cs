/*
 * Builds the ascending and descending cell-value comparers for a document model. Each one wraps a
 * variant-value comparer created over the document's shared string table. NativeCellValueComparer
 * adapts that comparer to public CellValue objects by comparing their underlying model variant
 * values.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	public class CellValueComparers : IComparers {
		[SuppressMessage("Microsoft.Performance", "CA1823")]
		readonly DocumentModel documentModel;
		readonly IComparer<CellValue> ascending;
		readonly IComparer<CellValue> descending;
		#region Init
		public CellValueComparers(DocumentModel documentModel) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			// Both comparers read the same shared string table, so a value that refers to a shared
			// string is compared with the table of the document it came from.
			this.ascending = new NativeCellValueComparer(new SortVariantValueComparer(documentModel.SharedStringTable));
			this.descending = new NativeCellValueComparer(new DescendingSortVariantValueComparer(documentModel.SharedStringTable));
		}
		#endregion
		public IComparer<CellValue> Ascending { get { return ascending; } }
		public IComparer<CellValue> Descending { get { return descending; } }
	}
	class NativeCellValueComparer : IComparer<CellValue> {
		readonly IComparer<VariantValue> comparer;
		public NativeCellValueComparer(IComparer<VariantValue> comparer) {
			Guard.ArgumentNotNull(comparer, "comparer");
			this.comparer = comparer;
		}
		/// <summary>
		/// The result comes entirely from the wrapped comparer, so ascending or descending order
		/// depends only on which comparer was injected.
		/// </summary>
		public int Compare(CellValue x, CellValue y) {
			return comparer.Compare(x.ModelVariantValue, y.ModelVariantValue);
		}
	}
}
