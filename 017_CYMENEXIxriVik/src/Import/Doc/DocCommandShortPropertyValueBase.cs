/*
 * Base for commands whose operand is a 16-bit value held in an int Value. Read converts two bytes
 * to a signed short, and Write encodes the low 16 bits as unsigned.
 */
using System;
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandShortPropertyValueBase : IDocCommand {
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public int Value { get; set; }
		public void Read(byte[] sprm) {
			// The signed read extends the sign, so bytes making 0xFFFF give Value -1.
			Value = BitConverter.ToInt16(sprm, 0);
		}
		public virtual void Write(BinaryWriter writer) {
			// The cast keeps the low 16 bits, so -1 is written back as 0xFFFF and the bytes
			// round-trip.
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, BitConverter.GetBytes((UInt16)Value)));
		}
		#endregion
	}
}
