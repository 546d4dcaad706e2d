/*
 * Defines the sort keys a sort can be built from: one that orders by cell value and two that order
 * by whether a cell's font color or fill matches a stored differential format. Each key turns
 * itself into a row comparer through double dispatch. Its Visit passes `this` to the visitor, so
 * the compiler picks the visitor overload for the concrete key type, and that overload builds the
 * `IComparer<Row>`.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region ModelSortField
	public abstract class ModelSortField {
		#region Properties
		public int ColumnOffset { get; set; }
		/// <summary>
		/// Separates color keys (true) from value keys (false) without a type check.
		/// </summary>
		public abstract bool IsSortFieldByColor { get; }
		#endregion
		/// <summary>
		/// Each concrete subclass implements this as `visitor.Visit(range, columnIndex, this)`, so
		/// adding a key type also means adding a matching visitor overload.
		/// </summary>
		public abstract IComparer<Row> Visit(CellRange range, int columnIndex, ISortFieldVisitor visitor);
	}
	#endregion
	#region ModelVariantValueSortField
	public class ModelVariantValueSortField : ModelSortField {
		#region Properties
		/// <summary>
		/// The value ordering the visitor uses for this key.
		/// </summary>
		public IComparer<VariantValue> Comparer { get; set; }
		public override bool IsSortFieldByColor { get { return false; } }
		#endregion
		public override IComparer<Row> Visit(CellRange range, int columnIndex, ISortFieldVisitor visitor) {
			return visitor.Visit(range, columnIndex, this);
		}
	}
	#endregion
	#region ModelByColorSortField
	public abstract class ModelByColorSortField : ModelSortField {
		#region Properties
		/// <summary>
		/// Index into the document's differential format cache, naming the font color or fill that
		/// rows are matched against.
		/// </summary>
		public int DifferentialFormatIndex { get; set; }
		public bool Descending { get; set; }
		public override bool IsSortFieldByColor { get { return true; } }
		#endregion
	}
	#endregion
	#region ModelFontColorSortField
	public class ModelFontColorSortField : ModelByColorSortField {
		public override IComparer<Row> Visit(CellRange range, int columnIndex, ISortFieldVisitor visitor) {
			return visitor.Visit(range, columnIndex, this);
		}
	}
	#endregion
	#region ModelFillSortField
	public class ModelFillSortField : ModelByColorSortField {
		public override IComparer<Row> Visit(CellRange range, int columnIndex, ISortFieldVisitor visitor) {
			return visitor.Visit(range, columnIndex, this);
		}
	}
	#endregion
}
