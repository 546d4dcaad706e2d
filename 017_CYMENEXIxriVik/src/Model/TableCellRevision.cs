/*
 * Declares four tracked table-cell revisions: insert, delete, merge and split. Each reports its
 * revision type and a cell color taken from the document's track-changes annotation options. Merge
 * and split also store a vertical merge type that is fixed at construction and add it to equality
 * and hashing. So two merge revisions with the same base values but different merge types are
 * unequal.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	#region TableCellInsertRevision
	public class TableCellInsertRevision : TableCellRevision {
		public TableCellInsertRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.TableCellInsert; } }
		#endregion
		/// <summary>
		/// Row insert revisions derive from this class and do not override the color, so inserted
		/// rows use the inserted-cell color too.
		/// </summary>
		internal override TableCellRevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.InsertedCellColor;
		}
	}
	#endregion
	#region TableCellDeleteRevision
	public class TableCellDeleteRevision : TableCellRevision {
		public TableCellDeleteRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.TableCellDelete; } }
		#endregion
		/// <summary>
		/// Row delete revisions inherit this color in the same way.
		/// </summary>
		internal override TableCellRevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.DeletedCellColor;
		}
	}
	#endregion
	#region TableCellMergeRevision
	public class TableCellMergeRevision : TableCellRevision {
		/// <summary>
		/// Set once by the constructor and part of both equality and hashing.
		/// </summary>
		readonly CYMENEX.IxriVik.Internal.TableCellVerticalMergeRevisionType verticalMergeType;
		public TableCellMergeRevision(PieceTable pieceTable, string author, DateTime? dateTime, CYMENEX.IxriVik.Internal.TableCellVerticalMergeRevisionType verticalMergeType)
			: base(pieceTable, author, dateTime) {
			this.verticalMergeType = verticalMergeType;
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.TableCellMerge; } }
		public CYMENEX.IxriVik.Internal.TableCellVerticalMergeRevisionType VerticalMergeType { get { return verticalMergeType; } }
		#endregion
		internal override TableCellRevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.MergedCellColor;
		}
		/// <summary>
		/// Adds the merge type to the base hash, in step with Equals.
		/// </summary>
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(base.GetHashCode(), VerticalMergeType.GetHashCode());
		}
		public override bool Equals(object obj) {
			// Base equality must hold first; after that only the merge type is compared.
			if(!base.Equals(obj)) return false;
			TableCellMergeRevision other = obj as TableCellMergeRevision;
			if(other == null) return false;
            return VerticalMergeType == other.VerticalMergeType;
		}
	}
	#endregion
	#region TableCellSplitRevision
	public class TableCellSplitRevision : TableCellRevision {
		/// <summary>
		/// Stored exactly as given and compared in Equals and GetHashCode, in the same way as the
		/// merge type above.
		/// </summary>
		readonly CYMENEX.IxriVik.Internal.TableCellVerticalMergeRevisionType verticalMergeOriginalType;
		public TableCellSplitRevision(PieceTable pieceTable, string author, DateTime? dateTime, CYMENEX.IxriVik.Internal.TableCellVerticalMergeRevisionType verticalMergeOriginalType)
			: base(pieceTable, author, dateTime) {
			this.verticalMergeOriginalType = verticalMergeOriginalType;
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.TableCellSplit; } }
		public CYMENEX.IxriVik.Internal.TableCellVerticalMergeRevisionType VerticalMergeOriginalType { get { return verticalMergeOriginalType; } }
		#endregion
		internal override TableCellRevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.SplitCellColor;
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(base.GetHashCode(), VerticalMergeOriginalType.GetHashCode());
		}
		public override bool Equals(object obj) {
			if(!base.Equals(obj)) return false;
			TableCellSplitRevision other = obj as TableCellSplitRevision;
			if(other == null) return false;
			return VerticalMergeOriginalType == other.VerticalMergeOriginalType;
		}
	}
	#endregion
}
