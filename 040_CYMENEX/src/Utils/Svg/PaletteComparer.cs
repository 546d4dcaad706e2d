/*
 * Treats two SvgColor values as equal when == holds or when both Name and Value match; the hash
 * combines the same two fields, so it agrees with Equals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.Utils.Svg {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PaletteComparer : IEqualityComparer<SvgColor> {
		internal static readonly IEqualityComparer<SvgColor> Default = new PaletteComparer();
		public bool Equals(SvgColor x, SvgColor y) {
			return x == y || (string.Equals(x.Name, y.Name) && object.Equals(x.Value, y.Value));
		}
		public int GetHashCode(SvgColor obj) {
			return HashCodeHelper.CalculateGeneric(obj.Name, obj.Value);
		}
	}
}
