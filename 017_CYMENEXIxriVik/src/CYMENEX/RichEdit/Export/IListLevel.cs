/*
 * Declares one list level as paragraph, character and numbering properties, each marked UseCopier,
 * plus a settable paragraph style.
 */
using CYMENEX.RichEdit.Export.Infrastructure;

namespace CYMENEX.RichEdit.Export {
    public interface IListLevel {
        [UseCopier]
        IParagraphProperties ParagraphProperties { get; }
        [UseCopier]
        ICharacterProperties CharacterProperties { get; }
        [UseCopier]
        IListLevelProperties ListLevelProperties { get; }

        IParagraphStyle ParagraphStyle { get; set; }
    }
}
