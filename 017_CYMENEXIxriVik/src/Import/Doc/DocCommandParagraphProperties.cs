/*
 * Paragraph alignment commands: an abstract base converts the stored byte operand to a
 * ParagraphAlignment and back through AlignmentCalculator, and two opcodes apply it to different
 * places in the container's paragraph info.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandAlignment (abstract class)
	public abstract class DocCommandAlignment : DocCommandBytePropertyValueBase {
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		/// <summary>
		/// The getter recomputes from Value on each read and the setter stores the encoded byte, so
		/// Value is the only state.
		/// </summary>
		public ParagraphAlignment Alignment { get { return AlignmentCalculator.CalcParagraphAlignment(Value); } set { Value = AlignmentCalculator.CalcParagraphAlignmentCode(value); } }
	}
	#endregion
	#region DocCommandPhysicalAlignment
	public class DocCommandPhysicalAlignment : DocCommandAlignment {
		const short opcode = 9219;
		public override short Opcode { get { return opcode; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Writes straight onto ParagraphInfo with its own Use flag, apart from the
			// FormattingInfo alignment that the logical command sets.
			propertyContainer.ParagraphInfo.PhysicalAlignment = Alignment;
			propertyContainer.ParagraphInfo.UsePhysicalAlignment = true;
		}
	}
	#endregion
	#region DocCommandLogicalAlignment
	public class DocCommandLogicalAlignment : DocCommandAlignment {
		const short opcode = 9313;
		public override short Opcode { get { return opcode; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.FormattingInfo.Alignment = Alignment;
			propertyContainer.ParagraphInfo.FormattingOptions.UseAlignment = true;
		}
	}
	#endregion
}
