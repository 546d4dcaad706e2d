/*
 * Base for commands whose operand is a 32-bit integer. It is read from and written to the operand
 * with BitConverter.
 */
using System;
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandIntPropertyValueBase : IDocCommand {
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public int Value { get; set; }
		/// <summary>
		/// Uses the first four operand bytes, so shorter operands make BitConverter throw. Extra
		/// bytes are ignored.
		/// </summary>
		public void Read(byte[] sprm) {
			Value = BitConverter.ToInt32(sprm, 0);
		}
		/// <summary>
		/// Virtual so subclasses can adjust Value or the encoding before writing.
		/// </summary>
		public virtual void Write(BinaryWriter writer) {
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, BitConverter.GetBytes(Value)));
		}
		#endregion
	}
}
