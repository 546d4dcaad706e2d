/*
 * Declares resettable general section settings: first-page difference, paper sources for the first
 * and other pages, form-field-only editing, start type, text direction, vertical alignment and
 * right-to-left.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.RichEdit.Export {

    public interface ISectionGeneralSettings : IResettable {
        bool DifferentFirstPage { get; set; }
        int FirstPagePaperSource { get; set; }
        bool OnlyAllowEditingOfFormFields { get; set; }
        int OtherPagePaperSource { get; set; }
        SectionStartType StartType { get; set; }
        TextDirection TextDirection { get; set; }
        VerticalAlignment VerticalTextAlignment { get; set; }
        bool RightToLeft { get; set; }
    }
}
