/*
 * When the flag is set, records the run's current formatting and options as the properties-change
 * revision, together with the font that applies to the run.
 */
using System.IO;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandRunPropertiesChangeRevisionMark
	public class DocCommandRunPropertiesChangeRevisionMark : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x2A83);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (!Value)
				return;
			CharacterInfo characterInfo = propertyContainer.CharacterInfo;
			DocRunRevisionsInfo revisionInfo = characterInfo.RevisionsInfo;
			revisionInfo.HasPropertiesChangeRevision = true;
			revisionInfo.FormattingInfo = characterInfo.FormattingInfo.Clone();
			revisionInfo.FormattingOptions = characterInfo.FormattingOptions.Clone();
			// Special runs keep their special-characters font index; all other runs take the
			// container's ASCII font index.
			revisionInfo.FontFamilyIndexForCharacter = characterInfo.Special ? characterInfo.SpecialCharactersFontIndex : propertyContainer.FontIndexAscii;
		}
	}
	#endregion
}
