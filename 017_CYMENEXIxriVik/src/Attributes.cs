/*
 * Declares two attributes, each usable once per property. One carries no data. The other holds a
 * browsable flag and counts as equal to any BrowsableInWpfAttribute or standard BrowsableAttribute
 * with the same flag.
 */
using System;

namespace CYMENEX.IxriVik {
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	sealed class ExcludeFromWpfAttribute : Attribute {
		public ExcludeFromWpfAttribute() {
		}
	}
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	sealed class BrowsableInWpfAttribute : Attribute {
		readonly bool browsable;
		public BrowsableInWpfAttribute(bool browsable) {
			this.browsable = browsable;
		}
		public bool Browsable { get { return browsable; } }
		public override bool Equals(object obj) {
			if (obj == this) {
				return true;
			}
			System.ComponentModel.BrowsableAttribute attribute = obj as System.ComponentModel.BrowsableAttribute;
			if ((attribute != null) && (attribute.Browsable == Browsable)) {
				return true;
			}
			BrowsableInWpfAttribute attributeExpr = obj as BrowsableInWpfAttribute;
			return ((attributeExpr != null) && (attributeExpr.Browsable == Browsable));
		}
		/// <summary>
		/// Hashes only the flag, so two of these attributes with the same flag share a hash code.
		/// </summary>
		public override int GetHashCode() {
			return Browsable.GetHashCode();
		}
	}
}
