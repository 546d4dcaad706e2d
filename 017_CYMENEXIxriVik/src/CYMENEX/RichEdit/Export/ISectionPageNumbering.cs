/*
 * Declares resettable page numbering for a section: chapter style and separator, continuation,
 * first number and format.
 */
using CYMENEX.Office.NumberConverters;
namespace CYMENEX.RichEdit.Export {

    public interface ISectionPageNumbering : IResettable {
        int ChapterHeaderStyle { get; set; }
        char ChapterSeparator { get; set; }
        bool ContinueNumbering { get; set; }
        int FirstPageNumber { get; set; }
        NumberingFormat NumberingFormat { get; set; }
    }
}
