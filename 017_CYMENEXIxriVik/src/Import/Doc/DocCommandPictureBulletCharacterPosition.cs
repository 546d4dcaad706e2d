/*
 * Carries an int operand holding the picture bullet's character position. Execute copies it into
 * the character info's picture bullet data. Write overrides the base to send it through
 * DocCommandHelper, using the four bytes that BitConverter produces in machine byte order.
 */
using System;
using System.IO;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandPictureBulletCharacterPosition : DocCommandIntPropertyValueBase {
		const short opcode = 0x6887;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.PictureBulletInformation.PictureCharacterPosition = Value;
		}
		public override void Write(BinaryWriter writer) {
			// Writes the full 4-byte operand wrapped as a single property modifier.
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, BitConverter.GetBytes(Value)));
		}
	}
}
