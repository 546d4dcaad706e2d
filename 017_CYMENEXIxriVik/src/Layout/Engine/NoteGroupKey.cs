/*
 * Value key that groups notes by area index, column index and note location. Equality compares all
 * three fields and the hash combines the same three, so equal keys hash alike when used in
 * dictionaries.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	struct NoteGroupKey : IEquatable<NoteGroupKey> {
		public NoteGroupKey(int areaIndex, int columnIndex, NoteLocation location) {
			AreaIndex = areaIndex;
			ColumnIndex = columnIndex;
			Location = location;
		}
		public int AreaIndex { get; }
		public int ColumnIndex { get; }
		public NoteLocation Location { get; }
		public override bool Equals(object obj) {
			if (!(obj is NoteGroupKey))
				return false;
			return Equals((NoteGroupKey)obj);
		}
		public bool Equals(NoteGroupKey other) {
			return AreaIndex == other.AreaIndex && ColumnIndex == other.ColumnIndex && Location == other.Location;
		}
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric(AreaIndex, ColumnIndex, Location);
		}
	}
}
