/*
 * Builds merged SVG color palettes, either skin-wide for an object state or for one skin element
 * and product, and adapts a palette to an image colorization mode. Results are cached per thread,
 * keyed by skin name, state, element name and product id, and ResetCache clears only the calling
 * thread's cache. GetCommonSvgPalette finds the cache key of an element palette and replays it
 * through the skin-wide lookup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Design;
using System.Drawing.Imaging;

namespace CYMENEX.Utils.Svg {
	public static class SvgPaletteHelper {
		/// <summary>
		/// ThreadStatic gives each thread its own dictionary, which PaletteCache creates lazily
		/// because a field initializer would run for one thread only.
		/// </summary>
		[ThreadStatic]
		static Dictionary<PaletteCacheKey, SvgPalette> paletteCacheCore;
		static string DisabledState = "Disabled";

		static Dictionary<PaletteCacheKey, SvgPalette> PaletteCache {
			get {
				if(paletteCacheCore == null)
					paletteCacheCore = new Dictionary<PaletteCacheKey, SvgPalette>();
				return paletteCacheCore;
			}
		}

		/// <summary>
		/// Cache key whose equality compares skin, state, element and product, so keys with a
		/// colliding hash stay separate cache entries.
		/// </summary>
		sealed class PaletteCacheKey : ISkinProvider {
			readonly int hashCode;
			readonly string skinElementName;
			readonly string productId;

			public PaletteCacheKey(string skinName, object state)
				: this(skinName, state, string.Empty, string.Empty) {
			}

			public PaletteCacheKey(string skinName, object state, string skinElementName, string productId) {
				// Names are concatenated before hashing, so different splits of the same text
				// share a hash. With a name hash of 2 and a state hash of 5, the result is 2 * 17
				// ^ 5 = 34 ^ 5 = 39, because * binds tighter than ^.
				string sumOfNames = skinName + skinElementName + productId;
				this.hashCode = sumOfNames.GetHashCode() * 17 ^ state.GetHashCode();
				this.SkinName = skinName;
				this.State = state;
				this.skinElementName = skinElementName;
				this.productId = productId;
			}

			public string SkinName { get; set; }
			public object State { get; set; }

			public override int GetHashCode() {
				return hashCode;
			}

			public override bool Equals(object obj) {
				PaletteCacheKey other = obj as PaletteCacheKey;
				if(other == null)
					return false;
				return EqualsCore(this, other);
			}

			static bool EqualsCore(PaletteCacheKey svgPaletteKey1, PaletteCacheKey svgPaletteKey2) {
				if(svgPaletteKey1 == null || svgPaletteKey2 == null)
					return svgPaletteKey1 == null && svgPaletteKey2 == null;
				return svgPaletteKey1.GetHashCode() == svgPaletteKey2.GetHashCode()
					&& string.Equals(svgPaletteKey1.SkinName, svgPaletteKey2.SkinName)
					&& object.Equals(svgPaletteKey1.State, svgPaletteKey2.State)
					&& string.Equals(svgPaletteKey1.skinElementName, svgPaletteKey2.skinElementName)
					&& string.Equals(svgPaletteKey1.productId, svgPaletteKey2.productId);
			}
		}

		public static ISvgPaletteProvider GetSvgPalette(ISkinProvider provider, ObjectState state) {
			// The cast selects the object overload; without it the call would bind to this
			// ObjectState overload again and recurse without end.
			return GetSvgPalette(provider, (object)TrimState(state));
		}
		/// <summary>
		/// Reduces a combined state to one flag in the priority Pressed, Hot, Selected, Disabled;
		/// Hot | Disabled becomes Hot, and a state with none of these flags passes through
		/// unchanged.
		/// </summary>
		static ObjectState TrimState(ObjectState state) {
			if((state & ObjectState.Pressed) != 0)
				return ObjectState.Pressed;
			if((state & ObjectState.Hot) != 0)
				return ObjectState.Hot;
			if((state & ObjectState.Selected) != 0)
				return ObjectState.Selected;
			if((state & ObjectState.Disabled) != 0)
				return ObjectState.Disabled;
			return state;
		}
		static ISvgPaletteProvider GetSvgPalette(PaletteCacheKey fullKey) {
			// The key serves as the provider, and the public overload builds a new key from its
			// SkinName and State only, dropping element and product.
			return GetSvgPalette(fullKey, fullKey.State);
		}
		public static ISvgPaletteProvider GetSvgPalette(ISkinProvider provider, object state) {
			if(provider == null)
				return null;
			var key = new PaletteCacheKey(provider.SkinName, state);
			SvgPalette result;
			if(!PaletteCache.TryGetValue(key, out result)) {
				result = new SvgPalette();
				// Any state whose text contains "Disabled", ignoring case, looks up the Disabled
				// palette instead of its own.
				result.DisabledPalette = state.ToString().IndexOf(DisabledState, StringComparison.OrdinalIgnoreCase) >= 0;
				var paletteDictionary = CommonSkins.GetSkin(provider).SvgPalettes;
				// A skin without SVG palettes gets an empty palette that is not cached, so each
				// such call builds a new one.
				if(paletteDictionary == null || paletteDictionary.Count == 0)
					return result;
				var statePalette = paletteDictionary.FindPalette(result.DisabledPalette ? DisabledState : state);
				var normalPalette = paletteDictionary[ObjectState.Normal];
				result = result.Merge(statePalette != null ? statePalette.Merge(normalPalette) : normalPalette);
				if(result != null) {
					if(normalPalette != null)
						result.GetCommonSkin = normalPalette.GetCommonSkin;
					PaletteCache.Add(key, result);
				}
			}
			return result;
		}
		public static ISvgPaletteProvider EnsureColorizationMode(ISvgPaletteProvider palette, SvgImageColorizationMode svgImageColorizationMode) {
			var svgPalette = palette as SvgPalette;
			// With None no palette is returned, except that a disabled palette becomes the shared
			// empty disabled palette.
			if(svgImageColorizationMode == SvgImageColorizationMode.None) {
				if(svgPalette != null && svgPalette.DisabledPalette)
					return SvgPalette.EmptyDisabledSvgPalette;
				return null;
			}
			if(svgImageColorizationMode == SvgImageColorizationMode.CommonPalette) {
				if(svgPalette == null)
					return palette;
				// In this helper Full is set by the element-level lookup, and under CommonPalette
				// such a palette is swapped for the skin-wide palette of the same skin and state;
				// other palettes and modes pass through unchanged.
				if(svgPalette.Full)
					return GetCommonSvgPalette(svgPalette);
			}
			return palette;
		}
		public static bool HasSvgPalette(ISkinProvider provider, string stateName, SkinProductId id, string skinElementName) {
			if(provider == null)
				return false;
			var commonSkin = SkinManager.Default.GetSkin(SkinProductId.Common, provider);
			var skin = SkinManager.Default.GetSkin(id, provider);
			SkinElement el = skin != null ? skin[skinElementName] : null;
			// The element's own palette for the state is checked first, then the common skin's
			// palette for that state.
			if(el != null && el.SvgPalettes[stateName] != null)
				return true;
			return commonSkin.SvgPalettes[stateName] != null;
		}
		public static ISvgPaletteProvider GetElementSvgPalette(ISkinProvider provider, ObjectState state, ImageOptions imageOptions) {
			var skinProvider = imageOptions as ISkinElementDataProvider;
			// Options that name a skin element get the element-level palette under the trimmed
			// state's name; other options fall back to the skin-wide palette.
			if(skinProvider != null)
				return GetElementSvgPalette(provider, TrimState(state).ToString(), skinProvider.ProductId, skinProvider.ElementName);
			else
				return GetSvgPalette(provider, state);
		}
		public static ISvgPaletteProvider GetElementSvgPalette(ISkinProvider provider, string stateName, SkinProductId id, string skinElementName) {
			if(provider == null)
				return null;
			PaletteCacheKey key = new PaletteCacheKey(provider.SkinName, stateName, skinElementName, id.ToString());
			SvgPalette result;
			if(!PaletteCache.TryGetValue(key, out result)) {
				result = new SvgPalette();
				result.DisabledPalette = stateName.ToString().IndexOf(DisabledState, StringComparison.OrdinalIgnoreCase) >= 0;
				var commonSkin = SkinManager.Default.GetSkin(SkinProductId.Common, provider);
				var skin = SkinManager.Default.GetSkin(id, provider);
				SkinElement el = skin != null ? skin[skinElementName] : null;
				SvgPaletteDictionary skinElementPaletteDictionary = el != null ? el.SvgPalettes : null;
				SvgPaletteDictionary commonSkinElementPaletteDictionary = commonSkin.SvgPalettes;
				// Without common palettes, the result is either the element's state and Normal
				// palettes or an empty palette, and neither is cached.
				if(commonSkinElementPaletteDictionary == null || commonSkinElementPaletteDictionary.Count == 0) {
					if(skinElementPaletteDictionary != null && skinElementPaletteDictionary.Count != 0)
						return GetOnlyElementPalette(skinElementPaletteDictionary, commonSkin, stateName);
					else return result;
				}
				// Falls back to the skin-wide lookup with the state name as a string, which is
				// cached under a different key than the ObjectState value of the same name.
				if(skinElementPaletteDictionary == null || skinElementPaletteDictionary.Count == 0)
					return GetSvgPalette(provider, stateName);
				result.GetCommonSkin = () => commonSkin;
				SvgPalette normalCommonPalette = commonSkinElementPaletteDictionary[ObjectState.Normal];
				SvgPalette stateSkinElementPalette = skinElementPaletteDictionary[stateName];
				SvgPalette normalSkinElementPalette = skinElementPaletteDictionary[ObjectState.Normal];
				SvgPalette stateCommonPalette = commonSkinElementPaletteDictionary[stateName];
				// Merge order: element palette for the state, element Normal, common palette for
				// the state, common Normal.
				result = result.Merge(stateSkinElementPalette);
				result = result.Merge(normalSkinElementPalette);
				result = result.Merge(stateCommonPalette);
				result = result.Merge(normalCommonPalette);
				PaletteCache.Add(key, result);
				// Full is set on the object already stored in the cache, so the cached entry
				// carries it as well.
				result.Full = true;
			}
			return result;
		}
		static ISvgPaletteProvider GetOnlyElementPalette(SvgPaletteDictionary skinElementPaletteDictionary, Skin commonSkin, string stateName) {
			SvgPalette result = new SvgPalette();
			result.GetCommonSkin = () => commonSkin;
			SvgPalette stateSkinElementPalette = skinElementPaletteDictionary[stateName];
			SvgPalette normalSkinElementPalette = skinElementPaletteDictionary[ObjectState.Normal];
			result = result.Merge(stateSkinElementPalette);
			return result.Merge(normalSkinElementPalette);
		}
		public static void ResetCache() {
			PaletteCache.Clear();
		}
		internal static ISvgPaletteProvider GetCommonSvgPalette(SvgPalette palette) {
			// The cache is scanned for this palette; a palette built on an uncached path has no
			// key and is returned unchanged.
			var item = PaletteCache.FirstOrDefault(x => x.Value == palette).Key;
			return item != null ? GetSvgPalette(item) : palette;
		}

		[EditorBrowsable(EditorBrowsableState.Never), DXBrowsable(false)]
		public static bool IsDarkPalette(SvgPalette svgPalette) {
			// "Paint" is read first and "Background 0" is the fallback; with neither, the palette
			// counts as light. Dark means R, G and B are all below 120, so (100, 110, 119) is dark
			// and (100, 130, 50) is not.
			SvgColor color = svgPalette["Paint"] ?? svgPalette["Background 0"];
			if(color == null)
				return false;
			return color.Value.R < 120 && color.Value.G < 120 && color.Value.B < 120;
		}
	}
}
