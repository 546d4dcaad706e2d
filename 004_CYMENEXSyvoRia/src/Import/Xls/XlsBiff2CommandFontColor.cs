/*
 * Sets the colour of the most recently added font from a BIFF2 font-colour record, so it has an
 * effect only after a font record.
 */
using System.Linq;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the FontColor (BIFF2) command.</para>
	/// </summary>
	public class XlsBiff2CommandFontColor : XlsBiff2CommandBase {
		public int ColorIndex { get; private set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			ColorIndex = reader.ReadInt16();
		}
		/// <summary>
		/// With no font yet, the record is dropped. The raw index is kept in ColorIndex, and the
		/// index mapped through GetPaletteColorIndex goes into FontColor.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			if(contentBuilder.StyleSheet.Fonts.Count > 0) {
				XlsFontInfo fontInfo = Enumerable.Last<XlsFontInfo>(contentBuilder.StyleSheet.Fonts);
				fontInfo.ColorIndex = ColorIndex;
				fontInfo.FontColor.ColorIndex = contentBuilder.StyleSheet.GetPaletteColorIndex(ColorIndex, true);
			}
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
