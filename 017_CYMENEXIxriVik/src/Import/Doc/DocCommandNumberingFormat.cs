/*
 * Holds the section page-numbering format as a one-byte code and converts it to and from the
 * NumberingFormat enum through NumberingFormatCalculator. Execute applies the converted format to
 * the section's page numbering. The conversion runs on each access, and no enum value is cached.
 */
using CYMENEX.Office.NumberConverters;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandNumberingFormat : DocCommandBytePropertyValueBase {
		const short opcode = unchecked((short)0x300e);
		public NumberingFormat NumberingFormat {
			get { return NumberingFormatCalculator.CalcNumberingFormat(Value); }
			set { Value = NumberingFormatCalculator.CalcNumberingFormatCode(value); }
		}
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionPageNumbering.NumberingFormat = NumberingFormat;
		}
	}
}
