/*
 * Translates a frame's vertical position between a signed 16-bit value and the model. Five
 * reserved negative values and zero stand for alignments, and any other value is an explicit Y
 * offset. Execute decodes Value into the shared FrameInfo. SetPosition builds Value from frame
 * properties for writing.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFrameVerticalPosition
	public class DocCommandFrameVerticalPosition : DocCommandShortPropertyValueBase {
		#region Fields
		const short opcode = unchecked((short)0x8419);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Frame; } }
		#endregion
		#region IDocCommand member functions
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			FrameInfo info = propertyContainer.FrameInfo;
			// This flag is set on every run, whether Value turns out to be an alignment code or an
			// offset.
			info.HasFrameVerticalPosition = true;
			ParagraphFrameVerticalPositionAlignment verticalAlignment = GetParagraphFrameVerticalPosition();
			// An alignment code, including zero for Inline, sets that alignment, turns its flag on
			// and pins Y to 0.
			if (verticalAlignment != ParagraphFrameVerticalPositionAlignment.None) {
				info.FormattingInfo.VerticalPositionAlignment = verticalAlignment;
				info.FormattingOptions.UseVerticalPositionAlignment = true;
				info.FormattingInfo.Y = 0;
				info.FormattingOptions.UseY = true;
			}
			else {
				info.FormattingInfo.VerticalPositionAlignment = ParagraphFrameVerticalPositionAlignment.Inline;
				info.FormattingOptions.UseVerticalPositionAlignment = false;
				info.FormattingInfo.Y = Value;
				info.FormattingOptions.UseY = true;
			}
		}
		public void SetPosition(FrameProperties properties) {
			Value = properties.DocumentModel.UnitConverter.ModelUnitsToTwips(properties.Y);
			// Only a zero Y is replaced by an alignment code. With Y of 0 and Bottom, Value
			// becomes 0xFFF4.
			if (Value == 0)
				Value = CalculateDocFrameVerticalAlignment(properties.VerticalPositionAlignment);
		}
		ParagraphFrameVerticalPositionAlignment GetParagraphFrameVerticalPosition() {
			// Compared as signed 16-bit numbers, the alignment codes are -20, -16, -12, -8, -4 and
			// 0.
			short value = (short)Value;
			switch(value) {
				case unchecked((short)0xFFEC):
					return ParagraphFrameVerticalPositionAlignment.Outside;
				case unchecked((short)0xFFF0):
					return ParagraphFrameVerticalPositionAlignment.Inside;
				case unchecked((short)0xFFF4):
					return ParagraphFrameVerticalPositionAlignment.Bottom;
				case unchecked((short)0xFFF8):
					return ParagraphFrameVerticalPositionAlignment.Center;
				case unchecked((short)0xFFFC):
					return ParagraphFrameVerticalPositionAlignment.Top;
				case 0x0000:
					return ParagraphFrameVerticalPositionAlignment.Inline;
				default:
					return ParagraphFrameVerticalPositionAlignment.None;
			}
		}
		/// <summary>
		/// This is the inverse of the mapping above; Inline and any unlisted alignment both give 0.
		/// </summary>
		short CalculateDocFrameVerticalAlignment(ParagraphFrameVerticalPositionAlignment align) {
			switch(align) {
				case ParagraphFrameVerticalPositionAlignment.Outside:
					return unchecked((short)0xFFEC);
				case ParagraphFrameVerticalPositionAlignment.Inside:
					return unchecked((short)0xFFF0);
				case ParagraphFrameVerticalPositionAlignment.Bottom:
					return unchecked((short)0xFFF4);
				case ParagraphFrameVerticalPositionAlignment.Center:
					return unchecked((short)0xFFF8);
				case ParagraphFrameVerticalPositionAlignment.Top:
					return unchecked((short)0xFFFC);
				case ParagraphFrameVerticalPositionAlignment.Inline:
					return 0x0000;
				default:
					return 0x0000;
			}
		}
		#endregion
	}
	#endregion
}
