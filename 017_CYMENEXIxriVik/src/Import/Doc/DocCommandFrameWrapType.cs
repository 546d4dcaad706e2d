/*
 * Carries a frame text wrap type as a single byte. Read casts the first byte to the wrap enum,
 * Execute maps it through DocWrapTypeCalculator into the frame formatting, and Write sends the
 * byte produced by GetValue.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFrameWrapType
	public class DocCommandFrameWrapType : IDocCommand {
		#region Fields
		const short opcode = unchecked((short)0x2423);
		#endregion
		#region Properties
		DocParagraphTextWrapType wrapType;
		public DocParagraphTextWrapType WrapType { get { return wrapType; } set { wrapType = value; } }
		public DocCommandFrameWrapType() {
		}
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Frame; } }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] data) {
			this.wrapType = (DocParagraphTextWrapType)data[0];
		}
		public void Write(BinaryWriter writer) {
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { GetValue() }));
		}
		/// <summary>
		/// GetValue is virtual so a subclass can change the byte written without touching Read or
		/// Execute.
		/// </summary>
		protected virtual byte GetValue() {
			return (byte)WrapType;
		}
		public virtual void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			// Enum values the calculator does not list map to None, but the wrap type is still
			// marked as used.
			propertyContainer.FrameInfo.FormattingInfo.TextWrapType = DocWrapTypeCalculator.MapToParagraphFrameWrapTypeStyle(WrapType);
			propertyContainer.FrameInfo.FormattingOptions.UseTextWrapType = true;
		}
		#endregion
	}
	#endregion
}
