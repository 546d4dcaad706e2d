/*
 * Value key pairing a legend's horizontal and vertical alignment, so keys with the same pair
 * compare equal and hash alike, which makes it usable as a dictionary or set key.
 */
using CYMENEX.TreeMap.Native;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap.Native {
	public struct OverlayPositionKey : System.IEquatable<OverlayPositionKey> {
		public LegendHorizontalAlignment Horizontal { get; }
		public LegendVerticalAlignment Vertical { get; }
		public OverlayPositionKey(LegendHorizontalAlignment horizontal, LegendVerticalAlignment vertical) {
			Horizontal = horizontal;
			Vertical = vertical;
		}
		public bool Equals(OverlayPositionKey legendPosition) {
			return Horizontal == legendPosition.Horizontal && Vertical == legendPosition.Vertical;
		}
		public override bool Equals(object obj) {
			// Anything that is not an OverlayPositionKey, including null, is unequal.
			return obj is OverlayPositionKey && Equals((OverlayPositionKey)obj);
		}
		public override int GetHashCode() {
			// The hash mixes both alignments as integers, matching Equals, which compares both.
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric((int)Horizontal, (int)Vertical);
		}
	}
}
