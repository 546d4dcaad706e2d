#region Using Directives

using System;

#endregion


namespace CYMENEX.IxriVik.Export.Doc {
	#region TextCodes
	//------------------------------------------------------------------------------
	// Byte definitions from microsoft word 98.pdf
	//------------------------------------------------------------------------------
	public static class TextCodes {
		//Character position is an element of FSPA (floating shape, text box, drawing) structure.
		public readonly static char InlineObject = (char)0x0001;

		//Character position specifies the location of an automatically numbered footnote
		public readonly static char AutoNumberedFootNoteReference = (char)0x0002;

		//Character position specifies a footnote separator.
		public readonly static char FootNoteSeparatorCharacter = (char)0x0003;

		//Character position specifies a footnote continuation character
		public readonly static char FootNoteContinuationCharacter = (char)0x0004;

		//Character position specifies the location of an annotation reference mark.
		public readonly static char AnnotationReference = (char)0x0005; 
  
		//Character position is a table cell mark. There must be a properly constructed PAP preceding this
		//character in order for the table cell mark to be valid.
		public readonly static char TableUnitMark = (char)0x0007; 
		//Character position is a floating or inline object anchor.
		public readonly static char FloatingObjectAnchor = (char)0x0008; 

		/// <summary>
		/// Character position is a section mark. A column break, if present, comes right before it,
		/// so code that treats this mark as the end of a structure must skip that break first.
		/// </summary>
		public readonly static char SectionMark = (char)0x000C;

		//Character position is the end of a paragraph. Paragraph properties are determined by the
		//PAPX that comes before this CP.
		public readonly static char ParagraphMark = (char)0x0D; 

		//<0E> Character position is a column break; that is, this is the character that was entered to cause
		//the preceding text to end up in a new column. This character always immediately precedes a
		//section mark or paragraph mark. If your program treats the preceding section or paragraph
		//mark as the end of a structure, for example, as the end of a row, then the column break must be
		//skipped over and the section or paragraph mark recognized as the end.
		public readonly static char ColumnBreak = (char)0x0E;
		
		//Character position corresponds to a field, see specification of Fld structure later in this document. An
		//FLD may be in the main document text stream, in which case the CP is a document CP. Or, it
		//may be in one of the other sub-document text streams (footnote, annotation, header,etc.) in
		//which case it is a sub-document CP. Of each pair of FLDs, one is the beginning of a field
		//(fcMin is set), and the other is the end of the field (fcMin and fcLim are both pointing to the same
		//character).
		public readonly static char FieldBegin = (char)0x0013; 

		//Character position is pointed to by either the beginning or end FLD of a field (see comments on
		//FLD structure later in document).
		public readonly static char FieldSeparator = (char)0x0014;

		/// <summary>
		/// Character position is the end of a field. It closes the most recent FieldBegin that is
		/// still open, so begin and end marks nest like brackets, and a FieldSeparator, when
		/// present, lies between them.
		/// </summary>
		public readonly static char FieldEnd = (char)0x0015;	
	  
		//The mark used to insert a special symbol into the document. Character should be ignored for
		//text conversion.
		public readonly static char SpecialSymbol = '(';

        //The symbol used to insert a printable nonbreaking hyphen into the document.
        public readonly static char NonBreakingHyphen = (char)0x001E;

        //The symbol used to insert a printable breaking hyphen into the document.
        public readonly static char OptionalHyphen = (char)0x001F;

	}
	#endregion

}
