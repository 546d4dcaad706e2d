/*
 * Reads a BIFF2 font record and appends an XlsFontInfo built from it to the style sheet's font
 * list, so fonts keep record order. A following font-colour record edits this last entry.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing the Font (BIFF2) command.</para>
	/// </summary>
	public class XlsBiff2CommandFont : XlsBiff2CommandBase {
		/// <summary>
		/// Heights are stored in twentieths of a point, so a raw 200 becomes 10.0.
		/// </summary>
		private const double fontCoeff = 20.0f;
		/// <summary>
		/// Weights written to Boldness: 700 for bold, 400 otherwise.
		/// </summary>
		private const short defaultNormal = 400;
		private const short defaultBoldness = 700;
		public double FontSize { get; private set; }
		public bool Bold { get; private set; }
		public bool Italic { get; private set; }
		public bool Underlined { get; private set; }
		public bool StrikeThrough { get; private set; }
		public bool Outline { get; private set; }
		public bool Shadow { get; private set; }
		public bool Condense { get; private set; }
		public bool Extend { get; private set; }
		public string FontName { get; private set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FontSize = reader.ReadInt16() / fontCoeff;
			// Flag bits 0 to 7 map in order to bold, italic, underline, strike-through, outline,
			// shadow, condense and extend; higher bits are ignored.
			int flags = reader.ReadUInt16();
			Bold = (flags & 0x01) != 0;
			Italic = (flags & 0x02) != 0;
			Underlined = (flags & 0x04) != 0;
			StrikeThrough = (flags & 0x08) != 0;
			Outline = (flags & 0x10) != 0;
			Shadow = (flags & 0x20) != 0;
			Condense = (flags & 0x40) != 0;
			Extend = (flags & 0x80) != 0;
			FontName = ReadString(reader, contentBuilder);
		}
		/// <summary>
		/// Condense and Extend are read but not copied. Script and scheme style are set to none,
		/// and underline to single or none.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			XlsFontInfo fontInfo = new XlsFontInfo();
			fontInfo.Bold = Bold;
			fontInfo.Boldness = Bold ? defaultBoldness : defaultNormal;
			fontInfo.Italic = Italic;
			fontInfo.Outline = Outline;
			fontInfo.Shadow = Shadow;
			fontInfo.StrikeThrough = StrikeThrough;
			fontInfo.Name = FontName;
			fontInfo.Size = FontSize;
			fontInfo.SchemeStyle = XlFontSchemeStyles.None;
			fontInfo.Script = XlScriptType.None;
			fontInfo.Underline = Underlined ? XlUnderlineType.Single : XlUnderlineType.None;
			contentBuilder.StyleSheet.Fonts.Add(fontInfo);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
