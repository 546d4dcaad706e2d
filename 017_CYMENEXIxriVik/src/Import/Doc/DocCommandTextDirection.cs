/*
 * Converts section text direction between a one-byte code and TextDirection. Setting TextDirection
 * stores the enum and recomputes the code. Execute reads only the code, treating 0 as
 * left-to-right and any other value as right-to-left, and sets RightToLeft to match.
 */
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandTextDirection : DocCommandBytePropertyValueBase {
		const short opcode = 0x3228;
		TextDirection textDirection;
		public TextDirection TextDirection {
			get { return textDirection; }
			set {
				if (textDirection == value)
					return;
				textDirection = value;
				CalcTextDirectionTypeCode();
			}
		}
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			if (Value == 0) {
				propertyContainer.SectionInfo.SectionGeneralSettings.RightToLeft = false;
				propertyContainer.SectionInfo.SectionGeneralSettings.TextDirection = TextDirection.LeftToRightTopToBottom;
			} else {
				propertyContainer.SectionInfo.SectionGeneralSettings.RightToLeft = true;
				propertyContainer.SectionInfo.SectionGeneralSettings.TextDirection = TextDirection.RightToLeftTopToBottom;
			}
		}
		/// <summary>
		/// Only LeftToRightTopToBottom and RightToLeftTopToBottomRotated give code 0; every other
		/// direction gives 1.
		/// </summary>
		void CalcTextDirectionTypeCode() {
			if (textDirection == TextDirection.LeftToRightTopToBottom || textDirection == TextDirection.RightToLeftTopToBottomRotated)
				Value = 0;
			else
				Value = 0x1;
		}
	}
}
