/*
 * Declares three Doc import enums: Doc object kinds, paragraph text wrap types, and document view
 * kinds.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    #region DocObjectType
    /// <summary>
    /// Values are implicit by position, from DrawingObject at 0 to InlineOleObject at 27, so
    /// inserting a member mid-list renumbers every later member.
    /// </summary>
    public enum DocObjectType {
        DrawingObject, 
        InlineImage, 
        HorizontalLineObject, 
        ImageCollection, 
        AutoNumberedFootnoteReference, 
        NoteNumber, 
        AnnotationReference, 
        AutoNumberedEndnoteReference, 
        FieldBegin, 
        FieldSeparator, 
        FieldEnd, 
        HyperlinkFieldData, 
        FormFieldData, 
        TextRun, 
        TableCell, 
        TableRow, 
        Paragraph, 
        Section,
        ExpectedFieldBegin,
        ExpectedFieldSeparator,
        ExpectedFieldEnd,
        UnsupportedObject,
        NoteSeparator,
        NoteContinuationSeparator,
        NonBreakingHyphen,
        OptionalHyphen,
        OleObject,
        InlineOleObject
    }

    /// <summary>
    /// Explicit values 0 through 5 keep each wrap type's number fixed even if members are
    /// reordered.
    /// </summary>
    public enum DocParagraphTextWrapType {
        Auto = 0, 
        NotBeside = 1, 
        Around = 2, 
        None = 3, 
        Tight = 4, 
        Through = 5
    }

    /// <summary>
    /// Explicit values 0 to 2 fix each view kind's number.
    /// </summary>
    public enum DocumentViewKind {
        NormalView = 0, 
        OutlineView = 1, 
        PageView = 2
    }
    #endregion
}
