/*
 * Reads sfnt tables from a Skia typeface and derives the per-face data the drawing layer needs.
 * SkiaFontHelpers parses the hhea, OS/2, name and cmap tables, returns null for an absent table,
 * and derives character ranges and script flags. SkiaSharedFontData wraps one SKTypeface and
 * computes metrics, flags, Win32 name, collection index, ranges, kern presence and a HarfBuzz face
 * on first access, each through a Lazy, so each is built once. Disposing it disposes the typeface.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Drawing.Internal.Fonts.Sfnt;
using CYMENEX.Drawing.Internal.Fonts.CrossPlatform;
using SkiaSharp;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using SkiaSharp.HarfBuzz;
using HarfBuzzSharp;

namespace CYMENEX.Drawing.Skia.Internal {
	static class SkiaFontHelpers {
		const int ComplexScriptUnicodeRanges = 0x2800;
		const int CjkUnicodeRanges2 = 0x28C00000;
		const int CjkUnicodeRanges3 = 0x2;
		public static SfntHheaTable GetHHeaTable(this SKTypeface typeface) {
			return typeface.TryGetTableData(SfntTags.HHea.ToUInt(), out var hhead) ? new SfntHheaTable(hhead) : null;
		}
		public static SfntOS2Table GetOS2Table(this SKTypeface typeface) {
			return typeface.TryGetTableData(SfntTags.OS2.ToUInt(), out var os2) ? new SfntOS2Table(os2) : null;
		}
		public static SfntNameTable GetNameTable(this SKTypeface typeface) {
			return typeface.TryGetTableData(SfntTags.Name.ToUInt(), out var name) ? new SfntNameTable(name) : null;
		}
		/// <summary>
		/// Preferred (platform, encoding) pairs for the cmap subtable, tried in this order.
		/// </summary>
		static readonly IList<Tuple<SfntPlatformID, ushort>> cmapTablePriority = new Tuple<SfntPlatformID, ushort>[] {
			Tuple.Create(SfntPlatformID.Windows, (ushort)10),
			Tuple.Create(SfntPlatformID.Windows, (ushort)1),
			Tuple.Create(SfntPlatformID.Unicode, (ushort)6),
			Tuple.Create(SfntPlatformID.Unicode, (ushort)4),
			Tuple.Create(SfntPlatformID.Unicode, (ushort)3),
			Tuple.Create(SfntPlatformID.Unicode, (ushort)2),
			Tuple.Create(SfntPlatformID.Unicode, (ushort)1),
			Tuple.Create(SfntPlatformID.Unicode, (ushort)0)
		};
		/// <summary>
		/// For each pair in priority order, parses the first matching subtable. A subtable that
		/// fails to parse or has format 13 or above is skipped, and the next pair is tried. Returns
		/// null when nothing qualifies.
		/// </summary>
		static SfntCmapTableEntry GetBestUnicodeEntry(byte[] tableData) {
			var table = new SfntCmapTable(tableData);
			for(int i = 0; i < cmapTablePriority.Count; i++) {
				var entry = table.Entries.FirstOrDefault(e => e.PlatformID == cmapTablePriority[i].Item1 && e.EncodingID == cmapTablePriority[i].Item2);
				if(entry != null) {
					var result = table.GetEntry(tableData, entry);
					if(result != null && result.Format < 13) return result;
				}
			}
			return null;
		}
		/// <summary>
		/// Turns the chosen cmap subtable into inclusive code ranges. Returns null when there is no
		/// cmap, no usable subtable, or a format not handled below.
		/// </summary>
		public static IList<DXCharRange> CreateCharacterRanges(SKTypeface typeface) {
			if(!typeface.TryGetTableData(SfntTags.Cmap.ToUInt(), out var cmapData)) return null;
			var cmapEntry = GetBestUnicodeEntry(cmapData);
			if(cmapEntry == null) return null;
			if(cmapEntry.Format == 4) {
				var unicodeEntry = (SfntCmapTableFormat4Entry)cmapEntry;
				var list = new List<DXCharRange>(unicodeEntry.StartCode.Length);
				for(int i = 0; i < unicodeEntry.StartCode.Length; i++) {
					// Segments that start at 0xFFFF are left out.
					if(unicodeEntry.StartCode[i] != 0xFFFF) list.Add(new DXCharRange(unicodeEntry.StartCode[i], unicodeEntry.EndCode[i]));
				}
				return list;
			}else if(cmapEntry.Format == 0) {
				return new[] { new DXCharRange(0, 256) };
			}else if(cmapEntry.Format == 2) {
				var entries = (SfntCmapTableFormat2Entry)cmapEntry;
				// Each subheader covers EntryCount codes starting at FirstCode, so FirstCode 0x20
				// with 95 entries gives 0x20 to 0x7E.
				return entries.SubHeaders.Select(s => new DXCharRange(s.FirstCode, s.FirstCode + s.EntryCount - 1)).ToList();
			}else if(cmapEntry.Format == 6) {
				var entries = (SfntCmapTableFormat6Entry)cmapEntry;
				return new[] { new DXCharRange((ushort)entries.FirstCode, entries.FirstCode + entries.EntryCount - 1) };
			}else if(cmapEntry.Format == 8) {
				var entries = (SfntCmapTableFormat8Entry)cmapEntry;
				var list = new List<DXCharRange>(entries.Groups.Length);
				for(int i = 0; i < entries.Groups.Length; i++)
					list.Add(new DXCharRange((int)entries.Groups[i].StartCharCode, (int)entries.Groups[i].EndCharCode));
				return list;
			}else if(cmapEntry.Format == 10) {
				var entries = (SfntCmapTableFormat10Entry)cmapEntry;
				// Start 0x10000 with NumChars 16 ends at 0x1000F.
				return new[] { new DXCharRange((int)entries.StartCharCode, (int)(entries.StartCharCode + entries.NumChars) - 1) };
			}else if(cmapEntry.Format == 12) {
				var entries = (SfntCmapTableFormat12Entry)cmapEntry;
				var list = new List<DXCharRange>(entries.Groups.Length);
				for(int i = 0; i < entries.Groups.Length; i++)
					list.Add(new DXCharRange((int)entries.Groups[i].StartCharCode, (int)entries.Groups[i].EndCharCode));
				return list;
			}
			return null;
		}
		/// <summary>
		/// Both flag checks return false for a missing OS/2 table.
		/// </summary>
		public static bool IsComplexScript(this SfntOS2Table os2) {
			return os2 != null && ((int)os2.UnicodeRange1 & ComplexScriptUnicodeRanges) != 0;
		}
		public static bool IsCjk(this SfntOS2Table os2) {
			if(os2 != null) {
				if(((int)os2.UnicodeRange2 & CjkUnicodeRanges2) != 0) return true;
				if(((int)os2.UnicodeRange3 & CjkUnicodeRanges3) != 0) return true;
			}
			return false;
		}
	}
	class SkiaSharedFontData : IFontFace {
#pragma warning disable IDE1006
		struct SharedInfo {
			public DXFontMetrics Metrics { get; }
			public bool IsCjk { get; }
			public bool IsComplexScript { get; }
			public byte[] Panose { get; }
			public SharedInfo(DXFontMetrics metrics, bool isCjk, bool isComplexScript, byte[] panose) {
				Metrics = metrics;
				IsCjk = isCjk;
				IsComplexScript = isComplexScript;
				Panose = panose;
			}
		}
		/// <summary>
		/// Owns the objects HarfBuzz shaping needs: a stream over the font data, a blob over it, a
		/// face at the typeface's collection index, and a font. Dispose releases them in reverse
		/// order of creation.
		/// </summary>
		struct HarfBuzzFaceData : IDisposable {
			readonly SKStreamAsset stream;
			readonly Blob blob;
			readonly Face face;
			public Font Font { get; }
			public int UnitsPerEm { get; }
			public HarfBuzzFaceData(SKTypeface typeface) {
				UnitsPerEm = typeface.UnitsPerEm;
				stream = typeface.OpenStream(out int index);
				blob = stream.ToHarfBuzzBlob();
				face = new Face(blob, index) {
					UnitsPerEm = UnitsPerEm
				};
				Font = new Font(face);
			}
			public void Dispose() {
				Font.Dispose();
				face.Dispose();
				blob.Dispose();
				stream.Dispose();
			}
		}
#pragma warning restore IDE1006
		readonly SKTypeface typeface;
		readonly DXFontDescriptor descriptor;
		readonly Lazy<SharedInfo> info;
		readonly Lazy<string> win32FamilyName;
		readonly Lazy<IList<DXCharRange>> characterRanges;
		readonly Lazy<HarfBuzzFaceData> harfBuzzFace;
		readonly Lazy<int> ttcIndex;
		readonly Lazy<bool> hasKernTable;
		static int GetHheaLineSpacing(SfntHheaTable hhea) {
			// Abs makes the sum independent of the descender's sign: ascender 900, descender -250
			// and gap 50 give 1200.
			if(hhea != null) return hhea.Ascender + Math.Abs(hhea.Descender) + hhea.LineGap;
			return 0;
		}
		/// <summary>
		/// Takes em-unit metrics from the best available source. OS/2 typo values are used when the
		/// use-typo-metrics bit is set, otherwise OS/2 Win values. Without OS/2 it uses hhea, and
		/// Skia's own metrics when neither table exists. Underline values always come from Skia.
		/// </summary>
		static DXFontMetrics CreateMetrics(SKTypeface typeface, SfntOS2Table os2, SfntHheaTable hhea) {
			using(var paint = new SKPaint()) {
				paint.Typeface = typeface;
				// Setting the text size to UnitsPerEm makes Skia report metrics in font units,
				// matching the table values.
				paint.TextSize = typeface.UnitsPerEm;
				var metrics = paint.FontMetrics;
				DXFontMetrics.Builder builder = new DXFontMetrics.Builder() {
					UnitsPerEm = typeface.UnitsPerEm
				};
				if(os2 != null) {
					if((os2.Selection & SfntFontSelection.UseTypoMetrics) != 0) {
						builder.EmAscent = os2.TypoAscender;
						// Negating the descender gives a positive depth: ascender 800, descender
						// -200 and gap 90 give ascent 800, descent 200 and spacing 1090.
						builder.EmDescent = -os2.TypoDescender;
						builder.EmLineSpacing = builder.EmAscent + builder.EmDescent + os2.TypoLineGap;
						builder.HasTypoMetrics = true;
					}else {
						builder.EmAscent = os2.WinAscent;
						builder.EmDescent = os2.WinDescent;
						// Spacing is the larger of the two sums; hhea 1100 against Win
						// 900+250=1150 gives 1150.
						builder.EmLineSpacing = Math.Max(GetHheaLineSpacing(hhea), os2.WinAscent + os2.WinDescent);
					}
					builder.StrikeoutPosition = os2.StrikeoutPosition;
					builder.StrikeoutSize = os2.StrikeoutSize;
					builder.SubscriptSize = new Size(os2.SubscriptXSize, os2.SubscriptYSize);
					// Only the subscript Y offset is negated; the superscript offset is stored as
					// read.
					builder.SubscriptOffset = new Point(os2.SubscriptXOffset, -(os2.SubscriptYOffset));
					builder.SuperscriptOffset = new Point(os2.SuperscriptXOffset, os2.SuperscriptYOffset);
					builder.SuperscriptSize = new Size(os2.SuperscriptXSize, os2.SuperscriptYSize);
				}else if(hhea != null) {
					builder.EmAscent = hhea.Ascender;
					builder.EmDescent = -hhea.Descender;
					builder.EmLineSpacing = GetHheaLineSpacing(hhea);
				}else {
					// Skia reports ascent as negative above the baseline, so it is negated; the
					// results are truncated to int.
					builder.EmAscent = (int)-metrics.Ascent;
					builder.EmDescent = (int)metrics.Descent;
					builder.EmLineSpacing = (int)(-metrics.Ascent + metrics.Descent + metrics.Leading);
				}
				builder.UnderlinePosition = -(int)metrics.UnderlinePosition.GetValueOrDefault();
				builder.UnderlineSize = (int)metrics.UnderlineThickness.GetValueOrDefault();
				return new DXFontMetrics(builder);
			}
		}
		public SKTypeface Typeface => typeface;
		public string FamilyName => descriptor.FamilyName;
		public DXFontWeight Weight => descriptor.Weight;
		public DXFontStretch Stretch => descriptor.Stretch;
		public DXFontStyleSlant Slant => descriptor.Slant;
		public bool IsCjk => info.Value.IsCjk;
		public bool IsComplexScript => info.Value.IsComplexScript;
		public byte[] Panose => info.Value.Panose;
		public DXFontMetrics Metrics => info.Value.Metrics;
		/// <summary>
		/// Falls back to the typeface's family name when the name table yields no family name.
		/// </summary>
		public string Win32FamilyName => win32FamilyName.Value ?? FamilyName;
		public int TTCIndex => ttcIndex.Value;
		public IList<DXCharRange> CharacterRanges => characterRanges.Value;
		public bool HasKernTable => hasKernTable.Value;
		public SkiaSharedFontData(SKTypeface typeface) {
			this.typeface = typeface;
			this.descriptor = new DXFontDescriptor(typeface.FamilyName, (DXFontWeight)typeface.FontWeight, typeface.FontSlant.ToDXFontSlant(), (DXFontStretch)typeface.FontWidth);
			this.info = new Lazy<SharedInfo>(CreateSharedInfo);
			this.ttcIndex = new Lazy<int>(CreateTTCIndex);
			this.harfBuzzFace = new Lazy<HarfBuzzFaceData>(CreateHarfBuzzFace);
			this.win32FamilyName = new Lazy<string>(CreateWin32FamilyName);
			this.characterRanges = new Lazy<IList<DXCharRange>>(CreateCharacterRanges);
			// True only when the tag list can be read and includes kern.
			this.hasKernTable = new Lazy<bool>(() => Typeface.TryGetTableTags(out var tags) && tags.Contains(SfntTags.Kern.ToUInt()));
		}
		public ICrossPlatformShaper CreateFontShaper() {
			var hb = harfBuzzFace.Value;
			return new SkiaHarfBuzzShaper(hb.Font, hb.UnitsPerEm);
		}
		private IList<DXCharRange> CreateCharacterRanges() {
			return SkiaFontHelpers.CreateCharacterRanges(typeface);
		}
		private string CreateWin32FamilyName() {
			return typeface.GetNameTable().GetName(SfntNameID.FontFamilyName);
		}
		private HarfBuzzFaceData CreateHarfBuzzFace() {
			return new HarfBuzzFaceData(typeface);
		}
		/// <summary>
		/// Without an OS/2 table both script flags are false and Panose is null.
		/// </summary>
		private SharedInfo CreateSharedInfo() {
			var os2 = typeface.GetOS2Table();
			return new SharedInfo(CreateMetrics(typeface, os2, typeface.GetHHeaTable()), os2.IsCjk(), os2.IsComplexScript(), os2?.Panose);
		}
		private int CreateTTCIndex() {
			// A typeface with no tables reports index 0 without opening a stream. Otherwise the
			// stream is opened only to read its collection index and is closed at once.
			if(typeface.TableCount == 0) return 0;
			using(typeface.OpenStream(out int ttcIndex)) {
				return ttcIndex;
			}
		}
		public void Dispose() {
			typeface.Dispose();
		}
	}
}
