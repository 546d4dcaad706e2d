/*
 * Revision-building destinations for the child "content" element of a WordML annotation, with one
 * class for each kind of tracked formatting: runs, paragraph-mark runs, paragraphs, sections, and
 * paragraph and character styles. Each is created by the matching annotation destination's
 * CreateContentDestination, which passes itself in. By then the annotation has read the author and
 * creation date from its own attributes. Each class here copies those two values into the revision
 * it builds and does not read them from the content element.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Import.WordML {
	/// <summary>
	/// Paragraph destination used inside an annotation's content; both overrides have empty bodies,
	/// so nothing is reset and no close-time work runs at this level.
	/// </summary>
	public class AnnotationParagraphContent : ParagraphDestination {
		public AnnotationParagraphContent(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected override void ResetPositionFormatting(WordProcessingMLBaseImporter importer) {
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
		}
	}
	public class AnnotationRunPropertiesContent : RunPropertiesChangeDestination {
		/// <summary>
		/// The annotation that owns this content; it is the only source of the revision's author
		/// and date.
		/// </summary>
		readonly AnnotationRunProperties annotationRunProperties;
		public AnnotationRunPropertiesContent(WordProcessingMLBaseImporter importer, AnnotationRunProperties annotationRunProperties) : base(importer) {
			this.annotationRunProperties = annotationRunProperties;
		}
		/// <summary>
		/// The author and dateTime arguments are ignored and the annotation's Author and DateTime
		/// are used instead. Both are null if the annotation lacked an id or type and so skipped
		/// reading them.
		/// </summary>
		protected override RunPropertiesChangeRevision CreateRevision(string author, DateTime? dateTime) {
			return new RunPropertiesChangeRevision(PieceTable, annotationRunProperties.Author, annotationRunProperties.DateTime);
		}
	}
	public class AnnotationParagraphMarkRunPropertiesContent : ParagraphMarkRunPropertiesChangeDestination {
		readonly AnnotationParagraphMarkRunProperties annotationRunProperties;
		public AnnotationParagraphMarkRunPropertiesContent(WordProcessingMLBaseImporter importer, AnnotationParagraphMarkRunProperties annotationRunProperties)
			: base(importer) {
			this.annotationRunProperties = annotationRunProperties;
		}
		/// <summary>
		/// As in the run version, the author and date come from the enclosing paragraph-mark
		/// annotation, not from the arguments.
		/// </summary>
		protected override RunPropertiesChangeRevision CreateRevision(string author, DateTime? dateTime) {
			return new RunPropertiesChangeRevision(PieceTable, annotationRunProperties.Author, annotationRunProperties.DateTime);
		}
	}
	public class AnnotationParagraphPropertiesContent : ParagraphPropertiesChangeDestination {
		readonly AnnotationParagraphProperties annotationParagraphProperties;
		/// <summary>
		/// The base receives the ParagraphDestination that was stored on the annotation when the
		/// annotation was created.
		/// </summary>
		public AnnotationParagraphPropertiesContent(WordProcessingMLBaseImporter importer, AnnotationParagraphProperties annotationParagraphProperties)
			: base(importer, annotationParagraphProperties.ParagraphDestination) {
			this.annotationParagraphProperties = annotationParagraphProperties;
		}
		/// <summary>
		/// The reader is not consulted: the revision info is built from the annotation's author and
		/// date and the importer's current piece table.
		/// </summary>
		protected override void AssignInfo(System.Xml.XmlReader reader) {
			RevisionInfo = CreateRevisionInfo(Importer.PieceTable, annotationParagraphProperties.Author, annotationParagraphProperties.DateTime);
		}
	}
	public class AnnotationSectionPropertiesContent : SectionPropertiesChangeDestination {
		readonly AnnotationInnerSectionProperties annotationSectionProperties;
		/// <summary>
		/// The revision holder and isLastSection are forwarded unchanged from the annotation, whose
		/// class fixes isLastSection (false for an inner section, true for the last).
		/// </summary>
		public AnnotationSectionPropertiesContent(WordProcessingMLBaseImporter importer, AnnotationInnerSectionProperties annotationSectionProperties, IRevisionHolderDestination<ImportSectionFormatChangeRevisionInfo> revisionHolderDestination, bool isLastSection)
			: base(importer, revisionHolderDestination, isLastSection) {
			this.annotationSectionProperties = annotationSectionProperties;
		}
		/// <summary>
		/// The revision info comes from the section annotation's author and date; attributes on the
		/// content element are not read.
		/// </summary>
		protected override void AssignInfo(System.Xml.XmlReader reader) {
			RevisionInfo = CreateRevisionInfo(Importer.PieceTable, annotationSectionProperties.Author, annotationSectionProperties.DateTime);
		}
	}
	public class AnnotationStyleParagraphPropertiesContent : ParagraphStyleParagraphPropertiesChangeDestination {
		readonly AnnotationStyleParagraphPropertiesDestination annotationStyleParagraphPropertiesDestination;
		/// <summary>
		/// The base receives the style destination that the annotation was given by the style's
		/// paragraph-properties destination.
		/// </summary>
		public AnnotationStyleParagraphPropertiesContent(WordProcessingMLBaseImporter importer, AnnotationStyleParagraphPropertiesDestination annotationStyleParagraphPropertiesDestination)
			: base(importer, annotationStyleParagraphPropertiesDestination.StyleDestination) {
			this.annotationStyleParagraphPropertiesDestination = annotationStyleParagraphPropertiesDestination;
		}
		protected override void AssignInfo(System.Xml.XmlReader reader) {
			RevisionInfo = CreateRevisionInfo(Importer.PieceTable, annotationStyleParagraphPropertiesDestination.Author, annotationStyleParagraphPropertiesDestination.DateTime);
		}
	}
	public class AnnotationStyleCharacterPropertiesContent : CharacterStyleCharacterPropertiesChangeDestination {
		readonly AnnotationStyleCharacterPropertiesDestination annotationStyleCharacterPropertiesDestination;
		/// <summary>
		/// The base receives the style destination that the annotation was given by the style's
		/// run-properties destination.
		/// </summary>
		public AnnotationStyleCharacterPropertiesContent(WordProcessingMLBaseImporter importer, AnnotationStyleCharacterPropertiesDestination annotationStyleCharacterPropertiesDestination)
			: base(importer, annotationStyleCharacterPropertiesDestination.StyleDestination) {
			this.annotationStyleCharacterPropertiesDestination = annotationStyleCharacterPropertiesDestination;
		}
		/// <summary>
		/// As for paragraph styles, the revision's author and date come from the enclosing
		/// annotation.
		/// </summary>
		protected override void AssignInfo(System.Xml.XmlReader reader) {
			RevisionInfo = CreateRevisionInfo(Importer.PieceTable, annotationStyleCharacterPropertiesDestination.Author, annotationStyleCharacterPropertiesDestination.DateTime);
		}
	}
}
