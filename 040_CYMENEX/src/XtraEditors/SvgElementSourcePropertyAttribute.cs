/*
 * Attribute that names a property and, optionally, a TypeConverter type used to convert that
 * property's value.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	internal class SvgElementSourcePropertyAttribute : Attribute {
		TypeConverter converter;
		public SvgElementSourcePropertyAttribute(string propertyName, Type converterType) {
			this.PropertyName = propertyName;
			this.ConverterType = converterType;
		}
		public SvgElementSourcePropertyAttribute(string propertyName) : this(propertyName, null) { }
		public string PropertyName { get; private set; }
		public Type ConverterType { get; set; }
		/// <summary>
		/// Creates the converter on the first call that has a converter type, using that type's
		/// parameterless constructor, then reuses it; returns null when no converter type was
		/// given.
		/// </summary>
		public TypeConverter GetConverter() {
			if(converter == null && ConverterType != null) {
				converter = (TypeConverter)Activator.CreateInstance(ConverterType); 
			}
			return converter;
		}
	}
}
