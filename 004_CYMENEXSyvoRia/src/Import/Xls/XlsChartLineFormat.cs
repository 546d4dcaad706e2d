/*
 * Holds the line format read for a chart element, turns it into outline settings on drawing shape
 * properties, and feeds the same settings into a CRC-32 checksum. The constructor sets Auto,
 * AxisVisible and AutoColor to true, so SetupShapeProperties changes nothing until Auto is
 * cleared. SetupShapeProperties picks the fill kind from LineStyle and uses private helpers for
 * the dashing, width and pattern. CalcSpCheckSum does not depend on Auto; it checks only Apply.
 */
using CYMENEX.SyvoRia;
using CYMENEX.Data.Export;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using DS = System.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsChartLineFormat : IXlsChartLineFormat {
		public XlsChartLineFormat() {
			this.Auto = true;
			this.AxisVisible = true;
			this.AutoColor = true;
		}
		public bool Apply { get; set; }
		public bool Auto { get; set; }
		public bool AxisVisible { get; set; }
		public XlsChartLineStyle LineStyle { get; set; }
		public XlsChartLineThickness Thickness { get; set; }
		public bool AutoColor { get; set; }
		public DS.Color LineColor { get; set; }
		public int LineColorIndex { get; set; }
		/// <summary>
		/// Solid and dashed styles get a solid fill, and the three gray styles get a pattern fill
		/// with solid dashing. With AutoColor set, the palette's default chart colours replace
		/// LineColor, and they replace white for the pattern background. A style not listed in the
		/// switch leaves the outline as it was.
		/// </summary>
		public void SetupShapeProperties(ShapeProperties properties) {
			if (this.Auto)
				return;
			DocumentModel documentModel = properties.DocumentModel as DocumentModel;
			Outline lineInfo = properties.Outline;
			switch (LineStyle) {
				case XlsChartLineStyle.None:
					lineInfo.Fill = DrawingFill.None;
					break;
				case XlsChartLineStyle.Solid:
				case XlsChartLineStyle.Dash:
				case XlsChartLineStyle.Dot:
				case XlsChartLineStyle.DashDot:
				case XlsChartLineStyle.DashDotDot:
					DrawingSolidFill drawingFill = new DrawingSolidFill(documentModel);
					drawingFill.Color.OriginalColor.Rgb = AutoColor ? documentModel.StyleSheet.Palette.DefaultChartForegroundColor : LineColor;
					lineInfo.Fill = drawingFill;
					// The finally block makes sure EndUpdate runs even if a setter throws, so the
					// outline is not left inside an open update.
					lineInfo.BeginUpdate();
					try {
						lineInfo.Dashing = CalcOutlineDashing();
						lineInfo.Width = CalcOutlineWidth(documentModel);
					}
					finally {
						lineInfo.EndUpdate();
					}
					break;
				case XlsChartLineStyle.DarkGray:
				case XlsChartLineStyle.MediumGray:
				case XlsChartLineStyle.LightGray:
					DrawingPatternFill drawingPatternFill = new DrawingPatternFill(documentModel);
					drawingPatternFill.PatternType = CalcPatternType();
					drawingPatternFill.ForegroundColor.OriginalColor.Rgb = AutoColor ? documentModel.StyleSheet.Palette.DefaultChartForegroundColor : LineColor;
					drawingPatternFill.BackgroundColor.OriginalColor.Rgb = AutoColor ? documentModel.StyleSheet.Palette.DefaultChartBackgroundColor : DXColor.White;
					lineInfo.Fill = drawingPatternFill;
					lineInfo.BeginUpdate();
					try {
						lineInfo.Dashing = OutlineDashing.Solid;
						lineInfo.Width = CalcOutlineWidth(documentModel);
					}
					finally {
						lineInfo.EndUpdate();
					}
					break;
			}
		}
		/// <summary>
		/// Narrow, Medium and Wide map to 1, 2 and 3 points in model units. Any other thickness
		/// gets 0.25 point through the float overload, which is truncated toward zero.
		/// </summary>
		private int CalcOutlineWidth(DocumentModel documentModel) {
			switch (this.Thickness) {
				case XlsChartLineThickness.Narrow:
					return documentModel.UnitConverter.PointsToModelUnits(1);
				case XlsChartLineThickness.Medium:
					return documentModel.UnitConverter.PointsToModelUnits(2);
				case XlsChartLineThickness.Wide:
					return documentModel.UnitConverter.PointsToModelUnits(3);
				default:
					return (int)documentModel.UnitConverter.PointsToModelUnitsF(0.25f);
			}
		}
		/// <summary>
		/// DashDot and DashDotDot map to the long-dash variants, and any other style gives Solid.
		/// </summary>
		private OutlineDashing CalcOutlineDashing() {
			switch (LineStyle) {
				case XlsChartLineStyle.Dot:
					return OutlineDashing.Dot;
				case XlsChartLineStyle.Dash:
					return OutlineDashing.Dash;
				case XlsChartLineStyle.DashDot:
					return OutlineDashing.LongDashDot;
				case XlsChartLineStyle.DashDotDot:
					return OutlineDashing.LongDashDotDot;
				default:
					return OutlineDashing.Solid;
			}
		}
		/// <summary>
		/// LightGray gives 25 percent and DarkGray gives 75 percent; MediumGray and any other style
		/// give 50 percent.
		/// </summary>
		private DrawingPatternType CalcPatternType() {
			switch (LineStyle) {
				case XlsChartLineStyle.LightGray:
					return DrawingPatternType.Pct25;
				case XlsChartLineStyle.DarkGray:
					return DrawingPatternType.Pct75;
				default:
					return DrawingPatternType.Pct50;
			}
		}
		/// <summary>
		/// When Apply is false, CrcValue is set directly to a fixed constant and no bytes are
		/// added. Otherwise bytes are added in a fixed order, and a CRC depends on byte order:
		/// colour index, style code, thickness plus one, the Auto flag, then R, G, B and a trailing
		/// zero.
		/// </summary>
		public void CalcSpCheckSum(MsoCrc32Compute crc32) {
			if (!Apply) {
				crc32.CrcValue = unchecked(-432502358);
			}
			else {
				// The byte cast keeps only the low 8 bits, so index 300 adds 44.
				crc32.Add((byte)LineColorIndex);
				switch (LineStyle) {
					// None, MediumGray and LightGray add the fixed codes 255, 5 and 7, and other
					// styles add their enum value cut to a byte.
					case XlsChartLineStyle.None:
						crc32.Add((byte)255);
						break;
					case XlsChartLineStyle.MediumGray:
						crc32.Add((byte)5);
						break;
					case XlsChartLineStyle.LightGray:
						crc32.Add((byte)7);
						break;
					default:
						crc32.Add((byte)LineStyle);
						break;
				}
				// For example, a Thickness whose value is 1 adds the byte 2.
				crc32.Add((byte)((short)Thickness + 1));
				crc32.Add((byte)(Auto ? 1 : 0));
				crc32.Add(LineColor.R);
				crc32.Add(LineColor.G);
				crc32.Add(LineColor.B);
				crc32.Add((byte)0);
			}
		}
	}
}
