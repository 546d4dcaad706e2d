/*
 * Extension helpers that look up items of an image options collection by name, choose between an
 * item and a default item, and render the chosen item's image. GetImageOptionsByName throws
 * ArgumentException when a name is not in the collection, then passes the item and the default
 * through CombineOptionsCore. The GetImage overloads build on that lookup and always size SVG
 * images with the collection's DefaultOptions.SvgImageSize. They either take a palette provider
 * directly or ask a skin provider for one by object state.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;

namespace CYMENEX.Utils {
	/// <summary>
	/// Ordinal comparison by default; two null strings count as equal.
	/// </summary>
	static class EqualityHelper {
		public static bool AreEqual(string s1, string s2, StringComparison stringComparison = StringComparison.Ordinal)
			=> string.Equals(s1, s2, stringComparison);
	}
	public static class ImageOptionsCollectionExtensions {
		public static TImageOptions GetImageOptionsByName<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, string optionsName)
			where TImageOptions : ImageOptions {
			Guard.ArgumentNotNull(@this, "@this");
			Guard.ArgumentIsNotNullOrEmpty(optionsName, nameof(optionsName));
			var options = @this[optionsName] ?? throw new ArgumentException(null, nameof(optionsName));
			// The fallback here is the collection's DefaultOptions; the overload below uses a
			// second named item instead.
			return CombineOptionsCore(options, @this.DefaultOptions);
		}
		public static TImageOptions GetImageOptionsByName<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, string optionsName, string defaultOptionsName)
			where TImageOptions : ImageOptions {
			Guard.ArgumentNotNull(@this, "@this");
			Guard.ArgumentIsNotNullOrEmpty(optionsName, nameof(optionsName));
			Guard.ArgumentIsNotNullOrEmpty(defaultOptionsName, nameof(defaultOptionsName));
			var options = @this[optionsName] ?? throw new ArgumentException(null, nameof(optionsName));
			var defaultOptions = @this[defaultOptionsName] ?? throw new ArgumentException(null, nameof(defaultOptionsName));
			return CombineOptionsCore(options, defaultOptions);
		}
		public static TImageOptions CombineOptions<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, TImageOptions imageOptions)
			where TImageOptions : ImageOptions {
			return CombineOptions(@this, imageOptions, @this.DefaultOptions);
		}
		public static TImageOptions CombineOptions<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, TImageOptions imageOptions, TImageOptions defaultOptions)
			where TImageOptions : ImageOptions {
			Guard.ArgumentNotNull(imageOptions, nameof(imageOptions));
			Guard.ArgumentNotNull(defaultOptions, nameof(defaultOptions));
			return CombineOptionsCore(imageOptions, defaultOptions);
		}
		public static System.Drawing.Image GetImage<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, string optionsName, ISkinProvider skinProvider, ObjectState state, float? forcedScaleFactor = default)
			where TImageOptions : ImageOptions {
			// SVG size comes from DefaultOptions even when the named item has its own
			// SvgImageSize.
			return GetImageCore(@this.GetImageOptionsByName(optionsName), @this.DefaultOptions.SvgImageSize, skinProvider, state, forcedScaleFactor);
		}
		public static System.Drawing.Image GetImage<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, string optionsName, string defaultOptionsName, ISkinProvider skinProvider, ObjectState state, float? forcedScaleFactor = default)
			where TImageOptions : ImageOptions {
			return GetImageCore(@this.GetImageOptionsByName(optionsName, defaultOptionsName), @this.DefaultOptions.SvgImageSize, skinProvider, state, forcedScaleFactor);
		}
		public static System.Drawing.Image GetImage<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, string optionsName, ISvgPaletteProvider paletteProvider, float? forcedScaleFactor = default)
			where TImageOptions : ImageOptions {
			return GetImageCore(@this.GetImageOptionsByName(optionsName), @this.DefaultOptions.SvgImageSize, paletteProvider, forcedScaleFactor);
		}
		public static System.Drawing.Image GetImage<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this, string optionsName, string defaultOptionsName, ISvgPaletteProvider paletteProvider, float? forcedScaleFactor = default)
			where TImageOptions : ImageOptions {
			return GetImageCore(@this.GetImageOptionsByName(optionsName, defaultOptionsName), @this.DefaultOptions.SvgImageSize, paletteProvider, forcedScaleFactor);
		}
		public static bool HasImage<TImageOptions>(this BaseImageOptionsCollection<TImageOptions> @this) where TImageOptions : ImageOptions {
			// False for an empty collection.
			return @this.Any(x => x.HasImage);
		}
		static System.Drawing.Image GetImageCore<TImageOptions>(TImageOptions imageOptions, Size svgImageSize, ISkinProvider skinProvider, ObjectState state, float? forcedScaleFactor = default) where TImageOptions : ImageOptions {
			// The skin palette is fetched only for SVG images; raster images get a null palette.
			var paletteProvider = imageOptions.HasSvgImage ? skinProvider.GetSvgPalette(state) : null;
			return GetImageCore(imageOptions, svgImageSize, paletteProvider, forcedScaleFactor);
		}
		static System.Drawing.Image GetImageCore<TImageOptions>(TImageOptions imageOptions, Size svgImageSize, ISvgPaletteProvider paletteProvider, float? forcedScaleFactor = default)
			where TImageOptions : ImageOptions {
			// The forced scale factor is applied through the scope object, which is disposed right
			// after GetImage returns.
			using (SafeForcedImageOptionsDpiChange.Create(imageOptions, forcedScaleFactor))
				return imageOptions.GetImage(svgImageSize, true, paletteProvider);
		}
		/// <summary>
		/// Falls back to defaultOptions when options has no SVG and either the default has SVG, or
		/// options has no image while the default has one. Example: options with a raster image and
		/// a default with SVG yields the default; both raster yields options; neither with an image
		/// yields options.
		/// </summary>
		static TImageOptions CombineOptionsCore<TImageOptions>(TImageOptions options, TImageOptions defaultOptions) where TImageOptions : ImageOptions {
			// Same instance, so there is nothing to choose.
			if(options == defaultOptions)
				return options;
			if(!options.HasSvgImage && (defaultOptions.HasSvgImage || (defaultOptions.HasImage && !options.HasImage)))
				return defaultOptions;
			return options;
		}
	}
}
