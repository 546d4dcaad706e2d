/*
 * Declares resettable paragraph frame properties for export: position, padding, size rule, text
 * wrap, horizontal and vertical alignment and position type, width, height, anchor lock and an
 * options mask.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IParagraphFrameProperties : IResettable {
        int X { get; set; }
        int Y { get; set; }
        int HorizontalPadding { get; set; }
        int VerticalPadding { get; set; }
        ParagraphFrameHorizontalRule HorizontalRule { get; set; }
        ParagraphFrameTextWrapType TextWrapType { get; set; }
        ParagraphFrameHorizontalPositionAlignment HorizontalPositionAlignment { get; set; }
        ParagraphFrameVerticalPositionAlignment VerticalPositionAlignment { get; set; }
        ParagraphFrameHorizontalPositionType HorizontalPositionType { get; set; }
        ParagraphFrameVerticalPositionType VerticalPositionType { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        bool LockFrameAnchorToParagraph { get; set; }
        ParagraphFrameFormattingOptions.Mask Mask { get; set; }
    }
}
