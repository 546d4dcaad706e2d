/*
 * Value key that pairs a sheet id with a shape id. Two instances are equal only when both ids
 * match, and the hash is built from both, so it can serve as a dictionary or set key.
 */
using System;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public struct EmbeddedControlLocationInfo : IEquatable<EmbeddedControlLocationInfo> {
		/// <summary>
		/// The setters are private, so Create is the only way to fill both ids; a default instance
		/// has both at zero.
		/// </summary>
		public static EmbeddedControlLocationInfo Create(int sheetId, int shapeId) {
			return new EmbeddedControlLocationInfo() { ShapeId = shapeId, SheetId = sheetId };
		}

		public int SheetId { get; private set; }
		public int ShapeId { get; private set; }

		public override bool Equals(object obj) {
			if (!(obj is EmbeddedControlLocationInfo)) return false;
			return Equals((EmbeddedControlLocationInfo)obj);
		}
		public override int GetHashCode() {
			return HashCodeCalculator.CalcHashCode32(SheetId, ShapeId);
		}

		public bool Equals(EmbeddedControlLocationInfo other) {
			return SheetId == other.SheetId && ShapeId == other.ShapeId;
		}
	}
}
