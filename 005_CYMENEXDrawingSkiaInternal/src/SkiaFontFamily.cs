/*
 * Base for a font family that holds shared face data and resolves a weight, stretch and slant
 * request to one face. Each distinct request is searched once through DXFontSearchHelper. The
 * result is wrapped in a SkiaFontFace together with any simulations the search reports, then
 * cached. Dispose releases the cached faces and empties the cache.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using CYMENEX.Drawing.Internal.Fonts;
using System.Diagnostics;
using CYMENEX.Utils;
using System;

namespace CYMENEX.Drawing.Skia.Internal {
	[DebuggerDisplay("{Name}")]
	internal abstract class SkiaFontFamily : IDXFontFamily {
		public abstract IReadOnlyList<SkiaSharedFontData> Faces { get; }


		public string Name { get; }

		private readonly ConcurrentDictionary<FontFaceKey, DXFontFace> fontFaceCache = new ConcurrentDictionary<FontFaceKey, DXFontFace>();

		protected SkiaFontFamily(string name) {
			Name = name;
		}

		public DXFontFace GetFirstMatchingFontFace(DXFontWeight weight, DXFontStretch fontStretch, DXFontStyleSlant style) {
			var fontFaceKey = new FontFaceKey() {
				FontStretch = fontStretch,
				Style = style,
				Weight = weight
			};
			// Later calls with the same three values return the same face instance without
			// searching again.
			if(!fontFaceCache.TryGetValue(fontFaceKey, out var face)) {
				var searchResult = DXFontSearchHelper<SkiaSharedFontData>.GetFirstMatchingFont(Faces, weight, fontStretch, style);
				face = new SkiaFontFace(searchResult.FontFace, searchResult.FontSimulations);
				fontFaceCache[fontFaceKey] = face;
			}
			return face;
		}
		public IEnumerable<DXFontInfo> GetFontInfos() {
			foreach(var fontFace in Faces)
				yield return new DXFontInfo(fontFace.Win32FamilyName, fontFace.Typeface.IsBold, fontFace.Typeface.IsItalic, fontFace.TTCIndex);
		}
		/// <summary>
		/// Only the cached wrappers are disposed here; the shared data in Faces is left to the
		/// subclass.
		/// </summary>
		public virtual void Dispose() {
			foreach(var kvp in fontFaceCache)
				kvp.Value.Dispose();
			fontFaceCache.Clear();
		}
		/// <summary>
		/// Cache key; the dictionary's default comparer uses this IEquatable implementation, so all
		/// three fields must match.
		/// </summary>
		struct FontFaceKey : IEquatable<FontFaceKey> {
			public DXFontWeight Weight;
			public DXFontStretch FontStretch;
			public DXFontStyleSlant Style;
			public bool Equals(FontFaceKey other) {
				return other.Weight == Weight && other.FontStretch == FontStretch && other.Style == Style;
			}
			public override int GetHashCode() {
				return HashCodeHelper.Calculate((int)Weight, (int)FontStretch, (int)Style);
			}
		}
	}
}
