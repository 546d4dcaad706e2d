/*
 * Memoizes two text conversions, one to a number through VariantValue.ConvertStringToDouble and
 * one to a typed value through CellValueFormatter.GetValue. Each conversion has its own
 * dictionary, tagged with the culture it was filled under. Both conversions and Clear share one
 * lock, so the plain dictionaries are touched by only one thread at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region TextConversions
	public class TextConversions {
		readonly object textToNumericLocker = new object();
		readonly DocumentModel documentModel;
		readonly Dictionary<string, VariantValue> textToNumericConversions;
		readonly Dictionary<string, VariantValue> textToVariantValueConversions;
		CultureInfo textToNumericCulture;
		CultureInfo textToVariantValueCulture;
		public TextConversions(DocumentModel documentModel) {
			this.documentModel = documentModel;
			this.textToNumericConversions = new Dictionary<string, VariantValue>();
			this.textToVariantValueConversions = new Dictionary<string, VariantValue>();
			this.textToNumericCulture = documentModel.Culture;
			this.textToVariantValueCulture = documentModel.Culture;
		}
		public VariantValue ConvertTextToNumeric(string text, CultureInfo culture) {
			lock(textToNumericLocker) {
				// ReferenceEquals compares identity, so a different CultureInfo instance, even one
				// for the same culture name, empties the table.
				if(!Object.ReferenceEquals(this.textToNumericCulture, culture)) {
					this.textToNumericConversions.Clear();
					this.textToNumericCulture = culture;
				}
				VariantValue result;
				if(!textToNumericConversions.TryGetValue(text, out result)) {
					// The conversion is given the document's DataContext, not the culture
					// argument, which serves only as the cache tag.
					result = VariantValue.ConvertStringToDouble(text, this.documentModel.DataContext);
					// Add cannot meet a duplicate key here, because the lookup just failed and the
					// lock is held.
					this.textToNumericConversions.Add(text, result);
				}
				return result;
			}
		}
		public VariantValue ConvertTextToVariantValue(string text, CultureInfo culture) {
			// This method takes the same lock as the numeric conversion, so the two tables are
			// never updated at the same time.
			lock(textToNumericLocker) {
				if(!Object.ReferenceEquals(this.textToVariantValueCulture, culture)) {
					this.textToVariantValueConversions.Clear();
					this.textToVariantValueCulture = culture;
				}
				VariantValue result;
				if(!textToVariantValueConversions.TryGetValue(text, out result)) {
					result = CellValueFormatter.GetValue(VariantValue.Empty, text, this.documentModel.DataContext, false).Value;
					this.textToVariantValueConversions.Add(text, result);
				}
				return result;
			}
		}
		/// <summary>
		/// Only the entries are removed; each table keeps its current culture tag.
		/// </summary>
		public void Clear() {
			lock(textToNumericLocker) {
				this.textToVariantValueConversions.Clear();
				this.textToNumericConversions.Clear();
			}
		}
	}
	#endregion
}
