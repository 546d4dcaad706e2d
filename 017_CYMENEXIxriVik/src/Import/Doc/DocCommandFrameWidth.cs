/*
 * Copies the short operand straight into the frame's width and marks the width as set. The value
 * is stored as read, with no conversion from twips.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFrameWidth
	public class DocCommandFrameWidth : DocCommandShortPropertyValueBase {
		#region Fields
		const short opcode = unchecked((short)0x841A);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Frame; } }
		#endregion
		#region IDocCommand member functions
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.FrameInfo.FormattingInfo.Width = Value;
			propertyContainer.FrameInfo.FormattingOptions.UseWidth = true;
		}
		#endregion
	}
	#endregion
}
