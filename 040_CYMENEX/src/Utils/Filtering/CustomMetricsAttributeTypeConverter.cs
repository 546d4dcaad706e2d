namespace CYMENEX.Utils.Filtering {
	using System;
	using System.Linq;
	using CYMENEX.Utils.Design;

	/// <summary>
	/// <para>Provides a type converter to convert <see cref="Type"/> and <see cref="Attribute"/> objects to and from various other representations.</para>
	/// </summary>
	public sealed class CustomMetricsAttributeTypeConverter : UniversalTypeConverter {
		/// <summary>
		/// Conversion of binary types is not allowed.
		/// </summary>
		protected sealed override bool AllowBinaryType {
			// Always false, so this converter never permits binary-type conversion, and the sealed
			// override keeps it that way.
			get { return false; }
		}
	}
}
