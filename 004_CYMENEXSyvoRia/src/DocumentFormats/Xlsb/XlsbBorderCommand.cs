/*
 * Parses a border record into an options byte followed by five border definitions. Execute turns
 * it into a BorderInfo, registering each colour in the builder's style sheet before registering
 * the border itself. Execute reads only the properties, so they must be filled by ReadCore or set
 * by a caller first. WriteCore serializes the record back in the same order.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	public class XlsbBorderCommand : XlsbCommandBase {
		#region Properties
		public bool DiagonalTLtoBR { get; set; }
		public bool DiagonalBLtoUR { get; set; }
		public BorderDefinition TopBorderDefinition { get; set; }
		public BorderDefinition BottomBorderDefinition { get; set; }
		public BorderDefinition LeftBorderDefinition { get; set; }
		public BorderDefinition RightBorderDefinition { get; set; }
		public BorderDefinition DiagonalBorderDefinition { get; set; }
		#endregion
		#region IXlsbCommand Members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte options = reader.ReadByte();
			// Bit 0 of the options byte marks the top-left to bottom-right diagonal and bit 1 the
			// bottom-left to upper-right one. For example, 0x03 sets both.
			DiagonalTLtoBR = (options & 0x01) != 0;
			DiagonalBLtoUR = (options & 0x02) != 0;
			// The definitions come in the fixed order top, bottom, left, right, diagonal, and
			// WriteCore writes them in that same order.
			TopBorderDefinition = BorderDefinition.FromStream(reader);
			BottomBorderDefinition = BorderDefinition.FromStream(reader);
			LeftBorderDefinition = BorderDefinition.FromStream(reader);
			RightBorderDefinition = BorderDefinition.FromStream(reader);
			DiagonalBorderDefinition = BorderDefinition.FromStream(reader);
			// The diagonal line style is checked against 1..13 only when a diagonal flag is set.
			// With neither flag on, any style value passes.
			if (DiagonalBLtoUR || DiagonalTLtoBR)
				XlsbCommandBase.CheckParameterBounds((int)this.DiagonalBorderDefinition.LineStyle, 1, 13, "stylesheets", "diagonal border style");
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			BorderInfo info = new BorderInfo();
			info.TopLineStyle = TopBorderDefinition.LineStyle;
			// Each colour is registered on its own and only the returned index is kept, so the
			// border refers to colours by their style sheet index.
			info.TopColorIndex = contentBuilder.StyleSheet.RegisterColor(TopBorderDefinition.Color);
			info.BottomLineStyle = BottomBorderDefinition.LineStyle;
			info.BottomColorIndex = contentBuilder.StyleSheet.RegisterColor(BottomBorderDefinition.Color);
			info.LeftLineStyle = LeftBorderDefinition.LineStyle;
			info.LeftColorIndex = contentBuilder.StyleSheet.RegisterColor(LeftBorderDefinition.Color);
			info.RightLineStyle = RightBorderDefinition.LineStyle;
			info.RightColorIndex = contentBuilder.StyleSheet.RegisterColor(RightBorderDefinition.Color);
			info.DiagonalLineStyle = DiagonalBorderDefinition.LineStyle;
			info.DiagonalColorIndex = contentBuilder.StyleSheet.RegisterColor(DiagonalBorderDefinition.Color);
			// DiagonalUp comes from the bottom-left to upper-right flag, and DiagonalDown from the
			// top-left to bottom-right flag.
			info.DiagonalUp = DiagonalBLtoUR;
			info.DiagonalDown = DiagonalTLtoBR;
			contentBuilder.StyleSheet.RegisterBorder(info);
			return XlsbCommandReturnCode.None;
		}
		#endregion
		protected override void WriteCore(BinaryWriter writer) {
			byte options = 0;
			if (DiagonalTLtoBR)
				options |= 0x01;
			if (DiagonalBLtoUR)
				options |= 0x02;
			writer.Write(options);
			TopBorderDefinition.Write(writer);
			BottomBorderDefinition.Write(writer);
			LeftBorderDefinition.Write(writer);
			RightBorderDefinition.Write(writer);
			DiagonalBorderDefinition.Write(writer);
		}
		protected override int GetSize() {
			// One options byte plus five definitions of BorderDefinition.GetSize() bytes each.
			return	1 + BorderDefinition.GetSize() * 5;
		}
	}
}
