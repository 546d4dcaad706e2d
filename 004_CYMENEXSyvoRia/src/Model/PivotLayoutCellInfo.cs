/*
 * Describes one pivot layout cell as a set of flags, such as indent, collapse button or filter
 * button, plus optional field and item indices. The static factories choose the subclass: an
 * indent alone gets the base class with no indices, a page filter or a single-field label filter
 * gets one field index, a multi-field label filter keeps a list, and collapse buttons add an item
 * index. The flag properties test bits of the stored type. The index properties return -1 or null
 * unless a subclass supplies them.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class PivotLayoutCellInfo {
		public static PivotLayoutCellInfo CreateIndentInfo() {
			return new PivotLayoutCellInfo(PivotLayoutCellInfoType.Indent);
		}
		public static PivotLayoutCellInfo CreateCollapseButtonInfo(int fieldIndex, int itemIndex) {
			// The Indent flag is set too, so Indent is true for collapse-button cells as well.
			return new PivotLayoutItemInfo(PivotLayoutCellInfoType.Indent | PivotLayoutCellInfoType.CollapseButton, fieldIndex, itemIndex);
		}
		public static PivotLayoutCellInfo CreateFirstCollapseButtonInfo(int fieldIndex, int itemIndex) {
			// Same as a collapse button, with the FirstCollapseButton bit added.
			return new PivotLayoutItemInfo(PivotLayoutCellInfoType.Indent | PivotLayoutCellInfoType.CollapseButton | PivotLayoutCellInfoType.FirstCollapseButton, fieldIndex, itemIndex);
		}
		public static PivotLayoutCellInfo CreateLabelsFilterButtonInfo(int fieldIndex, bool rowFieldsFilter) {
			PivotLayoutCellInfoType type = PivotLayoutCellInfoType.LabelFilterButton;
			if(rowFieldsFilter)
				type |= PivotLayoutCellInfoType.RowFieldsFilter;
			return new PivotLayoutFieldInfo(type, fieldIndex);
		}
		/// <summary>
		/// The caller's list reference is stored as is, so later changes to that list show through
		/// FieldIndices.
		/// </summary>
		public static PivotLayoutCellInfo CreateLabelsFilterButtonInfo(List<int> fieldIndices, bool rowFieldsFilter) {
			PivotLayoutCellInfoType type = PivotLayoutCellInfoType.LabelFilterButton;
			if(rowFieldsFilter)
				type |= PivotLayoutCellInfoType.RowFieldsFilter;
			return new PivotLayoutFieldsInfo(type, fieldIndices);
		}
		public static PivotLayoutCellInfo CreatePageFilterButtonInfo(int fieldIndex) {
			return new PivotLayoutFieldInfo(PivotLayoutCellInfoType.PageFilterButton, fieldIndex);
		}
		readonly PivotLayoutCellInfoType type;
		protected PivotLayoutCellInfo(PivotLayoutCellInfoType type) {
			this.type = type;
		}
		public bool Indent { get { return (type & PivotLayoutCellInfoType.Indent) > 0; } }
		/// <summary>
		/// True if either filter bit is set.
		/// </summary>
		public bool FilterButton { get { return (type & (PivotLayoutCellInfoType.LabelFilterButton | PivotLayoutCellInfoType.PageFilterButton)) > 0; } }
		public bool CollapseButton { get { return (type & PivotLayoutCellInfoType.CollapseButton) > 0; } }
		public bool LabelFilterButton { get { return (type & PivotLayoutCellInfoType.LabelFilterButton) > 0; } }
		public bool PageFilterButton { get { return (type & PivotLayoutCellInfoType.PageFilterButton) > 0; } }
		public bool RowFieldsFilter { get { return (type & PivotLayoutCellInfoType.RowFieldsFilter) > 0; } }
		public bool FirstCollapseButton { get { return (type & PivotLayoutCellInfoType.FirstCollapseButton) > 0; } }
		/// <summary>
		/// These defaults stand for "no index" on kinds that carry none.
		/// </summary>
		public virtual List<int> FieldIndices { get { return null; } }
		public virtual int FieldIndex { get { return -1; } }
		public virtual int ItemIndex { get { return -1; } }
	}
	public class PivotLayoutFieldInfo : PivotLayoutCellInfo {
		public PivotLayoutFieldInfo(PivotLayoutCellInfoType type, int fieldIndex) : base(type) {
			FieldIndex = fieldIndex;
		}
		public override int FieldIndex { get; }
	}
	public class PivotLayoutFieldsInfo : PivotLayoutCellInfo {
		public PivotLayoutFieldsInfo(PivotLayoutCellInfoType type, List<int> fieldIndices) : base(type) {
			FieldIndices = fieldIndices;
		}
		public override List<int> FieldIndices { get; }
		/// <summary>
		/// Returns the first listed field; an empty list makes the indexer throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public override int FieldIndex { get { return FieldIndices[0]; } }
	}
	public class PivotLayoutItemInfo : PivotLayoutFieldInfo {
		public PivotLayoutItemInfo(PivotLayoutCellInfoType type, int fieldIndex, int itemIndex) : base(type, fieldIndex) {
			ItemIndex = itemIndex;
		}
		public override int ItemIndex { get; }
	}
}
