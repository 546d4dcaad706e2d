/*
 * Converts between the binary shading pattern codes and the ShadingPattern model values. It also
 * reads and writes the 4-byte colour references used for colours and table borders.
 * ShadingPatternCalculator builds two lookup dictionaries once, in its static constructor, from
 * one list of code/pattern pairs, so both directions come from the same table. DocColorReference
 * and DocTableBorderColorReference each decode red, green, blue and a flag byte. A flag of 0xff
 * means no explicit colour and leaves the colour Empty, and GetBytes sets that flag again for an
 * empty or transparent colour.
 */
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	#region ShadingPatternCalculator
	public static class ShadingPatternCalculator {
		/// <summary>
		/// Source table, kept so the constructor can fill both dictionaries from one list.
		/// </summary>
		readonly static List<ShadingPatternInfo> infos;
		/// <summary>
		/// Lookup from code to pattern, used when reading.
		/// </summary>
		readonly static Dictionary<short, ShadingPattern> shadingPatterns;
		/// <summary>
		/// Lookup from pattern to code, used when writing; if a pattern were listed twice it would
		/// keep the first code.
		/// </summary>
		readonly static Dictionary<ShadingPattern, short> shadingPatternCodes;
		class ShadingPatternInfo  {
			readonly short shadingPatternCode;
			readonly ShadingPattern shadingPattern;
			public ShadingPatternInfo(short shadingPatternCode, ShadingPattern shadingPattern) {
				this.shadingPatternCode = shadingPatternCode;
				this.shadingPattern = shadingPattern;
			}
			public short ShadingPatternCode { get { return shadingPatternCode; } }
			public ShadingPattern ShadingPattern { get { return shadingPattern; } }
		}
		/// <summary>
		/// Codes run 0–25 and 35–61, plus -1 for Nil, which makes 54 entries and matches the
		/// capacity given to each collection; codes 26–34 are not in the table.
		/// </summary>
		static ShadingPatternCalculator() {
		   infos = new List<ShadingPatternInfo>(54);
		   shadingPatternCodes = new Dictionary<ShadingPattern, short>(54);
		   shadingPatterns = new Dictionary<short, ShadingPattern>(54);
		   infos.Add(new ShadingPatternInfo(0, ShadingPattern.Clear));
		   infos.Add(new ShadingPatternInfo(1, ShadingPattern.Solid));
		   infos.Add(new ShadingPatternInfo(2, ShadingPattern.Pct5));
		   infos.Add(new ShadingPatternInfo(3, ShadingPattern.Pct10));
		   infos.Add(new ShadingPatternInfo(4, ShadingPattern.Pct20));
		   infos.Add(new ShadingPatternInfo(5, ShadingPattern.Pct25));
		   infos.Add(new ShadingPatternInfo(6, ShadingPattern.Pct30));
		   infos.Add(new ShadingPatternInfo(7, ShadingPattern.Pct40));
		   infos.Add(new ShadingPatternInfo(8, ShadingPattern.Pct50));
		   infos.Add(new ShadingPatternInfo(9, ShadingPattern.Pct60));
		   infos.Add(new ShadingPatternInfo(10, ShadingPattern.Pct70));
		   infos.Add(new ShadingPatternInfo(11, ShadingPattern.Pct75));
		   infos.Add(new ShadingPatternInfo(12, ShadingPattern.Pct80));
		   infos.Add(new ShadingPatternInfo(13, ShadingPattern.Pct90));
		   infos.Add(new ShadingPatternInfo(14, ShadingPattern.HorzStripe));
		   infos.Add(new ShadingPatternInfo(15, ShadingPattern.VertStripe));
		   infos.Add(new ShadingPatternInfo(16, ShadingPattern.ReverseDiagStripe));
		   infos.Add(new ShadingPatternInfo(17, ShadingPattern.DiagStripe));
		   infos.Add(new ShadingPatternInfo(18, ShadingPattern.HorzCross));
		   infos.Add(new ShadingPatternInfo(19, ShadingPattern.DiagCross));
		   infos.Add(new ShadingPatternInfo(20, ShadingPattern.ThinHorzStripe));
		   infos.Add(new ShadingPatternInfo(21, ShadingPattern.ThinVertStripe));
		   infos.Add(new ShadingPatternInfo(22, ShadingPattern.ThinReverseDiagStripe));
		   infos.Add(new ShadingPatternInfo(23, ShadingPattern.ThinDiagStripe));
		   infos.Add(new ShadingPatternInfo(24, ShadingPattern.ThinHorzCross));
		   infos.Add(new ShadingPatternInfo(25, ShadingPattern.ThinDiagCross));
		   infos.Add(new ShadingPatternInfo(35, ShadingPattern.Pct2));
		   infos.Add(new ShadingPatternInfo(36, ShadingPattern.Pct7));
		   infos.Add(new ShadingPatternInfo(37, ShadingPattern.Pct12));
		   infos.Add(new ShadingPatternInfo(38, ShadingPattern.Pct15));
		   infos.Add(new ShadingPatternInfo(39, ShadingPattern.Pct17));
		   infos.Add(new ShadingPatternInfo(40, ShadingPattern.Pct22));
		   infos.Add(new ShadingPatternInfo(41, ShadingPattern.Pct27));
		   infos.Add(new ShadingPatternInfo(42, ShadingPattern.Pct32));
		   infos.Add(new ShadingPatternInfo(43, ShadingPattern.Pct35));
		   infos.Add(new ShadingPatternInfo(44, ShadingPattern.Pct37));
		   infos.Add(new ShadingPatternInfo(45, ShadingPattern.Pct42));
		   infos.Add(new ShadingPatternInfo(46, ShadingPattern.Pct45));
		   infos.Add(new ShadingPatternInfo(47, ShadingPattern.Pct47));
		   infos.Add(new ShadingPatternInfo(48, ShadingPattern.Pct52));
		   infos.Add(new ShadingPatternInfo(49, ShadingPattern.Pct55));
		   infos.Add(new ShadingPatternInfo(50, ShadingPattern.Pct57));
		   infos.Add(new ShadingPatternInfo(51, ShadingPattern.Pct62));
		   infos.Add(new ShadingPatternInfo(52, ShadingPattern.Pct65));
		   infos.Add(new ShadingPatternInfo(53, ShadingPattern.Pct67));
		   infos.Add(new ShadingPatternInfo(54, ShadingPattern.Pct72));
		   infos.Add(new ShadingPatternInfo(55, ShadingPattern.Pct77));
		   infos.Add(new ShadingPatternInfo(56, ShadingPattern.Pct82));
		   infos.Add(new ShadingPatternInfo(57, ShadingPattern.Pct85));
		   infos.Add(new ShadingPatternInfo(58, ShadingPattern.Pct87));
		   infos.Add(new ShadingPatternInfo(59, ShadingPattern.Pct92));
		   infos.Add(new ShadingPatternInfo(60, ShadingPattern.Pct95));
		   infos.Add(new ShadingPatternInfo(61, ShadingPattern.Pct97));
		   infos.Add(new ShadingPatternInfo(-1, ShadingPattern.Nil));
			int count = infos.Count;
			// Dictionary.Add throws on a repeated code, so every code in the list must be unique;
			// a repeated pattern is tolerated and keeps the code listed first.
			for (int i = 0; i < count; i++) {
				shadingPatterns.Add(infos[i].ShadingPatternCode, infos[i].ShadingPattern);
				if (!shadingPatternCodes.ContainsKey(infos[i].ShadingPattern))
					shadingPatternCodes.Add(infos[i].ShadingPattern, infos[i].ShadingPatternCode);
			}
		}
		/// <summary>
		/// Unknown codes fall back to Clear rather than throwing: code 30 (in the 26–34 gap) or 62
		/// returns ShadingPattern.Clear, while -1 returns Nil.
		/// </summary>
		public static ShadingPattern CalculateShadingPattern(short shadingPatternCode) {
			ShadingPattern result;
			if (!shadingPatterns.TryGetValue(shadingPatternCode, out result))
				result = ShadingPattern.Clear;
			return result;
		}
		/// <summary>
		/// Uses the indexer, so a pattern absent from the table raises KeyNotFoundException instead
		/// of falling back; for example, Pct25 returns 5 and Nil returns -1.
		/// </summary>
		public static short CalculateShadingPatternCode(ShadingPattern shadingPattern) {
			return shadingPatternCodes[shadingPattern];
		}
	}
	#endregion
	#region DocColorReference
	/// <summary>
	/// Holds one colour read from or written as 4 bytes: red, green, blue, then a flag byte.
	/// </summary>
	public class DocColorReference {
		public const int ColorReferenceSize = 4;
		Color color;
		public static DocColorReference FromByteArray(byte[] data, int startIndex) {
			DocColorReference reference = new DocColorReference();
			reference.Read(data, startIndex);
			return reference;
		}
		public DocColorReference() {
			// Empty is the no-colour state; it survives Read when the flag byte is 0xff.
			color = DXColor.Empty;
		}
		public Color Color { get { return color; } set { color = value; } }
		/// <summary>
		/// Reads 4 bytes at startIndex with no bounds check, so the caller must supply
		/// ColorReferenceSize bytes there; bytes 10 20 30 00 give RGB(10,20,30), while 10 20 30 FF
		/// leave the colour Empty.
		/// </summary>
		protected void Read(byte[] data, int startIndex) {
			int red = data[startIndex];
			int green = data[startIndex + 1];
			int blue = data[startIndex + 2];
			int auto = data[startIndex + 3];
			if (auto != 0xff)
				color = DXColor.FromArgb(red, green, blue);
		}
		public byte[] GetBytes() {
			// Red, green and blue are still taken from Color, so an Empty colour is written as its
			// own components followed by 0xff.
			byte auto = DXColor.IsTransparentOrEmpty(Color) ? (byte)0xff : (byte)0x00;
			return new byte[] { Color.R, Color.G, Color.B, auto };
		}
	}
	#endregion
	#region DocTableBorderColorReference
	/// <summary>
	/// Same 4-byte layout as DocColorReference, but it keeps the raw flag byte and also recognises
	/// a no-border marker.
	/// </summary>
	public class DocTableBorderColorReference {
		public const int ColorReferenceSize = 4;
		Color color;
		/// <summary>
		/// Raw fourth byte from the last Read; it stays 0 on an instance that was never read, so
		/// IsAuto is then false.
		/// </summary>
		int auto;
		public static DocTableBorderColorReference FromByteArray(byte[] data, int startIndex) {
			DocTableBorderColorReference reference = new DocTableBorderColorReference();
			reference.Read(data, startIndex);
			return reference;
		}
		public Color Color { get { return color; } set { color = value; } }
		public bool IsAuto { get { return auto == 0xff; } }
		public bool NoBorder { get; set; }
		protected void Read(byte[] data, int startIndex) {
			int red = data[startIndex];
			int green = data[startIndex + 1];
			int blue = data[startIndex + 2];
			auto = data[startIndex + 3];
			// With flag 0xff the colour stays Empty, and if the three colour bytes are also 0xff
			// the reference is marked NoBorder: FF FF FF FF gives NoBorder true, while 00 00 00 FF
			// gives an automatic colour with NoBorder false.
			if (auto == 0xff) {
				color = DXColor.Empty;
				NoBorder = red == 0xff && green == 0xff && blue == 0xff;
			}
			else
				Color = DXColor.FromArgb(red, green, blue);
		}
		public byte[] GetBytes() {
			// Only the colour decides the flag byte here; NoBorder and the stored auto byte are
			// not consulted.
			byte auto = DXColor.IsTransparentOrEmpty(Color) ? (byte)0xff : (byte)0x00;
			return new byte[] { Color.R, Color.G, Color.B, auto };
		}
	}
	#endregion
}
