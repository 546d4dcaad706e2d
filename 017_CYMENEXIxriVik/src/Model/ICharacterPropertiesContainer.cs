/*
 * Declares a character properties holder: its piece table, a factory for an index-changed history
 * item, and a change notification hook.
 */
namespace CYMENEX.IxriVik.Model
{
    #region ICharacterPropertiesContainer
    public interface ICharacterPropertiesContainer
    {
        PieceTable PieceTable { get; }
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateCharacterPropertiesChangedHistoryItem(CharacterProperties properties);
        void OnCharacterPropertiesChanged();
    }
    #endregion

}
