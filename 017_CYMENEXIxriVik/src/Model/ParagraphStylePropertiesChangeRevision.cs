/*
 * Records a tracked change to paragraph style formatting. The revision also owns a
 * CharacterProperties set that is created with the revision as its container, and it answers that
 * set's container hooks.
 */
using System;
namespace CYMENEX.IxriVik.Model
{
    #region ParagraphStylePropertiesChangeRevision
    public class ParagraphStylePropertiesChangeRevision : ParagraphPropertiesChangeRevisionBase, ICharacterPropertiesContainer {
        readonly CharacterProperties characterProperties;
        public ParagraphStylePropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
            : base(pieceTable, author, dateTime) {
            // Passing this makes the revision the ICharacterPropertiesContainer that the new
            // CharacterProperties works against.
            this.characterProperties = new CharacterProperties(this);
        }
        #region Properties
        public override RevisionType Type { get { return RevisionType.ParagraphStylePropertiesChange; } }
        public CharacterProperties CharacterProperties { get { return characterProperties; } }
        #endregion
        public bool AreFormatEquals(ParagraphStyle paragraphStyle) {
            return false;
        }
        #region ICharacterPropertiesContainer Members
        /// <summary>
        /// Builds an index-change history item bound to this revision's piece table and to its own
        /// CharacterProperties.
        /// </summary>
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ICharacterPropertiesContainer.CreateCharacterPropertiesChangedHistoryItem(CharacterProperties properties) {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, CharacterProperties);
        }
        /// <summary>
        /// A change notification needs no follow-up work in this revision, so the body is empty.
        /// </summary>
        void ICharacterPropertiesContainer.OnCharacterPropertiesChanged() {
        }
        #endregion
    }
    #endregion
}
