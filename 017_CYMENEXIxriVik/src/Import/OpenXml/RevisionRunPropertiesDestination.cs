/*
 * Run-property destinations used while reading formatting-change revisions. The two style-aware
 * variants share RunPropertiesDestinationWithStyleBase and differ only in where a run style
 * reference lands. One writes to the run revisions' properties change, the other to the paragraph
 * mark revisions' change, both on the importer's Position. The character-style variant adds
 * nothing to StyleRunPropertiesDestinationBase.
 */
#region Using Directives
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class RevisionRunPropertiesDestination : RunPropertiesDestinationWithStyleBase {
		public RevisionRunPropertiesDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting)
			: base(importer, characterFormatting) {
		}
		/// <summary>
		/// The reader is not used; the style element always goes to a destination aimed at the run
		/// revision.
		/// </summary>
		protected override Destination CreateStyleDestination(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeRunStyleReferenceDestination(importer);
		}
	}
	#region RevisionParagraphRunPropertiesDestination
	public class RevisionParagraphRunPropertiesDestination : RunPropertiesDestinationWithStyleBase {
		public RevisionParagraphRunPropertiesDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting)
			: base(importer, characterFormatting) {
		}
		protected override Destination CreateStyleDestination(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Same as the run variant, but the style index goes to the paragraph mark's revision.
			return new FormatChangeParagraphRunStyleReferenceDestination(importer);
		}
	}
	#endregion
	#region CharacterStyleRevisionRunPropertiesDestination
	public class CharacterStyleRevisionRunPropertiesDestination : StyleRunPropertiesDestinationBase {
		public CharacterStyleRevisionRunPropertiesDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting)
			: base(importer, characterFormatting) {
		}
	}
	#endregion
	#region FormatChangeRunStyleReferenceDestination
	public class FormatChangeRunStyleReferenceDestination : RunStyleReferenceDestination {
		public FormatChangeRunStyleReferenceDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignCharacterStyleIndex(int value) {
			// Overrides the inherited assignment so the index lands on the pending run properties
			// change revision instead of the current run.
			Importer.Position.RunRevisions.PropertiesChangeRevision.StyleIndex = value;
		}
	}
	#endregion
	#region FormatChangeParagraphRunStyleReferenceDestination
	public class FormatChangeParagraphRunStyleReferenceDestination : RunStyleReferenceDestination {
		public FormatChangeParagraphRunStyleReferenceDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignCharacterStyleIndex(int value) {
			// Writes to the paragraph mark's pending properties change revision, so the paragraph
			// mark's run style change stays apart from ordinary runs.
			Importer.Position.ParagraphMarkRevisions.PropertiesChangeRevision.StyleIndex = value;
		}
	}
	#endregion
}
