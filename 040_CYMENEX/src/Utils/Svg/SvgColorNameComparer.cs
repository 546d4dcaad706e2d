/*
 * Compares SvgColor values by Name alone, so colors with different values but the same name count
 * as equal; a null Name hashes to 0.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Utils.Svg {
	public class SvgColorNameComparer : IEqualityComparer<SvgColor> {
		internal static readonly IEqualityComparer<SvgColor> Instance = new SvgColorNameComparer();
		public bool Equals(SvgColor x, SvgColor y) {
			if(x == y)
				return true;
			return string.Equals(x.Name, y.Name);
		}
		public int GetHashCode(SvgColor obj) {
			return obj.Name == null ? 0 : obj.Name.GetHashCode();
		}
	}

}
