/*
 * Reads a BIFF2 cell-format record and appends an XlsBiff2FormatInfo to the style sheet's
 * Biff2XFs, so formats keep record order.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing a XF (Biff2) record.</para>
	/// </summary>
	public class XlsBiff2CommandXF : XlsBiff2CommandFormatBase {
		/// <summary>
		/// Only the low byte of the 16-bit font field is kept. The flag byte packs the format index
		/// into bits 0 to 5 (0 to 63), locked into bit 6 and hidden formula into bit 7. For
		/// example, 0x45 gives format 5, locked. ReadCellStyle reads the rest of the record.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FontIndex = reader.ReadUInt16() & 0xff;
			int flags = reader.ReadByte();
			FormatIndex = flags & 0x3F;
			IsLocked = (flags & 0x40) != 0;
			FormulaIsHidden = (flags & 0x80) != 0;
			ReadCellStyle(reader);
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			XlsBiff2FormatInfo format = new XlsBiff2FormatInfo(){ FontIndex = FontIndex, FormatIndex = FormatIndex, IsLocked = IsLocked, FormulaIsHidden = FormulaIsHidden, HorizontalAlignment = HorizontalAlignment, HasLeftBorder = HasLeftBorder, HasRightBorder = HasRightBorder, HasTopBorder = HasTopBorder, HasBottomBorder = HasBottomBorder, HasShadedBackground = HasShadedBackground};
			contentBuilder.StyleSheet.Biff2XFs.Add(format);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
