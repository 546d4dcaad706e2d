/*
 * Declares a paragraph style with paragraph, frame and character properties, an auto-update flag,
 * and next and linked styles. Its numbering state is read-only and changes only through the two
 * methods.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IParagraphStyle : IStyle<IParagraphStyle> {
        IParagraphProperties ParagraphProperties { get; }
        IParagraphFrameProperties ParagraphFrameProperties { get; }
        ICharacterProperties CharacterProperties { get; }

        bool AutoUpdate { get; set; }
        IParagraphStyle NextParagraphStyle { get; set; }
        ICharacterStyle LinkedStyle { get; set; }

        NumberingListIndex NumberingListId { get; }
        int ListLevelIndex { get; }
        /// <summary>
        /// Binds the style to a numbering list at a given level index. NumberingListId and
        /// ListLevelIndex are read-only, so these methods are the only way this interface changes
        /// them.
        /// </summary>
        void AssignNumberingList(INumberingList numberingList, int listLevelIndex);
        void DisableNumbering();
    }
}
