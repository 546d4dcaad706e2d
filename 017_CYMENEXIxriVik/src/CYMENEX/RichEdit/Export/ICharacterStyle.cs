/*
 * Declares a character style with its character properties and an optional linked paragraph style.
 */
namespace CYMENEX.RichEdit.Export {
    public interface ICharacterStyle : IStyle<ICharacterStyle> {
        IParagraphStyle LinkedStyle { get; set; }
        ICharacterProperties CharacterProperties { get; }
    }
}
