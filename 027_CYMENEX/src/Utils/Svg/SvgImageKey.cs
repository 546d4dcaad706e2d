/*
 * Acts as a value-equality key for an SVG image. Two keys match when name, width, height, custom
 * color and palette provider all match, and GetHashCode combines the same five values so that
 * equal keys hash alike.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils.Svg {
	public sealed class SvgImageKey: IEquatable<SvgImageKey> {
		readonly string name;
		readonly int width, height;
		readonly ISvgPaletteProvider palette;
		readonly Color customColor;
		public SvgImageKey(string name, Size size, ISvgPaletteProvider palette = null, Color customColor = default(Color)) {
			this.name = name;
			this.width = size.Width;
			this.height = size.Height;
			this.palette = palette;
			this.customColor = customColor;
		}
		public bool Equals(SvgImageKey key) {
			return key != null && key.name == name && key.customColor == customColor && key.width == width && key.height == height && ArePaletteProvidersEqual(key.palette, palette);
		}
		static bool ArePaletteProvidersEqual(ISvgPaletteProvider x, ISvgPaletteProvider y) {
			if(ReferenceEquals(x, y))
				return true;
			// A null provider equals only another null; otherwise the provider's own Equals
			// decides.
			return x == null ? y == null : x.Equals(y);
		}
		public sealed override bool Equals(object obj) { return Equals(obj as SvgImageKey); }
		public sealed override int GetHashCode() {
			int hash1 = HashCodeHelper.GetHashCode(name);
			// A null palette hashes to HashCodeHelper.NullHash, so keys without a palette still
			// hash consistently.
			int hash2 = palette == null ? HashCodeHelper.NullHash : palette.GetHashCode();
			int hash3 = HashCodeHelper.GetHashCode(customColor);
			return HashCodeHelper.Calculate(hash1, width, height, hash3, hash2);
		}
	}
}
