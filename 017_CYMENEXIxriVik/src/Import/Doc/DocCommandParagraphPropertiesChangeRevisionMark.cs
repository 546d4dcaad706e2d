/*
 * When the flag is set, records the current paragraph's formatting, options, style, list settings,
 * frame formatting and tabs in its revision info and marks a properties-change revision. A false
 * operand leaves everything unchanged.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandParagraphPropertiesChangeRevisionMark
	public class DocCommandParagraphPropertiesChangeRevisionMark : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x2664);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (!Value)
				return;
			ParagraphInfo paragraphInfo = propertyContainer.ParagraphInfo;
			DocParagraphRevisionInfo revisionInfo = paragraphInfo.RevisionsInfo;
			revisionInfo.HasPropertiesChangeRevision = true;
			// Formatting objects go through Clone instead of being assigned directly, which keeps
			// the revision record apart from the live paragraph objects that later commands
			// modify.
			revisionInfo.FormattingInfo = paragraphInfo.FormattingInfo.Clone();
			revisionInfo.FormattingOptions = paragraphInfo.FormattingOptions.Clone();
			revisionInfo.ParagraphStyleIndex = paragraphInfo.ParagraphStyleIndex;
			revisionInfo.ListInfoIndex = paragraphInfo.ListInfoIndex;
			revisionInfo.ListLevel = paragraphInfo.ListLevel;
			FrameInfo frameInfo = propertyContainer.FrameInfo;
			// The frame is optional; without a FrameInfo the frame fields of the revision info are
			// left as they were.
			if (frameInfo != null) {
				revisionInfo.FrameFormattingInfo = frameInfo.FormattingInfo.Clone();
				revisionInfo.FrameFormattingOptions = frameInfo.FormattingOptions.Clone();
			}
			revisionInfo.Tabs = propertyContainer.ParagraphInfo.Tabs.Clone();
		}
	}
	#endregion
}
