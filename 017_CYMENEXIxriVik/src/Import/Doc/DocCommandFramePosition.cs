/*
 * Handles the anchor byte of a frame or floating table: bits 6–7 give the horizontal anchor and
 * bits 4–5 the vertical anchor. Read splits the byte into the two anchor properties. Execute
 * pushes them into both the table's floating position and the paragraph frame info. Write packs
 * them back into one byte. Opcode is virtual and Write sends Opcode rather than the constant, so a
 * subclass reuses all of this under its own opcode.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFramePosition
	public class DocCommandFramePosition : IDocCommand {
		#region Fields
		const short opcode = unchecked((short)0x261B);
		#endregion
		#region Properties
		public HorizontalAnchorTypes HorizontalAnchor { get; set; }
		public virtual short Opcode { get { return opcode; } }
		public VerticalAnchorTypes VerticalAnchor { get; set; }
		/// <summary>
		/// The command is flagged as both a table and a frame change because Execute writes to both
		/// containers.
		/// </summary>
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table | ChangeActionTypes.Frame; } }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] sprm) {
			CalcAnchorTypes(sprm[0]);
		}
		public void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			TableFloatingPosition position = propertyContainer.TableInfo.TableProperties.FloatingPosition;
			// Text wrapping is set to Around on every run, whatever the anchor byte holds.
			position.TextWrapping = TextWrapping.Around;
			position.HorizontalAnchor = HorizontalAnchor;
			position.VerticalAnchor = VerticalAnchor;
			ParagraphFrameFormattingInfo information = propertyContainer.FrameInfo.FormattingInfo;
			// The frame info gets the anchors translated into paragraph frame position types, and
			// the matching Use flags are turned on below.
			information.HorizontalPositionType = DocHorizontalTypeToHorizontalType(HorizontalAnchor);
			information.VerticalPositionType = DocVerticalTypeToVerticalType(VerticalAnchor);
			ParagraphFrameFormattingOptions options = propertyContainer.FrameInfo.FormattingOptions;
			options.UseHorizontalPositionType = true;
			options.UseVerticalPositionType = true;
		}
		#endregion
		/// <summary>
		/// Margin and Page map by name; Column and any other anchor give Column.
		/// </summary>
		public ParagraphFrameHorizontalPositionType DocHorizontalTypeToHorizontalType(HorizontalAnchorTypes horizontalAnchor) {
			switch(horizontalAnchor) {
				case HorizontalAnchorTypes.Margin:
					return ParagraphFrameHorizontalPositionType.Margin;
				case HorizontalAnchorTypes.Page:
					return ParagraphFrameHorizontalPositionType.Page;
				default:
					return ParagraphFrameHorizontalPositionType.Column;
			}
		}
		/// <summary>
		/// Margin and Page map by name; Paragraph and any other anchor give Paragraph.
		/// </summary>
		public ParagraphFrameVerticalPositionType DocVerticalTypeToVerticalType(VerticalAnchorTypes verticalAnchorTypes) {
			switch(verticalAnchorTypes) {
				case VerticalAnchorTypes.Margin:
					return ParagraphFrameVerticalPositionType.Margin;
				case VerticalAnchorTypes.Page:
					return ParagraphFrameVerticalPositionType.Page;
				default:
					return ParagraphFrameVerticalPositionType.Paragraph;
			}
		}
		/// <summary>
		/// The two reverse mappings send unlisted position types to Column and Paragraph, mirroring
		/// the forward ones.
		/// </summary>
		public HorizontalAnchorTypes HorizontalTypeToDocHorizontalType(ParagraphFrameHorizontalPositionType horizontalType) {
			switch(horizontalType) {
				case ParagraphFrameHorizontalPositionType.Margin:
					return HorizontalAnchorTypes.Margin;
				case ParagraphFrameHorizontalPositionType.Page:
					return HorizontalAnchorTypes.Page;
				default:
					return HorizontalAnchorTypes.Column;
			}
		}
		public VerticalAnchorTypes VerticalTypeToDocVerticalType(ParagraphFrameVerticalPositionType verticalType) {
			switch(verticalType) {
				case ParagraphFrameVerticalPositionType.Margin:
					return VerticalAnchorTypes.Margin;
				case ParagraphFrameVerticalPositionType.Page:
					return VerticalAnchorTypes.Page;
				default:
					return VerticalAnchorTypes.Paragraph;
			}
		}
		public void Write(BinaryWriter writer) {
			byte[] sprm = DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { GetAnchorTypeCodes() });
			writer.Write(sprm);
		}
		#region Internals
		void CalcAnchorTypes(byte operand) {
			VerticalAnchor = CalcVerticalAnchor(operand);
			HorizontalAnchor = CalcHorizontalAnchor(operand);
		}
		/// <summary>
		/// Bits 4 and 5 select the vertical anchor, and code 3 is read as Page. For 0x60 the
		/// vertical code is 2, which gives Paragraph.
		/// </summary>
		VerticalAnchorTypes CalcVerticalAnchor(byte operand) {
			byte anchorType = (byte)((operand & 0x30) >> 4);
			switch(anchorType) {
				case 0: return VerticalAnchorTypes.Margin;
				case 1: return VerticalAnchorTypes.Page;
				case 2: return VerticalAnchorTypes.Paragraph;
				default: return VerticalAnchorTypes.Page;
			}
		}
		/// <summary>
		/// Bits 6 and 7 select the horizontal anchor, and code 3 is read as Column. For 0x60 the
		/// horizontal code is 1, which gives Margin.
		/// </summary>
		HorizontalAnchorTypes CalcHorizontalAnchor(byte operand) {
			byte anchorType = (byte)((operand & 0xC0) >> 6);
			switch(anchorType) {
				case 0: return HorizontalAnchorTypes.Column;
				case 1: return HorizontalAnchorTypes.Margin;
				case 2: return HorizontalAnchorTypes.Page;
				default: return HorizontalAnchorTypes.Column;
			}
		}
		/// <summary>
		/// Rebuilds the byte that Read consumes with the low four bits zero. Margin vertical with
		/// Page horizontal gives 0x80, and Paragraph with Margin gives 0x60 again.
		/// </summary>
		byte GetAnchorTypeCodes() {
			return (byte)((GetVerticalAnchorTypeCode() << 4) | (GetHorizontalAnchorTypeCode() << 6));
		}
		/// <summary>
		/// Any anchor value outside the three named ones writes code 3, and the same holds in the
		/// horizontal getter.
		/// </summary>
		byte GetVerticalAnchorTypeCode() {
			switch(VerticalAnchor) {
				case VerticalAnchorTypes.Margin:
					return 0;
				case VerticalAnchorTypes.Page:
					return 1;
				case VerticalAnchorTypes.Paragraph:
					return 2;
				default:
					return 3;
			}
		}
		byte GetHorizontalAnchorTypeCode() {
			switch(HorizontalAnchor) {
				case HorizontalAnchorTypes.Column:
					return 0;
				case HorizontalAnchorTypes.Margin:
					return 1;
				case HorizontalAnchorTypes.Page:
					return 2;
				default:
					return 3;
			}
		}
		#endregion
	}
	#endregion
}
