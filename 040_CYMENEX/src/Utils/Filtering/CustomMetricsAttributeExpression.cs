namespace CYMENEX.Utils.Filtering {
	using System;
	using System.ComponentModel;

	using CYMENEX.Utils.Design;

	/// <summary>
	/// <para>Represents an expression based on attributes.</para>
	/// </summary>
	[
	TypeConverter(typeof(CustomMetricsAttributeTypeConverter)),
	EditorBrowsable(EditorBrowsableState.Never),
	Browsable(false)
	]
	public class CustomMetricsAttributeExpression : ICloneable { 

		/// <summary>
		/// One shared empty array is used for every expression without attributes, so none of them
		/// allocates its own.
		/// </summary>
		private static readonly Attribute[] EmptyAttributes = EmptyArray<Attribute>.Instance;
		private Attribute[] actualAttributes; 
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomMetricsAttributeExpression"/> class.
		/// </summary>
		public CustomMetricsAttributeExpression() { 
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomMetricsAttributeExpression"/> class.
		/// </summary>
		/// <param name="path">A path.</param>
		/// <param name="type">An Origine type.</param>
		/// <param name="attributes">An attributes to be applied to this type or path.</param>
		public CustomMetricsAttributeExpression(string path, Type type, IAttributeInfo<Attribute>[] attributes) {
			Path = path;
			Type = type;
			Attributes = attributes;

			// For null or empty input the cache is filled now, so ActualAttributes never reads
			// Length from a null array in that case. Other inputs are built on first read.
			if (Attributes == null || Attributes.Length == 0) {
				actualAttributes = EmptyAttributes;
			}
		}

		/// <summary>
		/// <para>Gets a string value that specify a path to the property.</para>
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// <para>Gets a <see cref="Type"/> object that specifies a Type to which attributes are applied.</para>
		/// </summary>
		[TypeConverter("CYMENEX.Utils.Design.CustomMetricAttributesTypeConverter, CYMENEX.Design, Culture=neutral")]
		public Type Type { get; set; }

		/// <summary>
		/// <para>Gets the array of attributes to be applied to this Type or Path.</para>
		/// </summary>
		public IAttributeInfo<Attribute>[] Attributes { get; private set; }

		/// <summary>
		/// <para>Creates a copy of this expression.</para>
		/// </summary>
		public object Clone() {
			// The copy receives the same Attributes array reference, and its ActualAttributes
			// cache is rebuilt separately on demand.
			return new CustomMetricsAttributeExpression(Path, Type, Attributes);
		}

		internal Attribute[] ActualAttributes {
			get {
				// Built once and then cached; later changes to elements of the Attributes array
				// are not reflected.
				if (actualAttributes == null) {
					actualAttributes = Attributes == null ? EmptyAttributes : new Attribute[Attributes.Length];
					for (int i = 0; i < actualAttributes.Length; i++) {
						actualAttributes[i] = Attributes[i].Attribute;
					}
				}
				return actualAttributes;
			}
		}
	}
}
