/*
 * Holds one row's run of cell values for an external reference and writes it as a Crn element. The
 * element holds the row, first column and last column, then one child per value in list order.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.XmlSpreadsheet2003 {
	public class XMLSSExternalCellSpan {
		public XMLSSExternalCellSpan() {
			CellValues = new List<VariantValue>();
		}
		public int RowIndex { get; set; }
		public int FirstColumnIndex { get; set; }
		public int LastColumnIndex { get; set; }
		public List<VariantValue> CellValues { get; set; }
		public void Write(XmlSpreadsheet2003Exporter exporter) {
			exporter.WriteStartElement("Crn", null);
			// The finally block closes Crn even if a write throws, which keeps the element nesting
			// balanced.
			try {
				exporter.WriteIntTag("Row", RowIndex);
				exporter.WriteIntTag("ColFirst", FirstColumnIndex);
				exporter.WriteIntTag("ColLast", LastColumnIndex);
				foreach (VariantValue value in CellValues) {
					switch (value.Type) {
						case VariantValueType.Error:
							exporter.WriteString("Error", null, value.ErrorValue.Name);
							break;
						case VariantValueType.Boolean:
							string str = exporter.BoolToUppercaseString(value.BooleanValue);
							exporter.WriteString("Boolean", null, str);
							break;
						case VariantValueType.InlineText:
							exporter.WriteString("Text", null, value.InlineTextValue);
							break;
						case VariantValueType.Numeric:
							// Invariant culture always writes 1.5 as "1.5", never "1,5".
							exporter.WriteString("Number", null, value.NumericValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
							break;
						// Any other value type is skipped, so fewer children than CellValues.Count
						// may be written.
						default:
							break;
					}
				}
			} finally {
				exporter.WriteEndElement();
			}
		}
	}
}
