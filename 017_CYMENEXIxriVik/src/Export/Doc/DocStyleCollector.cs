/*
 * Defines a value key that pairs a style type with a style name. Two keys are equal only when both
 * parts match, with names compared case-sensitively. An extension builds the key from any IStyle,
 * so styles of different types can share a name without colliding.
 */
using System;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.Doc {
	public struct DocStyleKey : IEquatable<DocStyleKey> {
		public DocStyleKey(StyleType type, string name) {
			this.Type = type;
			this.Name = name;
		}
		public StyleType Type { get; }
		public string Name { get; }
		#region Equals and GetHashCode members
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(Type, Name);
		}
		public override bool Equals(object obj) {
			return obj is DocStyleKey && Equals((DocStyleKey)obj);
		}
		public bool Equals(DocStyleKey other) {
			// Passing false to String.Compare gives a case-sensitive, culture-aware comparison;
			// two null names compare as equal.
			return Type == other.Type && String.Compare(Name, other.Name, false) == 0;
		}
		public static bool operator ==(DocStyleKey key1, DocStyleKey key2) {
			return key1.Equals(key2);
		}
		public static bool operator !=(DocStyleKey key1, DocStyleKey key2) {
			return !key1.Equals(key2);
		}
		#endregion
	}
	internal static class IStyleExtensions {
		public static DocStyleKey GetStyleKey(this IStyle style) {
			return new DocStyleKey(style.Type, style.StyleName);
		}
	}
}
