/*
 * Destinations for paragraph properties recorded inside a paragraph-properties change revision.
 * The base class passes the change destination to ParagraphPropertiesDestinationBase and turns the
 * position and paragraph-style resets into no-ops, so reading the revision leaves the current
 * import position untouched. Frame properties go into a fresh frame formatting attached to the
 * change destination. The ordinary variant sends the style reference to the change destination's
 * ParagraphStyleIndex, while the style variant keeps the inherited style handling.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Internal;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region RevisionParagraphPropertiesDestinationBase<T>
	public abstract class RevisionParagraphPropertiesDestinationBase<T> : ParagraphPropertiesDestinationBase where T : ImportParagraphFormatChangeRevisionInfoBase {
		readonly ParagraphPropertiesChangeDestinationBase<T> propertiesChangeDestinationBase;
		protected RevisionParagraphPropertiesDestinationBase(WordProcessingMLBaseImporter importer, ParagraphPropertiesChangeDestinationBase<T> propertiesChangeDestinationBase, ParagraphFormattingBase paragraphFormatting, TabFormattingInfo tabs) :
			base(importer, propertiesChangeDestinationBase, paragraphFormatting, tabs) {
			this.propertiesChangeDestinationBase = propertiesChangeDestinationBase;
		}
		protected ParagraphPropertiesChangeDestinationBase<T> PropertiesChangeDestination { get { return propertiesChangeDestinationBase; } }
		/// <summary>
		/// Left empty because the formatting being filled belongs to the revision, not to the
		/// import position.
		/// </summary>
		protected override void ResetPositionFormatting(WordProcessingMLBaseImporter importer, TabFormattingInfo tabs) {
		}
		protected override void ResetParagraphStyleIndex() {
		}
		protected override Destination CreateFramePropertiesDestination(WordProcessingMLBaseImporter importer) {
			// Each frame element gets a new formatting object, and assigning it replaces any
			// earlier one on the change destination.
			ParagraphFrameFormattingBase frameFormatting = new ParagraphFrameFormattingBase(importer.PieceTable, importer.DocumentModel, 0, 0);
			propertiesChangeDestinationBase.ParagraphFrameFormatting = frameFormatting;
			return new FramePropertiesDestination(importer, frameFormatting);
		}
	}
	#endregion
	#region RevisionParagraphPropertiesDestination
	public class RevisionParagraphPropertiesDestination : RevisionParagraphPropertiesDestinationBase<ImportParagraphFormatChangeRevisionInfo> {
		public RevisionParagraphPropertiesDestination(WordProcessingMLBaseImporter importer, ParagraphPropertiesChangeDestination paragraphPropertiesChangeDestination, ParagraphFormattingBase paragraphFormatting, TabFormattingInfo tabs) :
			base(importer, paragraphPropertiesChangeDestination, paragraphFormatting, tabs) {
		}
		/// <summary>
		/// The cast holds because the constructor accepts only a
		/// ParagraphPropertiesChangeDestination.
		/// </summary>
		ParagraphPropertiesChangeDestination PropertiesChangeDestination { get { return (ParagraphPropertiesChangeDestination)base.PropertiesChangeDestination; } }
		protected override Destination CreateParagraphStyleDestination() {
			// Gives the style reference a destination that writes the index into the change
			// destination rather than into the paragraph being imported.
			return new RevisionParagraphStyleReferenceDestination(Importer, PropertiesChangeDestination);
		}
	}
	#endregion
	#region ParagraphStyleRevisionParagraphPropertiesDestination
	public class ParagraphStyleRevisionParagraphPropertiesDestination : RevisionParagraphPropertiesDestinationBase<ImportParagraphStylePropertiesChangeRevisionInfo> {
		public ParagraphStyleRevisionParagraphPropertiesDestination(WordProcessingMLBaseImporter importer, ParagraphStyleParagraphPropertiesChangeDestination paragraphPropertiesChangeDestination, ParagraphFormattingBase paragraphFormatting, TabFormattingInfo tabs) :
			base(importer, paragraphPropertiesChangeDestination, paragraphFormatting, tabs) {
		}
	}
	#endregion
	#region RevisionParagraphStyleReferenceDestination
	public class RevisionParagraphStyleReferenceDestination : ParagraphStyleReferenceDestination {
		readonly ParagraphPropertiesChangeDestination paragraphPropertiesChangeDestination;
		public RevisionParagraphStyleReferenceDestination(WordProcessingMLBaseImporter importer, ParagraphPropertiesChangeDestination paragraphPropertiesChangeDestination) :
			base(importer) {
			this.paragraphPropertiesChangeDestination = paragraphPropertiesChangeDestination;
		}
		/// <summary>
		/// The parsed style index is stored on the revision's change destination.
		/// </summary>
		protected internal override void AssignParagraphStyleIndex(int value) {
			paragraphPropertiesChangeDestination.ParagraphStyleIndex = value;
		}
	}
	#endregion
}
