/*
 * Reads and writes two binary forms of a shading descriptor. The 10-byte form holds explicit RGB
 * fore and back colours plus a 16-bit pattern code. The 2-byte form packs two palette indices and
 * a pattern into one 16-bit value. Both expose ForeColor, BackgroundColor and ShadingPattern, with
 * Empty standing for an automatic colour, and DocShadingDescriptor.Create turns model shading into
 * the 10-byte form through ShadingPatternCalculator.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocShadingDescriptor
	public class DocShadingDescriptor : IDocShadingDescriptor {
		public const byte Size = 10;
		public static DocShadingDescriptor FromByteArray(byte[] data, int startIndex) {
			DocShadingDescriptor result = new DocShadingDescriptor();
			result.Read(data, startIndex);
			return result;
		}
		public static DocShadingDescriptor Create(IxriVik.Model.IColorProvider colorProvider, IxriVik.Model.ShadingInfo info) {
			DocShadingDescriptor data = new DocShadingDescriptor();
			// Nil yields a descriptor with both colours Empty and pattern code 0, without looking
			// up colours or a pattern code.
			if (info.ShadingPattern == IxriVik.Model.ShadingPattern.Nil)
				return data;
			data.ForeColor = IxriVik.Model.ShadingInfo.GetRgbColor(colorProvider, info.ForeColorIndex);
			data.BackgroundColor = IxriVik.Model.ShadingInfo.GetRgbColor(colorProvider, info.BackColorIndex);
			data.ShadingPattern = ShadingPatternCalculator.CalculateShadingPatternCode(info.ShadingPattern);
			return data;
		}
		public DocShadingDescriptor() {
			ForeColor = DXColor.Empty;
			BackgroundColor = DXColor.Empty;
		}
		public Color ForeColor { get; set; }
		public Color BackgroundColor { get; set; }
		public short ShadingPattern { get; set; }
		/// <summary>
		/// Bytes 0–3 are the foreground and 4–7 the background (each red, green, blue, flag; flag
		/// 0xff gives Empty), and bytes 8–9 are the pattern code as Int16.
		/// </summary>
		protected void Read(byte[] data, int startIndex) {
			int red = data[startIndex];
			int green = data[startIndex + 1];
			int blue = data[startIndex + 2];
			int auto = data[startIndex + 3];
			if (auto != 0xff)
				ForeColor = DXColor.FromArgb(red, green, blue);
			else
				ForeColor = DXColor.Empty;
			red = data[startIndex + 4];
			green = data[startIndex + 5];
			blue = data[startIndex + 6];
			auto = data[startIndex + 7];
			if (auto != 0xff)
				BackgroundColor = DXColor.FromArgb(red, green, blue);
			else
				BackgroundColor = DXColor.Empty;
			this.ShadingPattern = BitConverter.ToInt16(data, startIndex + 8);
			// Passes the background's flag byte, so only an automatic background can reset the
			// pattern.
			ValidateShadingPattern(auto);
		}
		/// <summary>
		/// A negative code with an automatic background becomes 0, so -1 (Nil) with background flag
		/// 0xff is read as Clear; with any other flag the negative code is kept.
		/// </summary>
		void ValidateShadingPattern(int auto) {
			if (ShadingPattern < 0 && auto == 0xff)
				ShadingPattern = 0;
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			WriteColor(writer, ForeColor);
			WriteColor(writer, BackgroundColor);
			writer.Write(ShadingPattern);
		}
		/// <summary>
		/// Each colour takes 4 bytes, and an empty or transparent colour is replaced by Empty and
		/// given flag 0xff. Write therefore emits 10 bytes, the size Read consumes.
		/// </summary>
		void WriteColor(BinaryWriter writer, Color color) {
			byte auto = (byte)0;
			if (DXColor.IsTransparentOrEmpty(color)) {
				auto = (byte)0xff;
				color = DXColor.Empty;
			}
			writer.Write(new byte[] { color.R, color.G, color.B, auto } );
		}
	}
	#endregion
	#region DocShadingDescriptor80
	public class DocShadingDescriptor80 : IDocShadingDescriptor {
		public static DocShadingDescriptor80 FromByteArray(byte[] data) {
			return FromByteArray(data, 0);
		}
		public static DocShadingDescriptor80 FromByteArray(byte[] data, int startIndex) {
			DocShadingDescriptor80 result = new DocShadingDescriptor80();
			result.Read(data, startIndex);
			return result;
		}
		public DocShadingDescriptor80() {
			ForeColor = DXColor.Empty;
			BackgroundColor = DXColor.Empty;
		}
		public Color ForeColor { get; set; }
		public Color BackgroundColor { get; set; }
		public short ShadingPattern { get; set; }
		/// <summary>
		/// Bits 0–4 hold the foreground palette index, bits 5–9 the background index and bits 10–15
		/// the pattern, so 0x0C22 gives foreground 2, background 1 and pattern 3. Index 0 means
		/// Empty, and an index past the end of DefaultMSWordColor leaves that colour as the
		/// constructor set it.
		/// </summary>
		protected void Read(byte[] data, int startIndex) {
			short shadingInfo = BitConverter.ToInt16(data, startIndex);
			byte foreColorIndex = (byte)(shadingInfo & 31);
			if(foreColorIndex < DocConstants.DefaultMSWordColor.Length)
				ForeColor = foreColorIndex == 0 ? DXColor.Empty : DocConstants.DefaultMSWordColor[foreColorIndex];
			byte backgroundColorIndex = (byte)((shadingInfo & 992) >> 5);
			if(backgroundColorIndex < DocConstants.DefaultMSWordColor.Length)
				BackgroundColor = backgroundColorIndex == 0 ? DXColor.Empty : DocConstants.DefaultMSWordColor[backgroundColorIndex];
			ShadingPattern = (short)((shadingInfo & 64512) >> 10);
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			Debug.Assert(DocShadingInfoHelper.predefinedMSWordColor.Value.ContainsKey(ForeColor));
			short shadingInfo;
			byte colorIndex;
			// A colour not in the predefined table is written as index 0, which Read turns back
			// into Empty; the Debug.Assert flags this only in debug builds.
			if (!DocShadingInfoHelper.predefinedMSWordColor.Value.TryGetValue(ForeColor, out colorIndex))
				colorIndex = 0;
			shadingInfo = (short)colorIndex;
			Debug.Assert(DocShadingInfoHelper.predefinedMSWordColor.Value.ContainsKey(BackgroundColor));
			if (!DocShadingInfoHelper.predefinedMSWordColor.Value.TryGetValue(BackgroundColor, out colorIndex))
				colorIndex = 0;
			shadingInfo |= (short)(colorIndex << 5);
			// Shifting the pattern into bits 10–15 mirrors Read; the short casts keep only the low
			// 16 bits.
			shadingInfo |= (short)(ShadingPattern << 10);
			writer.Write(BitConverter.GetBytes(shadingInfo));
		}
	}
	#endregion
}
