/*
 * Reads the "val" attribute of a leaf element and passes the parsed value to a setter delegate.
 * The generic class parses with Convert.ChangeType under the invariant culture, and the integer
 * subclass parses with the importer's integer reader instead. Any parse exception is swallowed,
 * leaving the target unchanged.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Xml;
using CYMENEX.Office.Model;
using CYMENEX.Office.OpenXml;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region PropertyDestination<T>
	public class PropertyDestination<T> : LeafElementDestination {
		readonly Action<T> setter;
		public PropertyDestination(WordProcessingMLBaseImporter importer, Action<T> setter, T defaultValue = default) :
			base(importer) {
			this.setter = setter;
			this.DefaultValue = defaultValue;
		}
		T DefaultValue { get; }
		public override void ProcessElementOpen(XmlReader reader) {
			string value;
			// Looks in the element's own namespace first, then falls back to an unqualified "val".
			value = value = reader.GetAttribute("val", reader.NamespaceURI);
			if (value == null) 
				value = reader.GetAttribute("val");
			if (String.IsNullOrEmpty(value)) {
				// A missing or empty value applies DefaultValue only when it differs from
				// default(T). With the integer subclass's default of 0, nothing is set.
				if (!Object.Equals(default(T), this.DefaultValue))
					this.setter(DefaultValue);
				return;
			}
			try {
				T newValue = this.ParseValue(value, CultureInfo.InvariantCulture);
				this.setter(newValue);
			} catch { }
		}
		protected virtual T ParseValue(string value, IFormatProvider formatProvider) {
			return (T)Convert.ChangeType(value, typeof(T), formatProvider);
		}
	}
	#endregion
	#region UniversalMeasureIntegerPropertyDestination
	public class UniversalMeasureIntegerPropertyDestination : PropertyDestination<int> {
		public UniversalMeasureIntegerPropertyDestination(WordProcessingMLBaseImporter importer, Action<int> setter) :
			base(importer, setter, 0) {
		}
		/// <summary>
		/// Int32.MinValue signals failure, so text such as "abc" throws here and the catch in
		/// ProcessElementOpen skips the setter. A literal Int32.MinValue is dropped the same way.
		/// </summary>
		protected override int ParseValue(string value, IFormatProvider formatProvider) {
			int result = Importer.GetIntegerValue(value, NumberStyles.Integer, Int32.MinValue);
			if (result == Int32.MinValue)
				throw new FormatException("Unable to parse '" + value + "' as System.Int32");
			return result;
		}
	}
	#endregion
}
