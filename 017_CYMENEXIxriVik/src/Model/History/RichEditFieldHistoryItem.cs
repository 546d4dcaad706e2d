/*
 * Base for field history items that move child fields under a field and later back. It saves the
 * child indices, so that the removal step affects only the children that the first step covered.
 */
namespace CYMENEX.IxriVik.Model.History {
	#region RichEditFieldHistoryItem
	public abstract class RichEditFieldHistoryItem : RichEditHistoryItem {
		int[] childFieldIndices;
		protected RichEditFieldHistoryItem(PieceTable pieceTable) : base(pieceTable) {
		}
		public int[] ChildFieldIndices { get { return childFieldIndices; } }
		protected internal void SetAsParentForAllChildren(Field field) {
			FieldCollection fields = PieceTable.Fields;
			// Stored even when empty, so that a later removal sees an empty array rather than
			// null.
			childFieldIndices = PieceTable.GetChildFieldIndexes(field);
			if (childFieldIndices.Length == 0)
				return;
			foreach (int childFieldIndex in childFieldIndices)
				if (fields[childFieldIndex].Parent == field.Parent)
					fields[childFieldIndex].Parent = field;
		}
		protected internal void RemoveParentFromAllChildren(Field removedField) {
			// Null means SetAsParentForAllChildren never ran, so there are no saved children to
			// restore.
			if (childFieldIndices == null)
				return;
			FieldCollection fields = PieceTable.Fields;
			foreach (int childFieldIndex in childFieldIndices)
				if (fields[childFieldIndex].Parent == removedField)
					fields[childFieldIndex].Parent = removedField.Parent;
		}
	}
	#endregion
}
