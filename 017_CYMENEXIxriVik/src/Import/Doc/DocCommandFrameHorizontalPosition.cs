/*
 * Translates a frame's horizontal position between a signed 16-bit value and the model's frame
 * formatting. A few reserved values stand for alignments, and any other value is an explicit X
 * offset. Execute decodes the current Value into the shared FrameInfo. SetPosition goes the other
 * way, building Value from frame properties so the base class can write it.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFrameHorizontalPosition
	public class DocCommandFrameHorizontalPosition : DocCommandShortPropertyValueBase {
		#region Fields
		const short opcode = unchecked((short)0x8418);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Frame; } }
		#endregion
		#region IDocCommand member functions
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			FrameInfo info = propertyContainer.FrameInfo;
			// A recognised alignment code, including zero for Left, sets that alignment, turns its
			// flag on and pins X to 0.
			ParagraphFrameHorizontalPositionAlignment horizontalAlignment = GetParagraphFrameHorizontalPositionAlignment();
			if (horizontalAlignment != ParagraphFrameHorizontalPositionAlignment.None) {
				info.FormattingInfo.HorizontalPositionAlignment = horizontalAlignment;
				info.FormattingOptions.UseHorizontalPositionAlignment = true;
				info.FormattingInfo.X = 0;
				info.FormattingOptions.UseX = true;
			}
			else {
				info.FormattingInfo.HorizontalPositionAlignment = ParagraphFrameHorizontalPositionAlignment.Left;
				info.FormattingOptions.UseHorizontalPositionAlignment = false;
				info.FormattingInfo.X = Value;
				info.FormattingOptions.UseX = true;
			}
		}
		public void SetPosition(FrameProperties properties) {
			Value = properties.DocumentModel.UnitConverter.ModelUnitsToTwips(properties.X);
			// Only a zero X is replaced by an alignment code, so a nonzero X wins and the
			// alignment is not written. With X of 0 and Center, Value becomes 0xFFFC.
			if (Value == 0)
				Value = CalculateDocFrameHorizontalAlignment(properties.HorizontalPositionAlignment);
		}
		ParagraphFrameHorizontalPositionAlignment GetParagraphFrameHorizontalPositionAlignment() {
			// Value is compared as a signed 16-bit number, so the alignment codes are -16, -12,
			// -8, -4 and 0.
			short value = (short)Value;
			switch(value) {
				case unchecked((short)0xFFF0):
					return ParagraphFrameHorizontalPositionAlignment.Outside;
				case unchecked((short)0xFFF4):
					return ParagraphFrameHorizontalPositionAlignment.Inside;
				case unchecked((short)0xFFF8):
					return ParagraphFrameHorizontalPositionAlignment.Right;
				case unchecked((short)0xFFFC):
					return ParagraphFrameHorizontalPositionAlignment.Center;
				case 0x0000:
					return ParagraphFrameHorizontalPositionAlignment.Left;
				default:
					return ParagraphFrameHorizontalPositionAlignment.None;
			}
		}
		/// <summary>
		/// This is the inverse of the mapping above; Left and any unlisted alignment both give 0.
		/// </summary>
		short CalculateDocFrameHorizontalAlignment(ParagraphFrameHorizontalPositionAlignment align) {
			switch(align) {
				case ParagraphFrameHorizontalPositionAlignment.Outside:
					return unchecked((short)0xFFF0);
				case ParagraphFrameHorizontalPositionAlignment.Inside:
					return unchecked((short)0xFFF4);
				case ParagraphFrameHorizontalPositionAlignment.Right:
					return unchecked((short)0xFFF8);
				case ParagraphFrameHorizontalPositionAlignment.Center:
					return unchecked((short)0xFFFC);
				case ParagraphFrameHorizontalPositionAlignment.Left:
					return 0x0000;
				default:
					return 0x0000;
			}
		}
		#endregion
	}
	#endregion
}
