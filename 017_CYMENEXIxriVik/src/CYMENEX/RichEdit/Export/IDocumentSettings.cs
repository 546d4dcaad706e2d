/*
 * Declares resettable document-wide settings: default tab width, odd/even pages, background shape
 * display, hyphenation, page back color index and personal-info removal.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IDocumentSettings : IResettable {
        int DefaultTabWidth { get; set; }
        bool DifferentOddAndEvenPages { get; set; }
        bool DisplayBackgroundShape { get; set; }
        bool HyphenateDocument { get; set; }
        int PageBackColorIndex { get; set; }
        bool RemovePersonalInformation { get; set; }
    }
}
