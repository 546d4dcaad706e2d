/*
 * Computes a CRC32 checksum over a binary snapshot of text formatting. The font, transparency,
 * rotation, alignment and reading order are written to a memory stream in a fixed order, and the
 * resulting bytes are fed to MsoCrc32Compute. Two inputs give the same value only when every
 * written byte matches, so changing the write order or the field widths changes every checksum.
 */
using System;
using System.Linq;
using System.Text;
using CYMENEX.Data.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public static class XlsTextPropertiesCheckSumCalculator {
		public static int Calculate(IXlsTextPropertiesContainer properties, 
			IFontInfo fontInfo,StyleSheet styleSheet, TextContainerType containerType) {
			MsoCrc32Compute calculator = new MsoCrc32Compute();
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
				using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream)) {
					WriteFontCheckSum(writer, fontInfo, styleSheet);
					writer.Write(properties.IsTransparent? 0x10D : 0x20D);
					// Rotation is reduced to the single byte that GetTrot derives from the
					// vertical-text setting and the angle.
					writer.Write((byte)XlsChartTextRotationHelper.GetTrot(properties.VerticalText, properties.RotationAngle));
					WriteAlignment(writer, containerType, properties.HorizontalAlignment, properties.VerticalAlignment); 
					writer.Write((byte)properties.TextReadingOrder);
					calculator.Add(stream.ToArray());
				}
			}
			return calculator.CrcValue;
		}

		/// <summary>
		/// A null font writes nothing, so the checksum then covers only the fields written after
		/// it.
		/// </summary>
		static void WriteFontCheckSum(System.IO.BinaryWriter writer, IFontInfo fontInfo, StyleSheet styleSheet) {
			if (fontInfo == null)
				return;
			writer.Write(XLStringEncoder.GetBytes(fontInfo.Name, true));
			// Size is multiplied by 20 and truncated, e.g. 11 becomes 220 and 10.5 becomes 210.
			writer.Write((int)(fontInfo.Size * 20));
			writer.Write(GetFontFlags(fontInfo));
			// Weight 700 when bold, 400 otherwise.
			writer.Write((short)(fontInfo.Bold ? 0x2BC : 0x190));
			writer.Write((short)fontInfo.Script);
			writer.Write((byte)fontInfo.Underline);
			writer.Write((byte)fontInfo.FontFamily);
			writer.Write((byte)fontInfo.Charset);
			writer.Write((byte)0);//Reserved
			// The font color is resolved through the palette and written as RGB.
			XlsLongRGB.Write(writer, styleSheet.Palette[fontInfo.ColorIndex]);
		}

		/// <summary>
		/// Gathers the style flags into one bit layout, then moves them into a second one. Each
		/// step result ^= (result ^ x) &amp; mask copies the masked bit of x into result. Italic
		/// stays at bit 1, strikethrough moves from bit 3 to 7, outline from 4 to 3, shadow from 5
		/// to 4, condense from 6 to 5, and extend from 7 to 6. The single-underline bit 0x04 is not
		/// carried over. For example, italic plus outline (0x12) gives 0x0A.
		/// </summary>
		static int GetFontFlags(IFontInfo fontInfo) {
			int data = 0;
			if (fontInfo.Italic)
				data |= 0x02;
			if (fontInfo.Underline == CYMENEX.Export.Xl.XlUnderlineType.Single)
				data |= 0x04;
			if (fontInfo.StrikeThrough)
				data |= 0x08;
			if (fontInfo.Outline)
				data |= 0x10;
			if (fontInfo.Shadow)
				data |= 0x20;
			if (fontInfo.Condense)
				data |= 0x40;
			if (fontInfo.Extend)
				data |= 0x80;
			int result = 0;
			result ^= (result ^ data) & (1 << 1);
			result ^= (result ^ (data << 4)) & (1 << 7);
			result ^= (result ^ (data >> 1)) & (1 << 4);
			result ^= (result ^ (data >> 1)) & (1 << 3);
			result ^= (result ^ (data >> 1)) & (1 << 5);
			result ^= (result ^ (data >> 1)) & (1 << 6);
			return result;
		}

		/// <summary>
		/// Axis-argument text writes the horizontal alignment followed by a zero, plain text writes
		/// both alignments, and every other container writes two zeros.
		/// </summary>
		static void WriteAlignment(System.IO.BinaryWriter writer, TextContainerType containerType, 
			Office.Drawing.DrawingTextAlignmentType horizontalAlignment, Office.DrawingML.DrawingTextAnchoringType verticalAlignment) {
			switch (containerType) {
				case TextContainerType.AxisArgument:
					writer.Write(XlsCommandChartText.DrawingTextAlignmentTypeToHorizontalText(horizontalAlignment));
					writer.Write(0);
					break;
				case TextContainerType.Text:
					writer.Write(XlsCommandChartText.DrawingTextAlignmentTypeToHorizontalText(horizontalAlignment));
					writer.Write(XlsCommandChartText.DrawingTextAnchoringTypeToVerticalText(verticalAlignment));
					break;
				default:
					writer.Write(0);
					writer.Write(0);
					break;
			}
		}
	}
}
