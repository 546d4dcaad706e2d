/*
 * Indexes a set of Skia font families by family name and builds a second, case-insensitive index
 * keyed by each face's Win32 family name. Subclasses supply the families and handle disposal. The
 * Win32 index is built on the first Win32 lookup and kept until ClearCaches drops it; the next
 * lookup then rebuilds it from the current families.
 */
using System.Collections.Generic;
using System;
using CYMENEX.Drawing.Internal.Fonts;

namespace CYMENEX.Drawing.Skia.Internal {
	internal abstract class SkiaFontCollection : IDXFontCollection, IDXWin32FontCollection<SkiaSharedFontData> {
		private IDictionary<string, DXWin32Family<SkiaSharedFontData>> win32Families;

		protected abstract IDictionary<string, SkiaFontFamily> FontFamilies { get; }

		public abstract void Dispose();

		public IEnumerable<IDXFontFamily> Families => FontFamilies.Values;

		private IDictionary<string, DXWin32Family<SkiaSharedFontData>> Win32Families {
			get {
				if(win32Families == null) win32Families = CreateWin32Families();
				return win32Families;
			}
		}
		/// <summary>
		/// Returns null when no family matches the name.
		/// </summary>
		public IDXFontFamily FindFamily(string familyName) {
			if(FontFamilies.TryGetValue(familyName, out SkiaFontFamily result)) return result;
			return null;
		}
		DXWin32Family<SkiaSharedFontData> IDXWin32FontCollection<SkiaSharedFontData>.FindWin32Family(string win32FamilyName) {
			if(Win32Families.TryGetValue(win32FamilyName, out DXWin32Family<SkiaSharedFontData> result)) return result;
			return null;
		}
		/// <summary>
		/// A face is indexed only when its Win32 name is non-empty and differs case-sensitively
		/// from its family's name. A family whose faces all carry its own name adds nothing here.
		/// Faces with the same Win32 name under different families share one DXWin32Family.
		/// </summary>
		private IDictionary<string, DXWin32Family<SkiaSharedFontData>> CreateWin32Families() {
			var dict = new Dictionary<string, DXWin32Family<SkiaSharedFontData>>(StringComparer.OrdinalIgnoreCase);
			foreach(var fontFamily in FontFamilies.Values) {
				foreach(var fontFace in fontFamily.Faces) {
					string win32fontFamilyName = fontFace.Win32FamilyName;
					if(!string.IsNullOrEmpty(win32fontFamilyName) && fontFamily.Name != win32fontFamilyName) {
						if(!dict.TryGetValue(win32fontFamilyName, out var fontFamily2)) {
							fontFamily2 = new DXWin32Family<SkiaSharedFontData>();
							dict.Add(win32fontFamilyName, fontFamily2);
						}
						fontFamily2.AddFont(fontFace);
					}
				}
			}
			return dict;
		}
		public IEnumerable<DXFontInfo> GetFontsInfo() {
			// Font infos that compare equal, even when they come from different families, are
			// returned once.
			HashSet<DXFontInfo> fonts = new HashSet<DXFontInfo>();
			foreach(var fontFamily in FontFamilies.Values) {
				foreach(var fFontInfo in fontFamily.GetFontInfos()) {
					fonts.Add(fFontInfo);
				}
			}
			return fonts;
		}
		public DXFontFace MatchFaceByWin32Name(string win32Name, DXFontStyle style) {
			return DXWin32FontSearchHelper.MatchFaceByWin32Name(this, win32Name, style);
		}
		protected void ClearCaches() {
			win32Families?.Clear();
			win32Families = null;
		}
	}
}
