/*
 * Decodes a frame height whose 16-bit operand packs the height in the low 15 bits and an at-least
 * flag in the top bit. It applies the height to the frame formatting and packs the same layout
 * back on Write.
 */
using System.IO;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFrameHeight
	public class DocCommandFrameHeight : IDocCommand {
		#region Fields
		const short opcode = unchecked((short)0x442B);
		ushort heightAbs;
		#endregion
		#region Properties
		public int Value { get; set; }
		public bool MinHeight { get; set; }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] sprm) {
			this.heightAbs = System.BitConverter.ToUInt16(sprm, 0);
			// For an operand of 0x8168, Value becomes 0x168 (360) and MinHeight is true, which
			// later selects AtLeast.
			Value = heightAbs & 0x7FFF;
			MinHeight = (heightAbs & 0x8000) != 0;
		}
		public virtual void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.FrameInfo.FormattingInfo.Height = Value;
			propertyContainer.FrameInfo.FormattingOptions.UseHeight = true;
			// A zero height only sets Height and UseHeight, and the rule stays untouched.
			// Otherwise the top bit chooses AtLeast over Exact.
			if (Value != 0) {
				propertyContainer.FrameInfo.FormattingInfo.HorizontalRule = MinHeight ? CYMENEX.IxriVik.Model.ParagraphFrameHorizontalRule.AtLeast : CYMENEX.IxriVik.Model.ParagraphFrameHorizontalRule.Exact;
				propertyContainer.FrameInfo.FormattingOptions.UseHorizontalRule = true;
			}
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			// This reverses Read: Value is cast to 16 bits and the flag is ORed into the top bit.
			heightAbs = (ushort)Value;
			if (MinHeight)
				heightAbs |= 0x8000;
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, System.BitConverter.GetBytes(heightAbs)));
		}
		#endregion
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Frame; } }
		#endregion
	}
	#endregion
}
