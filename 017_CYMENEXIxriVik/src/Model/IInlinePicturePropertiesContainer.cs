/*
 * Declares an inline picture properties holder: its piece table, a factory for an index-changed
 * history item, and a change hook.
 */
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model {
	#region IInlinePicturePropertiesContainer
	public interface IInlinePicturePropertiesContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateInlinePicturePropertiesChangedHistoryItem();
		void OnInlineCharacterPropertiesChanged();
	}
	#endregion
}
